/*
 * Holds one card image. Open fakes a flip by squashing the width to zero, swapping the sprite,
 * then scaling back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    public Image img;
    public RectTransform rectTrans;

    private void Start() {
    }

    public void Open(Sprite spr) {
        LeanTween.scale(rectTrans, new Vector3(0, 1, 1), 0.2f).setOnComplete(() => {
            this.img.sprite = spr;
            LeanTween.scale(rectTrans, Vector3.one, 0.2f);
        });
    }
}
