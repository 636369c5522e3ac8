/*
 * Cancel resets the name field to its default text and hides the save dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveDialog : MonoBehaviour
{
    public Button saveBtn;
    public Button cancelBtn;
    public InputField input;
    public Text msg;

    void OnEnable()
    {
        cancelBtn.onClick.AddListener(delegate ()
        {
            input.text = "Save Game Name";
            gameObject.SetActive(false);
        });
    }
}
