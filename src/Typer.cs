/*
 * Types msg into its Text one character a frame step; SkipType shows the whole message at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Typer : MonoBehaviour {
    public Text textComp;
    public float delay = 0.02f;

    [HideInInspector]
    public string msg;

    private bool _isSkipped;

    public IEnumerator TypeIn() {
        _isSkipped = false;
        textComp.text = string.Empty;
        WaitForSeconds wait = new WaitForSeconds(delay);
        for (int i = 0; i < msg.Length && !_isSkipped; i++) {
            textComp.text += msg[i];
            yield return wait;
        }
        textComp.text = msg;
    }

    public void SkipType() {
        _isSkipped = true;
        textComp.text = msg;
    }

    public void SetTextComp(string text) {
        textComp.text = text;
    }
}
