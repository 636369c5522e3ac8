/*
 * The date quiz's two answer buttons, shown in random order with a countdown. The pick sets
 * answerIdx, which picks the reply talk: 0 right in time, 1 right after the time is up, 2 wrong in
 * time, 3 wrong after the time is up. onAnswerClicked gives the score change for it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QuizAsk : MonoBehaviour {
    public Button[] answerBtns = new Button[2];
    public Text[] answerLbls = new Text[2];
    public Text timerLbl;
    public int timeLimit = 10;

    [HideInInspector]
    public int answerIdx;

    public event Action<int> onAnswerClicked;

    private static readonly int[] _answerAffections = {
        Constant.DateAffectionAskRightOnTime, Constant.DateAffectionAskRightTimesUp,
        Constant.DateAffectionAskWrongOnTime, Constant.DateAffectionAskWrongTimesUp
    };

    public IEnumerator Ask(string rightAnswer, string wrongAnswer) {
        int rightBtnIdx = UnityEngine.Random.Range(0, 2);
        answerLbls[rightBtnIdx].text = rightAnswer;
        answerLbls[1 - rightBtnIdx].text = wrongAnswer;
        bool isAnswered = false;
        for (int i = 0; i < 2; i++) {
            bool isRight = i == rightBtnIdx;
            answerBtns[i].onClick.RemoveAllListeners();
            answerBtns[i].onClick.AddListener(() => {
                isAnswered = true;
                answerIdx = isRight ? 0 : 2;
            });
        }
        gameObject.SetActive(true);

        float timeLeft = timeLimit;
        while (!isAnswered) {
            timerLbl.text = Mathf.RoundToInt(Mathf.Clamp(timeLeft, 0, timeLimit)).ToString();
            timeLeft -= Time.deltaTime;
            yield return null;
        }
        if (timeLeft <= 0) {
            answerIdx++;
        }
        AudioManager.instance.PlaySfx(answerIdx < 2 ? AudioManager.SFXQuizCorrectAns : AudioManager.SFXQuizWrongAns);
        gameObject.SetActive(false);
        if (onAnswerClicked != null) onAnswerClicked(_answerAffections[answerIdx]);
    }
}
