/*
 * The back button plays sound effect 0 and closes this popup through its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditTitle : MonoBehaviour {
    public Button backBtn;

    private void Start() {
        backBtn.onClick.AddListener(() => {
            AudioManager.instance.PlaySfx(AudioManager.SFXCancel);
            Helper.OutPopUp(GetComponent<CanvasGroup>());
        });
    }
}
