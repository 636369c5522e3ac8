/*
 * Save stores the current game, named by the input, in the slot LoadPanel picked and writes all
 * slots to disk; onSaved then lets LoadPanel relabel that slot. Cancel resets the name field to its default text and hides the save dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SaveDialog : MonoBehaviour
{
    public Button saveBtn;
    public Button cancelBtn;
    public InputField input;
    public Text msg;
    public int slot;
    public Action onSaved;

    void Start()
    {
        saveBtn.onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Data.CurrentSaveGameData.SetForSave(DateTime.Now, input.text);
            LocalData.saveGameDatas[slot] = Data.CurrentSaveGameData;
            GlobalHelper.Instance.SaveData(LocalData.saveGameDatas, Data.SaveGameDataPath);
            // Read back, so that each slot keeps its own copy of the game as it was saved.
            LocalData.saveGameDatas = (System.Collections.Generic.Dictionary<int, SaveGameData>)GlobalHelper.Instance.ReadData(Data.SaveGameDataPath);
            onSaved();
            gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
        cancelBtn.onClick.AddListener(delegate ()
        {
            input.text = "Save Game Name";
            gameObject.SetActive(false);
        });
    }

    void OnDisable()
    {
        cancelBtn.onClick.RemoveAllListeners();
    }
}
