/*
 * Wires the in-game menu popup: back hides this panel's own CanvasGroup, title transitions to
 * scene 0, and settings and load open their panels as popups, each with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPanel : MonoBehaviour
{
    public Button back;
    public Button title;
    public Button settings;
    public Button load;
    public Option optionPanel;
    public CanvasGroup loadPanel;

    void OnEnable()
    {
        back.onClick.AddListener(delegate ()
        {
            // Sound 0 goes with closing, while sound 1 goes with the actions that open or leave
            // something.
            AudioManager.instance.PlaySfx(AudioManager.SFXCancel);
            Helper.OutPopUp(gameObject.GetComponent<CanvasGroup>());
        });

        title.onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Helper.TransitionPixel(0);
        });

        settings.onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Helper.InPopUp(optionPanel.gameObject.GetComponent<CanvasGroup>());
        });

        load.onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Helper.InPopUp(loadPanel);
        });
    }
}
