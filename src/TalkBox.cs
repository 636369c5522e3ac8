/*
 * The dialogue box. Talk shows each line's speaker and types its word, sets the portraits, raises
 * onFirstBgInit for the first background and onChangeBg when it changes, and waits for nextBtn
 * (the first press skips the typing). With a quiz, the last two lines are its answers, the right
 * one first, and the talk ends when one is picked. onTalkEnded is raised at the end.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TalkBox : MonoBehaviour {
    public Text speakerName;
    public Typer typer;
    public Button nextBtn;

    public event Action onTalkEnded;
    public event Action<int> onChangeBg;
    public event Action<int> onFirstBgInit;

    private bool _isTyping;
    private bool _isNexted;
    private int _bgIdx = -1;

    private void Start() {
        nextBtn.onClick.AddListener(() => {
            if (_isTyping) {
                typer.SkipType();
            } else {
                _isNexted = true;
            }
        });
    }

    public IEnumerator Talk(TalkData[] talks, SpriteContainer[] sprites, QuizAsk quizAsk = null) {
        gameObject.SetActive(true);
        int lineCount = quizAsk != null && talks.Length > 2 ? talks.Length - 2 : talks.Length;
        for (int i = 0; i < lineCount; i++) {
            TalkData talk = talks[i];
            if (talk.bgIdx > -1 && talk.bgIdx != _bgIdx) {
                if (_bgIdx < 0) {
                    if (onFirstBgInit != null) onFirstBgInit(talk.bgIdx);
                } else if (onChangeBg != null) {
                    onChangeBg(talk.bgIdx);
                }
                _bgIdx = talk.bgIdx;
            }
            SetSprites(talk, sprites);
            GalleryData.Instance.CheckBgForUnlock(_bgIdx);

            speakerName.text = Constant.CharsName[talk.charNameIndex];
            typer.msg = talk.word;
            _isTyping = true;
            _isNexted = false;
            yield return typer.TypeIn();
            _isTyping = false;
            while (!_isNexted) {
                yield return null;
            }
        }

        if (quizAsk != null && talks.Length > 2) {
            yield return quizAsk.Ask(talks[talks.Length - 2].word, talks[talks.Length - 1].word);
        }

        if (onTalkEnded != null) onTalkEnded();
    }

    private void SetSprites(TalkData talk, SpriteContainer[] sprites) {
        if (talk.bodies_paths_indexes == null) {
            return;
        }
        for (int i = 0; i < sprites.Length; i++) {
            if (sprites[i] == null) {
                continue;
            }
            int slot = talk.bodies_pos_indexes == null ? i : talk.bodies_pos_indexes.IndexOf(i);
            if (slot < 0 || slot >= talk.bodies_paths_indexes.Count) {
                sprites[i].Reset();
                continue;
            }
            sprites[i].InitBody(talk.bodies_paths_indexes[slot]);
            if (talk.heads_paths_indexes != null && slot < talk.heads_paths_indexes.Count) {
                sprites[i].InitHead(talk.heads_paths_indexes[slot]);
            }
        }
    }
}
