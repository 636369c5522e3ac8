/*
 * The credits next button branches on the stored ending. After Decline it resets the talk type to
 * Prolog and the ending to Question, then transitions to 0. After Accept it sets Epilog and
 * transitions to 6.
 */
using UnityEngine;
using UnityEngine.UI;
using Animation;

public class Credit : MonoBehaviour
{
    public Button nextBtn;
    // Use this for initialization
    void Start()
    {
        nextBtn.onClick.AddListener(() =>
        {
            switch (Data.Ending_Type)
            {
                case EndingType.Decline:
                    Data.Talk_Type = TalkType.Prolog;
                    Data.Ending_Type = EndingType.Question;
                    Helper.TransitionPixel(0);
                    break;

                case EndingType.Accept:
                    Data.Ending_Type = EndingType.Epilog;
                    Helper.TransitionPixel(6);
                    break;

                // Any other ending type leaves the button without effect.
                default:
                    break;
            }
        });
    }
}
