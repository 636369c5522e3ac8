/*
 * Spins the loader image 100 degrees per second around Z.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleLoader: MonoBehaviour {

    public Image loader;

    void Update() {
        loader.GetComponent<RectTransform>().Rotate(0, 0, 100 * Time.deltaTime);
    }

}
