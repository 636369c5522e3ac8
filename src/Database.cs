/*
 * Lazily created singleton that serves the game's read-only content: a background list from a
 * Resources text asset, event ids and per-heroine location indexes from streaming assets, and the
 * bundled SQLite dialogue database. Each dialogue getter builds one select on a single table,
 * filters it by heroine, relationship, background or index values, orders rows by idx, and
 * converts them into a TalkData array through DatatableToTalkDatas. All loading happens once, when
 * Instance is first read.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class Database {

    string[] _backgrounds;
    List<int> _eventIds;
    List<List<List<int>>> _heroineLocationIdxs; // isi idx lokasi berbeda relationship
    SqliteDatabase _sqlite;

    /// <summary>
    /// Any exception thrown here surfaces as a TypeInitializationException from Nested. Later reads
    /// of Instance fail the same way, because the static initializer does not run again.
    /// </summary>
    private Database() {
        _sqlite = new SqliteDatabase("love_story_1.sqlite3.db");
        _backgrounds = Helper.TextAssetToStringArr(Resources.Load("data/backgrounds")as TextAsset);

        _eventIds = (List<int>)GlobalHelper.Instance.ReadStreammingAsset("event_id.txt");
        _heroineLocationIdxs = (List<List<List<int>>>)GlobalHelper.Instance.ReadStreammingAsset("loveStory_loc.txt");
    }

    
    public static Database Instance {
        get {
            return Nested.instance;
        }
    }

    /// <summary>
    /// These properties return the stored array and lists themselves, so any change a caller makes
    /// is seen by every other user of Instance.
    /// </summary>
    public string[] backgrounds {
        get {
            return _backgrounds;
        }
    }

    public List<int> eventIds {
        get {
            return _eventIds;
        }
    }

    public List<List<List<int>>> heroineLocationIdxs {
        get {
            return _heroineLocationIdxs;
        }
    }

    public SqliteDatabase sqlite {
        get {
            return _sqlite;
        }
    }

    public TalkData[] GetTalkDatasForProlog() {
        // Returns every prolog row in idx order, with no filter.
        DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name, bg_idx from prolog order by idx asc");
        return DatatableToTalkDatas(dt);
    }

    public TalkData[] GetTalkDatasForMonolog(int bgIndex) {
        // Filter values are ints concatenated into the SQL text, so each appears as plain digits.
        DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name, bg_idx from monolog where bg_idx = " +
        bgIndex + " order by idx asc");
        return DatatableToTalkDatas(dt);
    }

    public TalkData[] GetTalkDatasForCasualEncounter(int heroineIdx, int relationshipIdx, int bgIdx, int randomIdx) {
        // All four values must match a row for it to be returned. A combination with no rows gives
        // an empty array.
        DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name, bg_idx from casual_encounter where relationship_enum_idx = " +
        relationshipIdx + " and heroine_idx = " + heroineIdx + " and bg_idx = " + bgIdx + " and random_idx = " + randomIdx + " order by idx asc");
        return DatatableToTalkDatas(dt);
    }

    public TalkData[] GetTalkDatasForAffectionEvent(int heroineIdx, int relationshipIdx) {
        string query = "select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name, bg_idx from affection_event where relationship_enum_idx = " +
            relationshipIdx + " and heroine_idx = " + heroineIdx + "  order by idx asc";
        DataTable dt = _sqlite.ExecuteQuery(query);
        // Logs the full query text on every call.
        Debug.Log(query);

        return DatatableToTalkDatas(dt);
    }

    public TalkData[] GetTalkDatasForEnding(int heroineIdx, int endingType) {
        DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name, bg_idx from ending where ending_type = " +
                    endingType + " and heroine_idx=" + heroineIdx + " order by idx asc");
        return DatatableToTalkDatas(dt);
    }

	public TalkData[] GetTalkDatasForDateAppoinmentLocation(int heroineIdx, int bgIdx) {
		DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name, bg_idx from dating_appointment_location where heroine_idx = " +
					heroineIdx + " and bg_idx = " + bgIdx + " order by idx asc");
		return DatatableToTalkDatas(dt);
	}

	public TalkData[] GetTalkDatasForDateAppoinmentChat(int heroineIdx, int randomChatIdx) {
		// Unlike the location query, the chat, ask, gift and end queries do not select bg_idx.
		DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name from dating_appointment_chat where heroine_idx = " +
					heroineIdx + " and chat_idx = " + randomChatIdx + " order by idx asc");
		return DatatableToTalkDatas(dt);
	}

	public TalkData[] GetTalkDatasForDateAppoinmentAsk(int heroineIdx, int randomAskIdx) {
		DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name from dating_appointment_quiz where heroine_idx = " +
					heroineIdx + " and ask_idx = " + randomAskIdx + " order by idx asc");
		return DatatableToTalkDatas(dt);
	}

	public TalkData[] GetTalkDatasForDateAppoinmentGiftResponse(int heroineIdx, int giftType, int priceGroup) {
		DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name from dating_appointment_gift where heroine_idx = " +
					heroineIdx + " and gift_type = " + giftType + " and price_group = " + priceGroup + " order by idx asc");
		return DatatableToTalkDatas(dt);
	}

	public TalkData[] GetTalkDatasForDateAppoinmentEndDate(int heroineIdx, int endDateResult) {
		DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name from dating_appointment_end where heroine_idx = " +
			heroineIdx + " and end_date_result = " + endDateResult + " order by idx asc");
		return DatatableToTalkDatas(dt);
	}

	public TalkData[] GetCalendarEventTalkDatas(int eventIdx) {
        // The overload without a heroine reads calendar_event_general, and the overload with one
        // reads calendar_event_personal for that heroine.
        DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name, bg_idx from calendar_event_general where event_idx = " +
                    eventIdx + " order by idx asc");
        return DatatableToTalkDatas(dt);
    }

    public TalkData[] GetCalendarEventTalkDatas(int eventIdx, int heroineIdx) {
        DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, bodies_pos, bodies_paths_indexes, heads_paths_indexes, is_containing_char_name, bg_idx from calendar_event_personal where event_idx = " +
                    eventIdx + " and heroine_idx = " + heroineIdx + " order by idx asc");
        return DatatableToTalkDatas(dt);
    }

    public TalkData[] GetPhoneCallTalkDatas(int heroineIdx, int datingTalkType) {
        // Random.Range with int arguments excludes the upper bound, so random_idx is 0 or 1. Only
        // word, speaker_index and is_containing_char_name are selected.
        DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, is_containing_char_name from phonecall where heroine_idx = " +
            heroineIdx + " and dating_talk_type =" + datingTalkType + " and random_idx = " + Random.Range(0, 2) + " order by idx asc");
        return DatatableToTalkDatas(dt);
    }

    public TalkData[] GetPhoneCallAskDateTalkDatas() {
        // Has no heroine filter, so rows of type 1 for every heroine come back together, ordered
        // by idx.
        DataTable dt = _sqlite.ExecuteQuery("select word, speaker_index, is_containing_char_name from phonecall where dating_talk_type = 1 " + " order by idx asc");
        return DatatableToTalkDatas(dt);
    }

    /// <summary>
    /// Returns an array sized to the row count, so an empty result is an empty array rather than
    /// null. The count is logged on each call.
    /// </summary>
    TalkData[] DatatableToTalkDatas(DataTable dt) {
        int c = dt.Rows.Count;

        TalkData[] talkDatas = new TalkData[c];

        for (int i = 0; i < c; i++) {
            talkDatas[i] = new TalkData(dt[i]);

        }

        Debug.Log("total data row: " + c);

        return talkDatas;
    }

    /// <summary>
    /// The empty static constructor keeps C# from marking Nested beforefieldinit, so the Database
    /// is built on the first read of Nested.instance, through Instance, and the runtime builds it
    /// only once.
    /// </summary>
    class Nested {
        static Nested() {

        }

        internal static readonly Database instance = new Database();
    }
}
