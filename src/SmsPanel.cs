/*
 * Builds the message inbox on start. For each heroine with received texts, it creates a contact
 * row 167 units below the previous one, showing her name, avatar and a teaser of her latest
 * message. Texts are stored in the save as indices into TextMessages. Tapping a row fills the
 * conversation view with all of that heroine's messages and slides it in, and cancel slides the
 * inbox off-screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmsPanel : MonoBehaviour
{
    public SmsView smsView;    
    public Button cancelBtn;
    public Transform btnsContainer;
    public GameObject noMessageInfo;

    /// <summary>
    /// Saved text indices point into this array, so reordering or removing entries changes which
    /// message old saves show.
    /// </summary>
    public static readonly string[] TextMessages = 
    {
        "Hey, what are you doing? Are you busy? Just wondering...",
        "I was just thinking of you. Sorry, I’m just bored :/",
        "Make sure you get enough sleep. Don’t work too hard and end up getting sick! :)",
        "Don’t forget to do your homework! I don’t want your grades to slip because you’re texting with me right now...",
        "I hope you have a great day!",
        "Can’t wait to see you at school :)",
        "I saw something about Kalimantan on the news and it reminded me of you… How are you?",
        "I read something interesting today, I can't wait to tell you when we meet!",
        "I'm stuck in a traffic jam... I advise you not to go anywhere today. The streets are packed!",
        "I'm outside buying fast food, but it's taking so long... Let's chat so I don't get bored..."
    };

    private List<SmsContactItemBtn> _smsViewBtns = new List<SmsContactItemBtn>();

    void Start()
    {
        List<int> sentTextIdxs = new List<int>();

        // Counts created rows, not heroines; if heroine 0 has no texts and heroine 1 has some,
        // heroine 1's row is row 0 at y 0.
        int counter = 0;
        for (int i = 0; i < 3; i++)
        {
            sentTextIdxs = Data.CurrentSaveGameData.heroines[i].sentTextIdxs;

            if (sentTextIdxs.Count > 0)
            {
                _smsViewBtns.Add(Instantiate(
                    Resources.Load<SmsContactItemBtn>("prefab/smsContactItemBtn"),
                    new Vector2(0, -(counter*167)),
                    Quaternion.identity));

                // With worldPositionStays false, the position given to Instantiate becomes the
                // local offset inside the container.
                _smsViewBtns[counter].transform.SetParent(btnsContainer, false);

                _smsViewBtns[counter].title.text = 
                    Constant.CharsName[Data.CurrentSaveGameData.heroines[i].charNameIndex];

                // Uses the last stored index as the latest message and cuts it to 50 characters
                // plus "...", so a 60-character text shows its first 50.
                _smsViewBtns[counter].teaserMsg.text =
                    TextMessages[sentTextIdxs[sentTextIdxs.Count - 1]].Length > 50 ?
                        TextMessages[sentTextIdxs[sentTextIdxs.Count - 1]].Substring(0, 50) + "..."
                        : TextMessages[sentTextIdxs[sentTextIdxs.Count - 1]];

                _smsViewBtns[counter].avatar.sprite = Resources.Load<Sprite>(Cellphone.avatarSpritePaths[i]);

                // Local copy so each row opens its own heroine's messages.
                int idx = i;
                _smsViewBtns[counter].btn.onClick.AddListener(() =>
                {
                    // Ignores taps while the conversation view is already open, so its bubbles are
                    // not filled twice.
                    if (!smsView.isActiveAndEnabled)
                    {
                        smsView.nameLbl.text = Constant.CharsName[Data.CurrentSaveGameData.heroines[idx].charNameIndex];
                        smsView.gameObject.SetActive(true);
                        smsView.SetSmsItems(Data.CurrentSaveGameData.heroines[idx].sentTextIdxs);
                        LeanTween.move(smsView.rectTrans, new Vector2(257.5f, 0), 0.5f).setEase(LeanTweenType.easeOutQuint);
                    }                        
                });
                
                counter ++;
            }
        }

        // The notice shows only when none of the three has sent a text.
        noMessageInfo.SetActive(counter == 0);

        cancelBtn.onClick.AddListener(() =>
        {
            LeanTween.move(gameObject.GetComponent<RectTransform>(), new Vector2(257.5f, -528), 0.5f)
                .setEase(LeanTweenType.easeOutQuint)
                .setOnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
        });
    }
}
