/*
 * Closes this larger stats popup through its own CanvasGroup when OK is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatBigHUD : MonoBehaviour
{
    public Button ok;

    void Start()
    {
        ok.onClick.AddListener(delegate ()
        {
            Helper.OutPopUp(gameObject.GetComponent<CanvasGroup>());
        });
    }
}
