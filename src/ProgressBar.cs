/*
 * A straight bar: UpdateBar fills it to a 0 to 1 share.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {
    public Image fill;

    public void UpdateBar(float value) {
        fill.fillAmount = Mathf.Clamp(value, 0, 1);
    }
}
