/*
 * One message bubble; Resize fits its height to its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmsItem : MonoBehaviour
{
    public Text msg;
    public RectTransform rectTrans;

    public void Resize()
    {
        // Width is fixed at 420 and height is the text's preferred height plus 10, so 60 gives 70.
        rectTrans.sizeDelta = new Vector2(420, 10 + msg.preferredHeight);
    }
}
