/*
 * Lists up to 30 manual save slots plus an optional autosave, and starts the scene transition for
 * the one the player picks. Save data is read from disk at Start into LocalData.saveGameDatas; the
 * autosave becomes Data.CurrentSaveGameData when its button is clicked. Loading a save sets the current save and the player-character name
 * entry. In a game, an empty slot opens the save dialog for it instead. When an ad component is present, loading shows an interstitial and a loader and starts a
 * platform-dependent coroutine. The fade can then come from the ad closing or from the coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class LoadPanel : MonoBehaviour {

    public SaveLoadItem loadItemPrefab;
    public RectTransform loadListRectTrans;
    public Transform loadListParent;
    public Button backBtn;
    public AutoSaveItem autoSaveBtn;
    public Image imgMask;
    public Mask mask;

    // Set in game scenes only: an empty slot there opens it to save the current game.
    public SaveDialog saveDialog;

    public GoogleMobileAdsDemoScript ads;
    public CanvasGroup loader;

    private List<SaveLoadItem> _loadSlots = new List<SaveLoadItem>(Constant.TotalSaveSlot);

    private void Start()
    {
        // Used for both the slot spacing and the scrollable content height.
        int itemHeight = 170;

        object obj = GlobalHelper.Instance.ReadData(Data.SaveGameDataPath);
        if (obj != null)
        {
            // When no save file is read, whatever LocalData.saveGameDatas already holds is used.
            LocalData.saveGameDatas = (Dictionary<int, SaveGameData>)obj;
        }

        for (int i = 0; i < Constant.TotalSaveSlot; i++)
        {
            _loadSlots.Add(Instantiate(loadItemPrefab));
            _loadSlots[i].transform.SetParent(loadListParent, false);
            _loadSlots[i].rectTransform.anchoredPosition = new Vector2(0, -itemHeight * i);

            int locI = i;
            // Outside a game slots start disabled; updateItemLabel enables only those that have saved data.
            _loadSlots[i].btn.interactable = saveDialog != null;
            _loadSlots[i].btn.onClick.AddListener(()=> {OnLoadItemListClicked(locI);});

            if (LocalData.saveGameDatas.ContainsKey(i))
            {
                updateItemLabel(i);
            }
        }

        object autoSaveObj = GlobalHelper.Instance.ReadData(Data.AutoSavePath);
        if(autoSaveObj != null)
        {
            imgMask.enabled = true;
            mask.enabled = true;
            autoSaveBtn.Init((SaveGameData)autoSaveObj);
            autoSaveBtn.btn.onClick.AddListener(() =>
            {
                Data.CurrentSaveGameData = (SaveGameData)autoSaveObj;
                // Name slot 4 gets the first space-separated word of the character's name.
                Constant.CharsName[4] = Data.CurrentSaveGameData.character.name.Split(' ')[0];

                if (ads != null) { 
                    ads.interstitial.AdClosed += OnInterstitialClosed;
                    ads.ShowInterstitial();
                    Helper.InPopUp(loader);
                }
                else {
                    // Without ads the fade starts at once and the coroutine is skipped.
                    Helper.TransitionFade(0.5f, 1);
                    return;
                }

                StartCoroutine(OpenScene());
            });
        }
        else
        {
            autoSaveBtn.gameObject.SetActive(false);
        }

        backBtn.onClick.AddListener(()=> 
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXCancel);
            Helper.OutPopUp(gameObject.GetComponent<CanvasGroup>());
        });

        // The content is sized for all 30 slots whether filled or not: 30 × 170 = 5100.
        loadListRectTrans.sizeDelta = new Vector2(450f, Constant.TotalSaveSlot * itemHeight);
        
    }

    /// <summary>
    /// Starts the fade when the interstitial is dismissed.
    /// </summary>
    void OnInterstitialClosed(object sender, EventArgs e) {
        Helper.TransitionFade(0.5f, 1);
    }

    private void OnLoadItemListClicked(int itemIndex) {
        // Slots without data are ignored even if clicked.
        if (LocalData.saveGameDatas.ContainsKey(itemIndex))
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Data.CurrentSaveGameData = LocalData.saveGameDatas[itemIndex];
            Constant.CharsName[4] = Data.CurrentSaveGameData.character.name.Split(' ')[0];

            if (ads != null) { 
                ads.interstitial.AdClosed += OnInterstitialClosed;
                ads.ShowInterstitial();
                Helper.InPopUp(loader);
            }
            else {
                Helper.TransitionFade(0.5f, 1);
                return;
            }

            StartCoroutine(OpenScene());
        }
        else if (saveDialog != null)
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            saveDialog.slot = itemIndex;
            saveDialog.onSaved = () => updateItemLabel(itemIndex);
            saveDialog.gameObject.SetActive(true);
        }
    }

    private void updateItemLabel(int itemIndex) {
        _loadSlots[itemIndex].Init(
            LocalData.saveGameDatas[itemIndex].character.name,
            LocalData.saveGameDatas[itemIndex].date,
            LocalData.saveGameDatas[itemIndex].description
        );

        _loadSlots[itemIndex].btn.interactable = true;
    }

    /// <summary>
    /// On Windows and macOS editor or player builds it fades immediately. On Android it fades after
    /// 5 s. On other platforms it does nothing, which leaves the fade to the ad-closed handler.
    /// </summary>
    private IEnumerator OpenScene() {
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Helper.TransitionFade(0.5f, 1);
        }
        else if (Application.platform == RuntimePlatform.Android) {
            yield return new WaitForSeconds(5f);
            Helper.TransitionFade(0.5f, 1);
        }
    }
}
