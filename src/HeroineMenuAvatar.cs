/*
 * The heroine's picture during a date: her body and a head for the face that the date score gives.
 * Head rows in data/heads run four per heroine, in FaceExpression order.
 */
using UnityEngine;

public class HeroineMenuAvatar : MonoBehaviour {
    public enum FaceExpression {
        Sad,
        Normal,
        Happy,
        Blush
    }

    public SpriteContainer sprContainer;

    public void Init(int heroineIdx, FaceExpression face) {
        gameObject.SetActive(true);
        sprContainer.InitBody(heroineIdx);
        sprContainer.InitHead(heroineIdx * 4 + (int)face);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
