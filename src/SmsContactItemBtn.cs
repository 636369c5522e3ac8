/*
 * Holds the widgets of one contact row in the message list.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmsContactItemBtn : MonoBehaviour
{
    public Image avatar;
    public Button btn;
    public Text title;
    public Text teaserMsg;
}
