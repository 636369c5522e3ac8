/*
 * Binds the sound-effect and music sliders to AudioManager volumes, opens the credits popup, and
 * saves the volume settings when the panel is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Option : MonoBehaviour {

    public Button backBtn;
    public Button creditBtn;
    public Slider sfxSlider;
    public Slider bgmSlider;
    public CanvasGroup credit;

    private void Start()
    {
        backBtn.onClick.AddListener(()=>
        {
            AudioManager.instance.SaveVolumeSetting();
            AudioManager.instance.PlaySfx(AudioManager.SFXCancel);
            Helper.OutPopUp(gameObject.GetComponent<CanvasGroup>());
        });

        sfxSlider.onValueChanged.AddListener((float a)=> 
        {
            AudioManager.instance.SetSFXVolume(sfxSlider.value);
        });

        bgmSlider.onValueChanged.AddListener((float a)=> 
        {
            AudioManager.instance.SetBGMVolume(bgmSlider.value);
        });

        creditBtn.onClick.AddListener(()=> 
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Helper.InPopUp(credit);
        });

        // Set after the listeners are attached, so any change here also goes through SetSFXVolume
        // and SetBGMVolume with the stored values.
        sfxSlider.value = AudioManager.instance.sfxVol;
        bgmSlider.value = AudioManager.instance.bgmVol;
    }
}
