/*
 * Edits dialogue lines stored in SQLite. Start loads up to dialogGroupLength rows of dialog_groups
 * once, and InitTalkData then loads the dialogs rows in the current group's index range into
 * _talkData, one TalkData per line. Prev and Next step through those lines and cross into the
 * neighbouring group at either end. Each picker button records its sprite slot in
 * _currentEditedSpriteIdx and opens selectItemFromArray with an Update callback, which edits the
 * in-memory line and the sprites. Changes reach the database through the two save buttons, which
 * build an UPDATE for the current group or line.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class TalkEditor : MonoBehaviour {
    /// <summary>
    /// Serves as the LIMIT of the group query and as the bound where Next stops, so the group at
    /// row dialogGroupLength - 1 must exist in the loaded rows.
    /// </summary>
    public int dialogGroupLength = 24;
    /// <summary>
    /// Row index into the loaded groups where editing begins; it must be below dialogGroupLength.
    /// </summary>
    public int dialogGroupIdxStart;
    /// <summary>
    /// Indexed by screen position 0, 1 or 2, in the order of _bodiesPosLabel, not by a sprite's
    /// place in a line's lists.
    /// </summary>
    public SpriteContainer[] spritesContainer = new SpriteContainer[3];
    public InputField inputWord;
    public Text speakerName;
    public Button nextBtn;
    public Button prevBtn;
    public Image bg;

    public Text dialogGroupIdxLabel;
    public Text dialogIdxLabel;
    public Text affectionStageLbl;
    public Text heroineRouteLbl;


    /// <summary>
    /// These four lists are indexed by a sprite's slot in the current line's lists (0 to 2), so
    /// slot 1 may sit in any of the three containers.
    /// </summary>
    public List<Button> changeHeadBtns = new List<Button>(3);
    public List<Button> changeBodyBtns = new List<Button>(3);
    public List<Button> changeBodyPosBtns = new List<Button>(3);
    public List<Text> changeBodyPosLbl = new List<Text>(3);

    public Button changeBgBtn;
    public Button changeSpeakerName;
    public Button changeRoute;
    public Button changeAffection;
    public Button saveCurrDialogGroup;
    public Button saveCurrDialog;

    public SelectItemFromArray selectItemFromArray;

    [HideInInspector]
    public int clickedItemArrayIdx = -1;


    private SqliteDatabase _sqlite;
    private DataTable _dialogGroupData;
    private DataTable _dialogData;
    /// <summary>
    /// Working copy of the current group's lines. Edits stay here until SaveCurrDialog, and
    /// InitTalkData rebuilds the list whenever the group changes, which drops unsaved edits.
    /// </summary>
    private List<TalkData> _talkData;
    private int _talkDataCount;
    /// <summary>
    /// _talkDataIdx is the line within _talkData, and _dialogGroupIdx is the row within
    /// _dialogGroupData.
    /// </summary>
    private int _talkDataIdx;
    private int _dialogGroupIdx;
    /// <summary>
    /// One path per line of the data/bodies and data/heads text assets; the head and body indexes
    /// stored in a line point into these arrays.
    /// </summary>
    private string[] _bodiesPath;
    private string[] _headsPath;

    private int _currentActiveBgIdx;
    /// <summary>
    /// A slot's button sets this before it opens the picker, and the Update callbacks read it to
    /// know which slot the choice is for.
    /// </summary>
    private int _currentEditedSpriteIdx;
    /// <summary>
    /// -1 and None mean no heroine route or relationship is set for the group.
    /// </summary>
    private int _curHeroineRouteIdx = -1;
    private HeroineRelationship _curHeroineRel = HeroineRelationship.None;

    private string[] _bodiesPosLabel = new string[]{"left", "middle", "right"};

    /// <summary>
    /// Head and body given to a newly added sprite; every head or body choice replaces them, so a
    /// new sprite copies the last one picked.
    /// </summary>
    private int _lastHeadIdx = 108;
    private int _lastBodyIdx = 9;

    private void Start() {
        _dialogGroupIdx = dialogGroupIdxStart;
        _sqlite = new SqliteDatabase("love_story.sqlite3.db");

        nextBtn.onClick.AddListener(() => NextClicked());
        prevBtn.onClick.AddListener(() => PrevClicked());
        changeBgBtn.onClick.AddListener(() => selectItemFromArray.Init(UpdateBg, Data.VisualNovelBackground, _currentActiveBgIdx));

        for (int i = 0; i < 3; i++) {
            //use local variable to fix closing over the loop variable
            int j = i;
            changeHeadBtns[i].onClick.AddListener(() => {
                _currentEditedSpriteIdx = j;
                // GetActiveIndexData returns -1 when this slot has no sprite yet, so the picker
                // receives -1 instead of a stale index.
                selectItemFromArray.Init(UpdateHead, _headsPath, GetActiveIndexData(_talkData[_talkDataIdx].heads_paths_indexes, _currentEditedSpriteIdx));
            });
            changeBodyBtns[i].onClick.AddListener(() => {
                _currentEditedSpriteIdx = j;
                selectItemFromArray.Init(UpdateBody, _bodiesPath, GetActiveIndexData(_talkData[_talkDataIdx].bodies_paths_indexes, _currentEditedSpriteIdx));
            });
            changeBodyPosBtns[i].onClick.AddListener(() => {
                _currentEditedSpriteIdx = j;
                selectItemFromArray.Init(UpdateBodyPos, _bodiesPosLabel, GetActiveIndexData(_talkData[_talkDataIdx].bodies_pos_indexes, _currentEditedSpriteIdx));
            });
        }
        changeSpeakerName.onClick.AddListener(() => selectItemFromArray.Init(UpdateSpeakerName, Constant.CharsName, _talkData[_talkDataIdx].charNameIndex));
        // The chosen index is later used as an index into the save data's heroines array.
        changeRoute.onClick.AddListener(() => selectItemFromArray.Init(UpdateHeroineRoute, new[]{"Shanti", "Natalia", "Fransiska"}, _curHeroineRouteIdx));
        changeAffection.onClick.AddListener(() => selectItemFromArray.Init(UpdateHeroineAffectionType, new[]{"Acquaintance", "Friend", "Bestfriend", "Crush"}, (int)_curHeroineRel));

        inputWord.onEndEdit.AddListener((value) => InputWordEndEdit(value));
        saveCurrDialogGroup.onClick.AddListener(() => SaveCurrDialogGroup());
        saveCurrDialog.onClick.AddListener(() => SaveCurrDialog());

        TextAsset bodiesPath = Resources.Load("data/bodies") as TextAsset;
        string tempString = bodiesPath.text;
        // Turning CRLF into LF first keeps a trailing carriage return off each path after the
        // split.
        tempString = tempString.Replace("\r\n", "\n");
        _bodiesPath = tempString.Split('\n');
        TextAsset headsPath = Resources.Load("data/heads") as TextAsset;
        tempString = headsPath.text;
        tempString = tempString.Replace("\r\n", "\n");
        _headsPath = tempString.Split('\n');
        // A white tint multiplies by one, so the background and the three sprites show their
        // images unaltered.
        bg.color = Color.white;
        for (int i = 0; i < 3; i++) {
            spritesContainer[i].head.color = Color.white;
            spritesContainer[i].body.color = Color.white;
        }

        if (_dialogGroupData == null) {
            // Loaded once and ordered by idx; later code treats a row's position as its idx, since
            // SaveCurrDialogGroup writes where idx equals _dialogGroupIdx.
            _dialogGroupData = _sqlite.ExecuteQuery("select dialog_idx_start, dialog_idx_end, bg_idx, relationship_enum_idx, heroine_idx from dialog_groups where idx >=0 order by idx asc limit " + dialogGroupLength); //idx start from 0
        }
        // The order matters: InitTalkData needs the groups loaded above, and Talk only enables
        // controls, so ResetDisplay must clear them first.
        ResetDisplay();
        InitTalkData();
        _talkDataIdx = 0;
        Talk();
    }

    private void PrevClicked() {
        ResetDisplay();
        _talkDataIdx--;
        if (_talkDataIdx < 0) {
            _dialogGroupIdx--;
            _talkDataIdx = 0; // start from 0
            if (_dialogGroupIdx < 0) {
                _dialogGroupIdx = 0;
                Talk();
            }
            else {
                InitTalkData();
                _talkDataIdx = _talkDataCount - 1;
                Talk();
            }
        }
        else
            Talk();
        dialogIdxLabel.text = _talkDataIdx.ToString();
    }

    private void NextClicked() {
        ResetDisplay();
        _talkDataIdx++;
        if (_talkDataIdx == _talkDataCount) {
            _dialogGroupIdx++;
            _talkDataIdx = _talkDataCount - 1;
            if (_dialogGroupIdx == dialogGroupLength) {
                _dialogGroupIdx = dialogGroupLength - 1; // count from 0
                Talk();
            }
            else {
                InitTalkData();
                _talkDataIdx = 0;
                Talk();
            }
        }
        else
            Talk();
        dialogIdxLabel.text = _talkDataIdx.ToString();
    }

    private void Talk() {
        inputWord.text = _talkData[_talkDataIdx].word;
        speakerName.text = Constant.CharsName[_talkData[_talkDataIdx].charNameIndex];
        // Entry i of bodies_pos_indexes picks the container for sprite i, whose head and body come
        // from entry i of the other two lists, so those lists must be at least as long.
        List<int> positions = _talkData[_talkDataIdx].bodies_pos_indexes;
        int positionsCount = 0;
        if (positions != null) {
            positionsCount = positions.Count;
            for (int i = 0; i < positionsCount; i++) {
                spritesContainer[positions[i]].InitHead(_talkData[_talkDataIdx].heads_paths_indexes[i]);
                spritesContainer[positions[i]].InitBody(_talkData[_talkDataIdx].bodies_paths_indexes[i]);
                changeBodyPosLbl[i].text = GetBodyPosLbl(i, positions[i]);
                changeHeadBtns[i].interactable = true;
                changeBodyBtns[i].interactable = true;
            }
        }
        // a dirty trick to over come index out of bounds when bodies_pos_indexes empty array pos index left empty at database
        positionsCount = positionsCount + 1 < 3 ? positionsCount + 1 : 3;
        for (int i = 0; i < positionsCount; i++) {
            changeBodyPosBtns[i].interactable = true;
        }
    }

    private void InitTalkData() {
        dialogGroupIdxLabel.text = _dialogGroupIdx.ToString();
        // A NULL heroine_idx becomes -1 and leaves the route label empty; otherwise the label
        // shows that heroine's name, taken from the current save data.
        _curHeroineRouteIdx = _dialogGroupData[_dialogGroupIdx]["heroine_idx"] == null ? -1 : (int)_dialogGroupData[_dialogGroupIdx]["heroine_idx"];
        heroineRouteLbl.text = _curHeroineRouteIdx > -1 ? Constant.CharsName[Data.CurrentSaveGameData.heroines[_curHeroineRouteIdx].charNameIndex] : string.Empty;
        // A NULL relationship is cast from -1.
        _curHeroineRel = (HeroineRelationship)(_dialogGroupData[_dialogGroupIdx]["relationship_enum_idx"] == null ? -1 : (int)_dialogGroupData[_dialogGroupIdx]["relationship_enum_idx"]);
        affectionStageLbl.text = _curHeroineRel == HeroineRelationship.None ? string.Empty : _curHeroineRel.ToString();
        // bg_idx is cast without a null check, so every group row needs a value.
        _currentActiveBgIdx = (int)_dialogGroupData[_dialogGroupIdx]["bg_idx"];
        bg.sprite = Resources.Load<Sprite>(Data.VisualNovelBackground[_currentActiveBgIdx]);
        // Loads every dialog whose idx lies in the group's inclusive start to end range.
        // _dialogData is kept because SaveCurrDialog reads each line's idx from it at the same
        // position as in _talkData.
        _dialogData = _sqlite.ExecuteQuery("select idx, word, speaker_idx, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_contain_char_name from dialogs where dialogs.idx>=" + _dialogGroupData[_dialogGroupIdx]["dialog_idx_start"] + " and dialogs.idx<=" + _dialogGroupData[_dialogGroupIdx]["dialog_idx_end"]);

        int dataCount = _dialogData.Rows.Count;
        _talkData = new List<TalkData>(dataCount);
        for (int i = 0; i < dataCount; i++) {
            _talkData.Add(new TalkData(_dialogData[i]));
        }
        _talkDataCount = _talkData.Count;
    }

    /// <summary>
    /// A choice of -1 is ignored. A real choice also goes into the cached group row, so
    /// InitTalkData shows it again when the group is revisited.
    /// </summary>
    private void UpdateBg(int i) {
        if (i > -1) {
            _currentActiveBgIdx = i;
            bg.sprite = Resources.Load<Sprite>(Data.VisualNovelBackground[_currentActiveBgIdx]);
            _dialogGroupData[_dialogGroupIdx]["bg_idx"] = i;
        }
    }

    /// <summary>
    /// The container is found through the sprite's position, while the head index is stored at the
    /// sprite's slot.
    /// </summary>
    private void UpdateHead(int i) {
        if (i > -1) {
            spritesContainer[_talkData[_talkDataIdx].bodies_pos_indexes[_currentEditedSpriteIdx]].InitHead(i);
            _talkData[_talkDataIdx].heads_paths_indexes[_currentEditedSpriteIdx] = i;
            _lastHeadIdx = i;
        }
    }

    /// <summary>
    /// Works like UpdateHead, but for the body list and the body default.
    /// </summary>
    private void UpdateBody(int i) {
        if (i > -1) {
            spritesContainer[_talkData[_talkDataIdx].bodies_pos_indexes[_currentEditedSpriteIdx]].InitBody(i);
            _talkData[_talkDataIdx].bodies_paths_indexes[_currentEditedSpriteIdx] = i;
            _lastBodyIdx = i;
        }
    }

    private void UpdateBodyPos(int i) {
        // The empty choice on a slot that holds no sprite has nothing to remove.
        if (i == -1 && GetActiveIndexData(_talkData[_talkDataIdx].bodies_pos_indexes, _currentEditedSpriteIdx) == -1) return;
        // new setup
        if (_talkData[_talkDataIdx].bodies_pos_indexes == null) {
            // When the line has no sprites, only slot 0's position button is enabled, so
            // _currentEditedSpriteIdx is 0 and matches the one-entry lists that InitNewSprite
            // builds.
            InitNewSprite(i);
            changeBodyPosBtns[_currentEditedSpriteIdx + 1].interactable = true;
        }
        // ganti pos
        else if (_talkData[_talkDataIdx].bodies_pos_indexes.Count > _currentEditedSpriteIdx) {
            // The slot already holds a sprite: a free position moves it, and -1 removes it.
            if (i > -1 && !_talkData[_talkDataIdx].bodies_pos_indexes.Contains(i)) {
                //empty the sprite's old place
                spritesContainer[_talkData[_talkDataIdx].bodies_pos_indexes[_currentEditedSpriteIdx]].Reset();
                spritesContainer[i].InitHead(_talkData[_talkDataIdx].heads_paths_indexes[_currentEditedSpriteIdx]); // currentEditedSpriteIdx merupakan idx sprite yang akan dirubah
                spritesContainer[i].InitBody(_talkData[_talkDataIdx].bodies_paths_indexes[_currentEditedSpriteIdx]);
                changeBodyPosLbl[_currentEditedSpriteIdx].text = GetBodyPosLbl(_currentEditedSpriteIdx, i);
                _talkData[_talkDataIdx].bodies_pos_indexes[_currentEditedSpriteIdx] = i;
            }
            // remove sprite (dikosongin) artinya
            else if (i == -1 && _currentEditedSpriteIdx < _talkData[_talkDataIdx].bodies_pos_indexes.Count) {
                // The sprite's entries are removed from all three lists.
                _talkData[_talkDataIdx].bodies_pos_indexes.RemoveAt(_currentEditedSpriteIdx);
                _talkData[_talkDataIdx].heads_paths_indexes.RemoveAt(_currentEditedSpriteIdx);
                _talkData[_talkDataIdx].bodies_paths_indexes.RemoveAt(_currentEditedSpriteIdx);
                // Removing the last sprite sets all three lists to null, which is the no-sprite
                // state that Talk and the first branch above expect.
                if (_talkData[_talkDataIdx].bodies_pos_indexes.Count < 1) {
                    _talkData[_talkDataIdx].bodies_pos_indexes = null;
                    _talkData[_talkDataIdx].heads_paths_indexes = null;
                    _talkData[_talkDataIdx].bodies_paths_indexes = null;
                }
                // The sprites after it move up a slot, so the containers and every slot's controls
                // are cleared and drawn again from the line.
                ResetDisplay();
                Talk();
            }
        }
        // add another sprite (ditambahin)
        else {
            // The slot is one past the last sprite, so a new sprite is added unless position i is
            // already taken. Example: with sprites at [0], slot 1 and choice 2 give positions [0,
            // 2] with the last head and body; choice 0 changes nothing.
            bool hasNot = true;
            int posLength = _talkData[_talkDataIdx].bodies_pos_indexes.Count;
            for (int j = 0; j < posLength; j++) {
                if (i == _talkData[_talkDataIdx].bodies_pos_indexes[j])
                    hasNot = false;
            }
            if (hasNot) {
                _talkData[_talkDataIdx].bodies_pos_indexes.Add(i);
                _talkData[_talkDataIdx].heads_paths_indexes.Add(_lastHeadIdx);
                _talkData[_talkDataIdx].bodies_paths_indexes.Add(_lastBodyIdx);
                // The new entry sits at index _currentEditedSpriteIdx because Talk enables only
                // the position button one past the last sprite.
                spritesContainer[i].InitHead(_talkData[_talkDataIdx].heads_paths_indexes[_currentEditedSpriteIdx]);
                spritesContainer[i].InitBody(_talkData[_talkDataIdx].bodies_paths_indexes[_currentEditedSpriteIdx]);
                changeBodyPosLbl[_currentEditedSpriteIdx].text = GetBodyPosLbl(_currentEditedSpriteIdx, i);
                changeHeadBtns[_currentEditedSpriteIdx].interactable = true;
                changeBodyBtns[_currentEditedSpriteIdx].interactable = true;
                if (_currentEditedSpriteIdx + 1 < 3) {
                    changeBodyPosBtns[_currentEditedSpriteIdx + 1].interactable = true;
                }
            }
        }
    }

    /// <summary>
    /// -1 clears the speaker: a fixed placeholder index is stored and the name label is emptied.
    /// </summary>
    private void UpdateSpeakerName(int selectedIdx) {
        if (selectedIdx > -1) {
            _talkData[_talkDataIdx].charNameIndex = selectedIdx;
            speakerName.text = Constant.CharsName[selectedIdx];
        }
        else {
            _talkData[_talkDataIdx].charNameIndex = 12; // NO_DATA
            speakerName.text = string.Empty;
        }
    }

    /// <summary>
    /// The value is kept only in _curHeroineRouteIdx for SaveCurrDialogGroup to write; -1 empties
    /// the label.
    /// </summary>
    private void UpdateHeroineRoute(int heroineIdx) {
        _curHeroineRouteIdx = heroineIdx;
        heroineRouteLbl.text = heroineIdx > -1 ? Constant.CharsName[Data.CurrentSaveGameData.heroines[heroineIdx].charNameIndex] : string.Empty;
    }

    /// <summary>
    /// The picker index is cast straight to HeroineRelationship, so the order of the choice list
    /// must follow the enum's order.
    /// </summary>
    private void UpdateHeroineAffectionType(int affectionIdx) {
        _curHeroineRel = (HeroineRelationship)affectionIdx;
        affectionStageLbl.text = affectionIdx == -1 ? string.Empty : ((HeroineRelationship)affectionIdx).ToString();
    }

    /// <summary>
    /// SaveCurrDialog reads inputWord.text directly, so this copy matters only when paging back to
    /// the line within the same group.
    /// </summary>
    private void InputWordEndEdit(string val) {
        if (_talkData[_talkDataIdx].word != val) { //bukan yg baru masuk
            _talkData[_talkDataIdx].word = val;
        }
    }

    /// <summary>
    /// Returns every container, label and button to the empty state; Talk and the Update callbacks
    /// then re-enable only what the current line uses.
    /// </summary>
    private void ResetDisplay() {
        int maxLoop = spritesContainer.Length;
        for (int i = 0; i < maxLoop; i++) {
            spritesContainer[i].Reset();
            changeBodyPosLbl[i].text = GetBodyPosLbl(i, -1);
            changeHeadBtns[i].interactable = false;
            changeBodyBtns[i].interactable = false;
            changeBodyPosBtns[i].interactable = false;
        }
    }

    /// <summary>
    /// Writes the group's background, its relationship as an int and its heroine route to the row
    /// whose idx equals _dialogGroupIdx.
    /// </summary>
    private void SaveCurrDialogGroup() {
        var qBuilder = new StringBuilder("update dialog_groups set bg_idx=");
        qBuilder.Append(_currentActiveBgIdx).Append(", relationship_enum_idx=").Append((int)_curHeroineRel).Append(", heroine_idx=").Append(_curHeroineRouteIdx).Append(" where idx=").Append(_dialogGroupIdx);
        Debug.Log(qBuilder);
        _sqlite.ExecuteNonQuery(qBuilder.ToString());
    }

    private void SaveCurrDialog() {
        // Double quotes in the text are doubled so they stay inside the quoted word value. The
        // three lists go through ListIntToSpaceSeparatedString, and the row is found by the idx
        // read from _dialogData for this line.
        var qBuilder = new StringBuilder("update dialogs set word=\"");
        qBuilder.Append(inputWord.text.Replace("\"", "\"\"")).Append("\", speaker_idx=").Append(_talkData[_talkDataIdx].charNameIndex).Append(", bodies_pos=").Append(ListIntToSpaceSeparatedString(_talkData[_talkDataIdx].bodies_pos_indexes)).Append(", bodies_paths_indexes=").Append(ListIntToSpaceSeparatedString(_talkData[_talkDataIdx].bodies_paths_indexes)).Append(", heads_paths_indexes=").Append(ListIntToSpaceSeparatedString(_talkData[_talkDataIdx].heads_paths_indexes)).Append(", is_contain_char_name=").Append(IsWordContainCharName()).Append(" where idx=").Append(_dialogData[_talkDataIdx]["idx"]);
        _sqlite.ExecuteNonQuery(qBuilder.ToString());
    }

    /// <summary>
    /// Example: slot 1 at position 2 gives "body 1 pos: 2"; a position of -1 leaves the number off.
    /// </summary>
    private string GetBodyPosLbl(int bodyIdx, int pos) {
        if (pos > -1) {
            return "body " + bodyIdx + " pos: " + pos;
        }
        return "body " + bodyIdx + " pos:";
    }

    /// <summary>
    /// -1 means no value: the list is null or shorter than idx + 1. For example, the list [5] asked
    /// for idx 1 returns -1.
    /// </summary>
    private int GetActiveIndexData(List<int> idxData, int idx) {
        if (idxData == null) {
            return -1;
        }
        return idxData.Count > idx ? idxData[idx] : -1;
    }

    /// <summary>
    /// Starts a line's first sprite at position newIdx, using the last chosen head and body.
    /// </summary>
    private void InitNewSprite(int newIdx) {
        _talkData[_talkDataIdx].bodies_pos_indexes = new List<int>{newIdx};
        _talkData[_talkDataIdx].heads_paths_indexes = new List<int>{_lastHeadIdx};
        _talkData[_talkDataIdx].bodies_paths_indexes = new List<int>{_lastBodyIdx};
        spritesContainer[newIdx].InitHead(_talkData[_talkDataIdx].heads_paths_indexes[_currentEditedSpriteIdx]);
        spritesContainer[newIdx].InitBody(_talkData[_talkDataIdx].bodies_paths_indexes[_currentEditedSpriteIdx]);
        changeBodyPosLbl[_currentEditedSpriteIdx].text = GetBodyPosLbl(_currentEditedSpriteIdx, newIdx);
        changeHeadBtns[_currentEditedSpriteIdx].interactable = true;
        changeBodyBtns[_currentEditedSpriteIdx].interactable = true;
    }

    /// <summary>
    /// convert list of int to string enclosed by double quote, start with double quote follow by all list data and ended in double quote 
    /// </summary>
    private string ListIntToSpaceSeparatedString(List<int> data) {
        // Example: [3, 7, 1] gives "3 7 1" with the quotes, while a null or empty list gives a
        // bare SQL NULL.
        if (data != null && data.Count > 0) {
            var qBuilder = new StringBuilder("\"");
            int maxLoop = data.Count;
            for (int i = 0; i < maxLoop; i++) {
                if (i < maxLoop - 1)
                    qBuilder.Append(data[i].ToString()).Append(' ');
                else
                    qBuilder.Append(data[i]);
            }
            qBuilder.Append('"');
            return qBuilder.ToString();
        }
        return "NULL";
    }

    private string IsWordContainCharName() {
        // Appended unquoted to the UPDATE: 1 when the text contains c_n, otherwise SQL NULL.
        return inputWord.text.Contains("c_n") ? "1" : "NULL";
    }
}
