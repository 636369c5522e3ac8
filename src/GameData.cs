/*
 * Defines the serializable game state and the small value types it is built from. SaveGameData is
 * the root: it holds the player character, calendar position, money, energy, stats, inventory
 * counts, three Heroine records with fixed location, stat and gift preferences, and an optional
 * dating appointment. InGameDate.Forward moves the calendar one period at a time and, on week and
 * month changes, edits money on Data.CurrentSaveGameData, so that shared save is the one charged.
 * Heroine.AddAffection accumulates points and raises a flag at each threshold, which
 * GetHeroineIndexForAffection then checks against player stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocationGroup {
	public Location[] locations;
	public string name;

	public LocationGroup(string name, Location[] locations) {
		this.name = name;
		this.locations = locations;
	}
}

public class Location {
	public string name;
	public int bgIndex;
	public Location(string name, int bgIndex) {
		this.bgIndex = bgIndex;
		this.name = name;
	}
}
public class EventDate {
	public string name;
	public CalendarEventType type;
	public int activeHeroineIdx;

	/// <summary>
	/// An index of -1 means the event is not tied to any heroine.
	/// </summary>
	public EventDate(string name, CalendarEventType type, int activeHeroineIndex = -1) {
		this.name = name;
		this.type = type;
		this.activeHeroineIdx = activeHeroineIndex;
	}
}

[System.Serializable]
public class PlayerStat {
	public int intelligence;
	public int fitness;
	public int charm;

	public PlayerStat(int intel = 0, int fit =0, int charm = 0) {
		intelligence = intel;
		fitness = fit;
		this.charm = charm;
	}

	/// <summary>
	/// Adds component-wise with no clamping, so applying deltas such as Constant.statOnBelajar can
	/// drive a stat below zero.
	/// </summary>
	public void Add(PlayerStat stat) {
		intelligence += stat.intelligence;
		fitness += stat.fitness;
		charm += stat.charm;
	}

	public bool GreaterThan(PlayerStat stat) {
		bool result = false;
		result = intelligence > stat.intelligence ? true : false; 
		result = result && fitness > stat.fitness ? true : false;
		result = result && charm > stat.charm ? true : false; 
		return result;
	}
}

[System.Serializable]
public class RangeInt {
	public int min;
	public int max;

	public RangeInt(int min, int max) {
		this.min = min;
		this.max = max;
	}
}

[System.Serializable]
public class SaveGameData {
	/// <summary>
	/// These are background indexes. Heroine location arrays below mix them with the literals 0 and
	/// 1, which equal BGWarteg and BGStadium.
	/// </summary>
	const int BGWarteg = 0;
	const int BGStadium = 1;
	const int BGOldTown = 11;
	const int BGMonasTower = 12;
	const int BGMonasGarden = 15;
	const int BGMallFastfood = 18;
	const int BGMallCinema = 19;
	const int BGMallCafe = 20;
	const int BGMallBookstore = 21;

	public Character character;
	public string date;
	public string description;
	public int heroineApperanceIndex;
	public DatingAppointmentData datingAppointmentData;
	public bool isPlayedGame;

	/// <summary>
	/// Holds one count per Constant.shopItems entry, in the same order.
	/// </summary>
	public int[] inventoryCount = new int[9];
	/// <summary>
	/// A new game starts in week 1 of month 8 of 2015, on a weekday.
	/// </summary>
	public InGameDate inGameDate = new InGameDate(Constant.StartYear, Constant.StartMonth, Constant.MinWeek, Constant.MinPeriod);
	public int energy = Constant.MaxEnergy;
	public PlayerStat playerStat = new PlayerStat(0, 0, 0);
	public int money = Constant.initialMoney;


	/// <summary>
	/// Slot i holds the heroine whose charNameIndex is i, which is also the index used by the
	/// dating, affection and database lookups.
	/// </summary>
	public Heroine[] heroines = new Heroine[3];

	/// <summary>
	/// Each heroine gets three favourite, neutral and disliked background indexes, and favourite
	/// shop-item indexes. She also gets a requirement per relationship level (100, 150, 200) on a
	/// single stat: charm for heroine 0, fitness for 1 and intelligence for 2.
	/// </summary>
	public SaveGameData(Character character) {
		this.character = character;
		heroines[0] = new Heroine(
			0,
			new int[] { BGMallCinema, BGMallCafe, BGMonasTower },
			new int[] { BGMallBookstore, BGMallFastfood, BGMonasGarden },
			new int[] { BGWarteg, BGOldTown, BGStadium },
			new PlayerStat[] { new PlayerStat(0,0,100), new PlayerStat(0, 0, 150), new PlayerStat(0, 0, 200) },
			new int[] {3, 4, 5}
		);

		heroines[1] = new Heroine(
			1,
			new int[] { BGWarteg, BGStadium, BGMallFastfood },
			new int[] { BGMallCinema, BGMonasTower, BGOldTown },
			new int[] { BGMallBookstore, BGMallCafe, BGMonasGarden },
			new PlayerStat[] { new PlayerStat(0, 100, 0), new PlayerStat(0, 150, 0), new PlayerStat(0, 200, 0) },
			new int[] {2, 0, 8}
		);

		heroines[2] = new Heroine(
			2,
			new int[] { BGMonasGarden, BGMallBookstore, BGOldTown },
			new int[] { BGMallCafe, BGMonasTower, BGWarteg },
			new int[] { BGStadium, BGMallFastfood, BGMallCinema },
			new PlayerStat[] { new PlayerStat(100, 0, 0), new PlayerStat(150, 0, 0), new PlayerStat(200, 0, 0) },
			new int[] { 1, 6, 7 }
		);
	}

	public void SetForSave(System.DateTime date, string description) {
		// The pattern yields day, full month name, year and 24-hour time. The month name follows
		// the current culture.
		this.date = date.ToString("dd, MMMM, yyyy, H:mm:ss");
		this.description = description;
	}

	public bool GetDatingAppointmentStatus() {
		// Returns true only when an appointment exists and its date matches the current date on
		// all four fields, so an appointment set for the weekend is not active on the weekday of
		// the same week.
		return (datingAppointmentData != null && datingAppointmentData.inGameDate.Equal(inGameDate)) ? true : false;
	}

	public bool IsCanDate(int heroineIdx) {
		// Relies on HeroineRelationship ordering: any level at or above Crush allows a date.
		return (heroines[heroineIdx].relationship >= HeroineRelationship.Crush) ? true : false;
	}

	public int GetHeroineIndexForAffection() {
        // Heroines are tested in fixed order 0, 1, 2, and the first one that is flagged and whose
        // stat strictly exceeds her requirement wins. The requirement is indexed by her current
        // relationship, so a heroine 0 at level 1 needs charm above 150, and 150 exactly fails.
        // The method returns -1 when none qualifies.
        if(heroines[0].isAffectionEventTrigger && playerStat.charm > heroines[0].affectionRequirment[(int) heroines[0].relationship].charm) { // prioritaskan heroine 0
            return 0;
        } else if(heroines[1].isAffectionEventTrigger && playerStat.fitness > heroines[1].affectionRequirment[(int) heroines[1].relationship].fitness) { 
            return 1;
        } else if(heroines[2].isAffectionEventTrigger && playerStat.intelligence > heroines[2].affectionRequirment[(int) heroines[2].relationship].intelligence) { 
            return 2;
        } else {
            return -1;
        }
    }
}

[System.Serializable]
public class ShopItem {
	public PriceGroup priceGroup;

	public enum PriceGroup {
		Expensive,
		Sufficient,
		Cheap
	};
	public string spriteName;
	public string name;
	public int price;

	public ShopItem(string spriteName, string name, int price, PriceGroup priceGrp) {
		this.spriteName = spriteName;
		this.name = name;
		this.price = price;
		this.priceGroup = priceGrp;
	}

	

};

[System.Serializable]
public class Character {

	public string name;
	public System.DateTime birthDate;
	public int bloodType;

	public Character(string name, System.DateTime birthDate, int bloodType) {
		this.name = name;
		this.birthDate = birthDate;
		this.bloodType = bloodType;
	}
}

public class TalkData
{
	public string word;
	public int charNameIndex; // hint: baca di Constant atau di game object TextTalk
	public List<int> bodies_paths_indexes;
	public List<int> heads_paths_indexes;
	public List<int> bodies_pos_indexes;
	public int bgIdx = -1;

	public TalkData(DataRow data) {
		// Columns are read by name and cast directly, so each must hold the cast type. The three
		// index lists come from space-separated text. The editor's dialogs table names the
		// speaker speaker_idx.
		this.charNameIndex = (int)(data["speaker_index"] ?? data["speaker_idx"]);
		this.word = (string)data["word"];
		this.bodies_paths_indexes = ParseStringData(data["bodies_paths_indexes"]);
		this.heads_paths_indexes = ParseStringData(data["heads_paths_indexes"]);
		this.bodies_pos_indexes = ParseStringData(data["bodies_pos"]);

		// Only null is tested, so any non-null value, 0 included, replaces every "c_n" in the
		// line.
		if (data["is_containing_char_name"] != null) {
			this.word = this.word.Replace("c_n", Constant.CharsName[4]); // replace with nickname if any
		}

		// A null bg_idx becomes -1.
		bgIdx = (data["bg_idx"] == null) ? -1 : (int)data["bg_idx"];
	}

	/// <summary>
	/// This constructor leaves bgIdx at -1, and any list argument left out stays null.
	/// </summary>
	public TalkData(int charNameIdx, string word,
		List<int> bodies_paths_idxs = null, List<int> heads_paths_idxs = null, List<int> bodies_pos_idxs = null) {
		this.charNameIndex = charNameIdx;
		this.word = word;
		this.bodies_paths_indexes = bodies_paths_idxs;
		this.heads_paths_indexes = heads_paths_idxs;
		this.bodies_pos_indexes = bodies_pos_idxs;
	}

	/// <summary>
	/// Turns text such as "3 0 12" into [3, 0, 12], and null into a null list. Each token must be
	/// an integer, because an empty token from doubled or trailing spaces makes int.Parse throw.
	/// </summary>
	List<int> ParseStringData(System.Object obj) {
		List<int> list = null;
		if (obj != null) {
			string[] strData = ((string)obj).Split(' ');
			list = new List<int>(strData.Length);
			for (int i = 0; i < strData.Length; i++) {
				list.Add(int.Parse(strData[i]));
			}
		}
		return list;
	}
}

[System.Serializable]
public class Heroine {
	/// <summary>
	/// These are the affection levels at which the Friend, BestFriend and Crush stages end.
	/// </summary>
	const int _maxFriendAffection = 1000;
	const int _maxBestFriendAffection = 3000;
	const int _maxCrushAffection = 6000;

	public int charNameIndex; // refer to Constant.cs
	public int[] favouriteLocIdxs;
	public int[] neutralLocIdxs;
	public int[] dislikeLocIdxs;
	public int[] favoriteItemsIdx; // refer to Constant.cs
	/// <summary>
	/// An array of three entries, one per relationship level below the highest, indexed by
	/// (int)relationship.
	/// </summary>
	public PlayerStat[] affectionRequirment; // index = relationshipType

	public int affection;
	public HeroineRelationship relationship;
	public bool isAffectionEventTrigger;

	public List<int> sentTextIdxs = new List<int>();

	public Heroine(int charNameIdx, int[] favLocIdxs, int[] neutralLocIdxs, int[] dislikeLocIdxs,
		PlayerStat[] affectionRequirment, int[] faveItemsIdx) {
		this.favouriteLocIdxs = favLocIdxs;
		this.neutralLocIdxs = neutralLocIdxs;
		this.dislikeLocIdxs = dislikeLocIdxs;
		this.charNameIndex = charNameIdx;
		this.favoriteItemsIdx = faveItemsIdx;
		this.affectionRequirment = affectionRequirment;
	}

	public void AddAffection(int affectionPoint) {
		// Cap checks use the value before adding, so one call can overshoot: 950 + 100 gives 1050.
		// Once affection sits at or above the cap for the current level, for example a Friend at
		// 1000, further calls add nothing until the relationship changes.
		int lastAffection = affection;

		// add affection
		if(lastAffection < _maxFriendAffection && relationship < HeroineRelationship.BestFriend) {
			affection += affectionPoint;
		}
		if (lastAffection < _maxBestFriendAffection && relationship >= HeroineRelationship.BestFriend) {
			affection += affectionPoint;
		}
		if (lastAffection < _maxCrushAffection && relationship >= HeroineRelationship.Crush) {
			affection += affectionPoint;
		}
		if (relationship > HeroineRelationship.Crush) { // kalau pacar, tidak perlu ada max affection
			affection += affectionPoint;
		}

		// set is triggered affection event
		if( lastAffection < _maxFriendAffection && _maxFriendAffection <= affection) { // jika bisa upgrade ke best friend
            isAffectionEventTrigger = true;
        }
        else if (lastAffection < _maxBestFriendAffection && _maxBestFriendAffection <= affection) { // jika bisa upgrade ke crush
            isAffectionEventTrigger = true;
        }
        else if (lastAffection < _maxCrushAffection && _maxCrushAffection <= affection) { // jika bisa upgrade ke pacar
            isAffectionEventTrigger = true;
        }
    }
}

[System.Serializable]
public class InGameDate {
	public int year;
	public int month;
	public int week;
	public int period; // 1 weekday, 2 weekend

	/// <summary>
	/// Once set, Forward returns immediately on every later call.
	/// </summary>
	bool _isTimelineFinish;
	
	public InGameDate(int year, int month, int week, int period) {
		this.year = year;
		this.month = month;
		this.week = week;
		this.period = period;
	}

	/// <summary>
	/// Copies the four fields into a new object, so later Forward calls on either object leave the
	/// other untouched.
	/// </summary>
	public InGameDate(InGameDate igd) {
		this.year = igd.year;
		this.month = igd.month;
		this.week = igd.week;
		this.period = igd.period;
	}

	public InGameDate() {
		this.year = 1;
		this.month = 1;
		this.week = 1;
		this.period = 1;
	}

	public bool isTimelineFinish {
		get {
			return _isTimelineFinish;
		}
	}

	/// <summary>
	/// Each call advances one period. From period 2 it wraps to period 1 and advances the week, and
	/// from week 4 it wraps to week 1 and advances the month. For example, the weekend of week 4 in
	/// month 8 of 2015 becomes the weekday of week 1 in month 9, with 1000 added to money.
	/// </summary>
	public void Forward() {
		if (_isTimelineFinish) return;

		if(period < Constant.MaxPeriod) {
			period++; // jangan hapus ini 
		}
        else {
			period = Constant.MinPeriod;

			if(week < Constant.MaxWeek) {
				week++;

				// Money never goes negative: 100 becomes 0 rather than -25.
				if(Data.CurrentSaveGameData.money < Constant.moneyDecreasePerWeek) {
					Data.CurrentSaveGameData.money = 0;
				}
				else {
					Data.CurrentSaveGameData.money -= Constant.moneyDecreasePerWeek;
				}
				
			}
			else {
				week = Constant.MinWeek;

				if(month < Constant.MaxMonth) { // bukan desember
					// At the end of month 7 of MaxYear the month is not advanced and no allowance
					// is paid. The date stays in month 7, with week already reset to 1.
					if(year == Constant.MaxYear && month == Constant.EndMonth) {
						_isTimelineFinish = true;
					}
					else {
						month++;
						Data.CurrentSaveGameData.money += Constant.moneyPerMonth;
					}
				}
				else { // desember
					month = Constant.MinMonth;
					Data.CurrentSaveGameData.money += Constant.moneyPerMonth;

					// The year never passes MaxYear here.
					if(year < Constant.MaxYear) {
						year++;
					}
				}
			}
		}

		
	}

    /// <summary>
    /// Returns a new date one week ahead, in the given period, without changing this one or
    /// touching money. Week 4 of month 12 of 2016 becomes week 1 of month 1 of 2017. The method
    /// returns null when the result would fall in a year after 2017.
    /// </summary>
    public InGameDate GetNextWeekDate(int period) {
        int _year = year;
        int _month = month;
        int _week = week + 1;
        
        if (_week > Constant.MaxWeek) {
            _week = Constant.MinWeek;
            _month = month + 1;
            if (_month > Constant.MaxMonth) {
                _month = Constant.MinMonth;
                _year = year + 1;
                if (_year > Constant.MaxYear)
                    return null;
            }
        }

        return new InGameDate(_year, _month, _week, period);
    }

    public bool Equal(InGameDate igd) {
		// Compares field by field. It is a separate method from object.Equals, which stays
		// reference equality.
		return (year == igd.year && month == igd.month && week == igd.week && period == igd.period);
	}

	public string GetStringVersion () {
		// Month 8, for example, prints as "2015, Aug, Week:1, Weekday". NotSet takes enum value 0,
		// so month numbers 1 to 12 cast straight to their names.
		string _period = (period == Constant.MinPeriod) ? "Weekday" : "Weekend";
		return year + ", " + ((Month)month).ToString().Substring(0, 3) + ", Week:" + week + ", " + _period;
	}

	private enum Month { NotSet, January, February, March, April, May, June, July, August, September, October, November, December }
}

[System.Serializable]
public class DatingAppointmentData {
	public int heroineIndex;
	public InGameDate inGameDate;

    public DatingAppointmentData(int heroineIndex, InGameDate inGameDate) {
        this.heroineIndex = heroineIndex;
        this.inGameDate = inGameDate;
    }

	public void Postpone() { // one week later
		// Always moves the appointment to the weekend of the following week, whatever period it
		// had. When GetNextWeekDate returns null, that null is stored as the appointment date.
		inGameDate = inGameDate.GetNextWeekDate(Constant.MaxPeriod);
	}
}
