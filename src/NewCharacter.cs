/*
 * Runs the three-step character creation popup, with name, birth date and blood type panels side
 * by side in inputContainer, which slides 960 units per step. Each slide sets _inputType only when
 * the half-second tween ends, and the buttons stay disabled meanwhile so a second tap cannot start
 * another move. The birth date comes from a native Android dialog whose Java callback writes the
 * static SelectedDate, and OnApplicationFocus copies it back. The last step builds new save data,
 * rewrites a prolog line with the name, shows an interstitial ad and moves to scene 6.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Prime31.TransitionKit;
using System.Collections;

public class NewCharacter : MonoBehaviour
{
    public Button okBtn;
    public Button backBtn;
    public InputField nameInput;
    public CanvasGroup canvGrp;
    public Text errorLabel;
    public GameObject preloader;
    public RectTransform inputContainer;
    public Button dateTimeBtn;
    public Text birthDateLabel;
    public GoogleMobileAdsDemoScript ads;
    private DateTime _birthDate = new DateTime(1990, 1, 1);
    private InputType _inputType = InputType.Name;
    /// <summary>
    /// Anchored positions of inputContainer for the name, birth date and blood type steps.
    /// </summary>
    private Vector2 inputNameVec = new Vector2(0, 0);
    private Vector2 birthDateVec = new Vector2(-960, 0);
    private Vector2 bloodTypeVec = new Vector2(-1920, 0);
    private string inputName = string.Empty;
    public List<Toggle> bloodTypeToggle = new List<Toggle>(4);
    private AndroidJavaObject activity;
    /// <summary>
    /// Index of the first checked blood type toggle; stays 0 if none is checked on the first save.
    /// </summary>
    private int bloodType;

    private enum InputType
    {
        Name,
        BirthDate,
        Bloodtype
    }

    void Start()
    {
        birthDateLabel.text = _birthDate.ToString("dd MMMM yyyy");

        okBtn.onClick.AddListener(ClickOkBtn);
        backBtn.onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXCancel);
            switch (_inputType)
            {
                // On the first step back closes the whole popup; on later steps it slides one step
                // right.
                case InputType.Name:
                    Helper.OutPopUp(canvGrp);
                    break;
                case InputType.BirthDate:
                    SetBtns(false);
                    LeanTween.move(inputContainer, inputNameVec, .5f).setEase(LeanTweenType.easeOutQuint).setOnComplete(delegate () {
                        _inputType = InputType.Name;
                        SetBtns(true);
                    });
                    break;
                case InputType.Bloodtype:
                    SetBtns(false);
                    LeanTween.move(inputContainer, birthDateVec, .5f).setEase(LeanTweenType.easeOutQuint).setOnComplete(delegate () {
                        _inputType = InputType.BirthDate;
                        SetBtns(true);
                    });
                    break;
                default:
                    break;
            }
        });

        dateTimeBtn.onClick.AddListener(delegate () {
            ClickDatePicker();
        });

        int count = bloodTypeToggle.Count;
        for (int i = 0; i < count; i++)
        {
            int n = i;
            bloodTypeToggle[i].onValueChanged.AddListener(delegate (bool val) {
                bloodTypeToggleChanged(n);
            });
        }

        // Closing the interstitial also triggers the move to scene 6, unless the platform's own
        // path below has moved on first.
        ads.interstitial.AdClosed += OnInterstitialClosed;

    }

    private void ClickOkBtn()
    {
        // Runs as a coroutine so the Android path can wait before leaving the scene.
        StartCoroutine(ClickOkCoroutine());
    }

    private IEnumerator ClickOkCoroutine()
    {
        AudioManager.instance.PlaySfx(AudioManager.SFXOk);
        switch (_inputType)
        {
            case InputType.Name:
                // Lowercased so the bad-word check matches list entries exactly; the saved name
                // keeps its original case from nameInput.
                inputName = nameInput.text.Trim().ToLower();
                bool isNameValid = true;
                if (inputName.Length < 2)
                {
                    isNameValid = false;
                    errorLabel.text = "Minimum character for character name is 2";
                }
                else
                {
                    List<string> badwords = new List<string>(Helper.TextAssetToStringArr(Resources.Load("data/badwords") as TextAsset));
                    // Splitting on spaces checks each word of a multi-word name on its own against
                    // the list.
                    string[] words = inputName.Split(' ');
                    for (int i = 0; i < words.Length; i++)
                    {
                        if (badwords.Contains(words[i]))
                        {
                            //Dirty Word Here.

                            isNameValid = false;
                            errorLabel.text = "You read your own bad word, we don't, please revise character name";
                            break;
                        }
                    }
                }
                
                if(isNameValid)
                {
                    //NEXT TO BIRTH DATE
                    SetBtns(false);
                    LeanTween.move(inputContainer, birthDateVec, .5f).setEase(LeanTweenType.easeOutQuint).setOnComplete(delegate () {
                        _inputType = InputType.BirthDate;
                        SetBtns(true);
                        // The error label hides only once the slide finishes, so a previous error
                        // stays visible during it.
                        errorLabel.gameObject.SetActive(false);
                    });
                }
                else
                {
                    errorLabel.gameObject.SetActive(true);
                }
                break;
            case InputType.BirthDate:
                SetBtns(false);
                LeanTween.move(inputContainer, bloodTypeVec, .5f).setEase(LeanTweenType.easeOutQuint).setOnComplete(delegate () {
                    _inputType = InputType.Bloodtype;
                    SetBtns(true);
                });
                break;
            case InputType.Bloodtype:
                //Save and load next screen.
                int bloodTCount = bloodTypeToggle.Count;
                for (int i = 0; i < bloodTCount; i++)
                {
                    if(bloodTypeToggle[i].isOn)
                    {
                        bloodType = i;
                        break;
                    }
                }

                // The new character starts from a fresh SaveGameData that replaces the current one
                // in Data.
                Data.CurrentSaveGameData = new SaveGameData(
                    new Character(nameInput.text.Trim(), _birthDate, bloodType));
                Data.Talk_Type = TalkType.Prolog;
                // Doubling each double quote keeps the name inside the quoted SQL text, so Jo"e
                // becomes Jo""e; this uses the lowercased inputName, while the save keeps the
                // original case.
                string noQuery = "update prolog set word =\"Good morning. Let me introduce myself. "
                    + "My name is " + inputName.Replace("\"", "\"\"") + ". " +
                    "I just moved here from Sampit.\" "
                    + "where idx=37";
                Database.Instance.sqlite.ExecuteNonQuery(noQuery);
                // Slot 4 of the character name list gets only the first word, so 'Ann Lee' becomes
                // 'Ann'.
                Constant.CharsName[4] = nameInput.text.Trim().Split(' ')[0];

            ads.ShowInterstitial();

            // All inputs are locked so the finished step cannot be submitted again while the ad
            // and the transition run.
            int bloodTypeCount = bloodTypeToggle.Count;
            for (int i = 0; i < bloodTypeCount; i++)
            {
                bloodTypeToggle[i].interactable = false;
            }
            backBtn.interactable = false;
            okBtn.interactable = false;
            errorLabel.color = Color.white;
            errorLabel.text = "Please Wait, Loading ...";
            errorLabel.gameObject.SetActive(true);

            // Desktop players and editors leave at once and Android waits five seconds first; on
            // any other platform only OnInterstitialClosed leads on. The scene is left once: these
            // paths drop the closed-ad handler, and that handler ends the Android wait.
            if (Application.platform == RuntimePlatform.WindowsPlayer 
                || Application.platform == RuntimePlatform.OSXPlayer
                || Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.OSXEditor)
            {
                    ads.interstitial.AdClosed -= OnInterstitialClosed;
                    Helper.TransitionPixel(6);
                
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                yield return new WaitForSeconds(5);
                    ads.interstitial.AdClosed -= OnInterstitialClosed;
                    Helper.TransitionPixel(6);
            }
                
                break;
            default:
                break;
        }

    }

    private void OnInterstitialClosed(object sender, System.EventArgs e)
    {
        StopAllCoroutines();
        Helper.TransitionPixel(6);
    }

    private void bloodTypeToggleChanged(int index)
    {
        // Makes the toggles act as a single choice: checking one clears the rest, while unchecking
        // leaves all clear. The cleared toggles fire this handler with isOn false, which ends
        // here.
        if(bloodTypeToggle[index].isOn)
        {
            int count = bloodTypeToggle.Count;
            for (int i = 0; i < count; i++)
            {
                if (i != index)
                {
                    bloodTypeToggle[i].isOn = false;
                }
            }
        }
        
    }

    private void SetBtns(bool val)
    {
        okBtn.enabled = val;
        backBtn.enabled = val;
        dateTimeBtn.enabled = val;
    }

    void ClickDatePicker()
    {
        activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // PickDate is posted to run on the Android UI thread of Unity's current activity, where
        // Android dialogs have to be created.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(PickDate));
    }

    void PickDate()
    {
        DateCallback dispatcher = new DateCallback();
        // Android counts months from 0, so the stored month is lowered by one; the dialog opens on
        // the last picked date.
        AndroidJavaObject datePickerDialog =
            new AndroidJavaObject("android.app.DatePickerDialog", activity, dispatcher,
            SelectedDate.date.Year, SelectedDate.date.Month - 1, SelectedDate.date.Day);
        datePickerDialog.Call("show");
    }

    void OnApplicationFocus(bool isFocused)
    {
        // The dialog callback only sets static fields, so the picked date is applied when the game
        // regains focus, once per pick because of the isSet flag.
        if(isFocused && SelectedDate.isSet)
        {
            birthDateLabel.text = SelectedDate.date.ToString("dd MMMM yyyy");
            _birthDate = SelectedDate.date;
            SelectedDate.isSet = false;
        }
    }
}

/// <summary>
/// Java-side listener for the date dialog; its method name and parameters must match
/// OnDateSetListener for the proxy to receive the call.
/// </summary>
public class DateCallback : AndroidJavaProxy
{
    public DateCallback() : base("android.app.DatePickerDialog$OnDateSetListener") { }

    public void onDateSet(AndroidJavaObject view, int year, int monthOfYear, int dayOfMonth)
    {
        // Adds one back to the 0-based Android month, so a pick of month 0 day 5 stores 5 January.
        SelectedDate.date = new DateTime(year, monthOfYear + 1, dayOfMonth);
        SelectedDate.isSet = true;
    }
}

/// <summary>
/// Static hand-off between the Java callback and the Unity scene; isSet marks a pick not yet
/// applied.
/// </summary>
public class SelectedDate
{
    public static DateTime date = new DateTime(1990, 1, 1);
    public static bool isSet = false;
}
