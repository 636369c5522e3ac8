/*
 * Drives the title screen. It caps the frame rate, then slides the title, the menu and the heroine
 * in after a short delay, fades the heroine to white, and only then starts the menu music. Each
 * menu button plays the same click sound and pops its panel in. Escape quits the app.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class MainMenu : MonoBehaviour
    {
        public Button newBtn;
        public Button loadBtn;
        public Button galleryBtn;
        public Button optionBtn;
        public GameObject mainMenuPnl;
        public NewCharacter newPanel;
        public CanvasGroup loadPnl;
        public CanvasGroup galleryPnl;
        public Option optionPnl;
        public RectTransform title;
        public RectTransform mainMenu;

        public RectTransform heroineRectTrans;

        private void Start()
        {
            // vSyncCount must be 0 for Application.targetFrameRate to take effect.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 20;

            newBtn.onClick.AddListener(ClickNew);
            loadBtn.onClick.AddListener(ClickLoad);
            galleryBtn.onClick.AddListener(ClickGallery);
            optionBtn.onClick.AddListener(ClickOption);

            Vector3 heroineInitPos = new Vector3(532, -10, 0);
            Vector3 titleMenuTargetPos = new Vector3(720, 29, 0);
            LeanTweenType ease = LeanTweenType.easeOutBack;
            // All three moves share the 0.5 s delay and 1 s duration so they arrive together; only
            // the heroine's completion continues the sequence.
            LeanTween.move(title, heroineInitPos,1).setEase(ease).setDelay(0.5f);
            LeanTween.move(mainMenu, titleMenuTargetPos ,1).setEase(ease).setDelay(0.5f);
            LeanTween.move(heroineRectTrans, Vector3.zero, 1).setEase(LeanTweenType.easeOutQuint)
                .setDelay(0.5f).setOnComplete(()=> { OnSlideInAnimationComplete(); });
        }

        private void OnSlideInAnimationComplete()
        {
            // Runs after the slide-in, so the colour fade starts with the heroine in place.
            LeanTween.color(heroineRectTrans, Color.white, 1).setEase(LeanTweenType.easeOutQuint)
            .setOnComplete(() => { OnHeroineColorFadeComplete(); });
        }

        private void OnHeroineColorFadeComplete() {
            AudioManager.instance.PlayBGM(AudioManager.BGMMenu);
        }

        private void ClickNew() {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Helper.InPopUp(newPanel.canvGrp);
        }

        private void ClickLoad() {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Helper.InPopUp(loadPnl);
        }

        private void ClickGallery() {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Helper.InPopUp(galleryPnl);
        }
         
        private void ClickOption() {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Helper.InPopUp(optionPnl.gameObject.GetComponent<CanvasGroup>());
        }

        private void Update()
        {
            // On Android the back button is reported as Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }
}
