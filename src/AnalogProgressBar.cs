/*
 * Turns a 0 to 1 value into a needle rotation of -15 to -165 degrees, tweening in play mode and
 * setting it instantly in the editor.
 */
using UnityEngine;

public class AnalogProgressBar : MonoBehaviour {

    private const int padding = 15;

    public UnityEngine.UI.Image img;

    [Range(0, 1)]
    public float meterValue = 0.5f;

    /// <summary>
    /// Runs when the inspector value changes, so the needle previews without entering play mode.
    /// </summary>
    void OnValidate() {
        UpdateValue(meterValue);
    }

    public void UpdateValue(float val) {
        if (Application.isPlaying) {
            // A value of 0.6 gives -105 degrees, reached over half a second with a slight
            // overshoot.
            LeanTween.rotate(img.gameObject, new Vector3(0, 0, val * -150 + (-padding)), .5f).setEase(LeanTweenType.easeOutBack);
        } else {
            img.transform.rotation = Quaternion.AngleAxis(val * -150 + (-padding), Vector3.forward); // -15 start, -165
        }
    }
}
