/*
 * Loads, holds and saves the daily quest state and player currency as XML in DQ.dat under the
 * persistent data path. Download must run first, because the money, ads, suit and penguin
 * accessors read dqs without a null check. GiveMeDQ then either draws three new quests or rebuilds
 * the saved ones as scene-persistent instances, depending on the time window from Lost. Setters
 * and AddMoney save at once, and Save copies live quest progress into the serializable copies
 * before writing.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System;

public static class DQLoader{

	public static bool download = false;
	public static bool initialization = false;
	public static DQSerializable dqs;

	public static DailyQuestPattern quest1 = null;
	public static DailyQuestPattern quest2 = null;
	public static DailyQuestPattern quest3 = null;

	/// <summary>
	/// Returned by Q1 to Q3 when a quest slot is empty, so callers always get an object; Download
	/// marks it passed.
	/// </summary>
	private static DailyQuestPattern passedQ = new DailyQuestPattern();

	public static DateTime lostTime = new DateTime();

	public static int lost;

	public static void Download(DailyQuestPattern[] allDQs){

		passedQ.passed = true;

		// With no save file, defaults and a fresh quest set are written first, so the read below
		// always finds a file.
		if (!File.Exists(Application.persistentDataPath + "/DQ.dat")) {

			FirstInitial (allDQs);
			Save(true);
		}

		// The file is read back even right after it was just written, so dqs always reflects disk
		// contents.
		XmlSerializer serializer = new XmlSerializer (typeof(DQSerializable));

		using TextReader reader = new StreamReader (Application.persistentDataPath + "/DQ.dat");
		dqs = serializer.Deserialize (reader) as DQSerializable;
		reader.Close ();

		if (dqs != null) {
			download = true;
		} else {
			download = false;
		}
	}

	public static int MyMoney{
		get{
			return dqs.myMoney;
		}
	}

	public static bool Ads{
		get{
			return dqs.adsDaily;
		}
		set{
			dqs.adsDaily = value;
			Save (false);
		}
	}

	/// <summary>
	/// Unlike the other accessors, Hat returns an empty string before any data is loaded.
	/// </summary>
	public static string Hat{
		get{
            if (dqs != null)
            {
                return dqs.hat;
            }
            return string.Empty;
		}
		set{
			dqs.hat = value;
			Save(false);
		}
	}

	public static string Suit{
		get{
			return dqs.suit;
		}
		set{
			dqs.suit = value;
			Save (false);
		}
	}

	public static string Penguin{
		get{
			return dqs.penguin;
		}
		set{
			dqs.penguin = value;
			Save (false);
		}
	}

	public static void AddMoney(int m){
		dqs.myMoney += m;
		if (StaticVariables.gaV3 != null)
			StaticVariables.gaV3.LogEvent ("Money", m.ToString (), string.Empty, 1);
		Save (false);
	}

	/// <summary>
	/// Falls back to the shared passed placeholder when no quest has been instantiated.
	/// </summary>
	public static DailyQuestPattern Q1{
		get{
			if (quest1 != null) {
				return quest1;
			} else {
				return passedQ;
			}
		}
	}

	public static DailyQuestPattern Q2{
		get{
			if (quest2 != null) {
				return quest2;
			} else {
				return passedQ;
			}
		}
	}

	public static DailyQuestPattern Q3{
		get{
			if (quest3 != null) {
				return quest3;
			} else {
				return passedQ;
			}
		}
	}

	private static void FirstInitial(DailyQuestPattern[] allDQs){
		Debug.Log ("FirstInitial");
		dqs = new DQSerializable ();
		dqs.adsDaily = false;
		dqs.date = DateTime.Now;
		// New saves start with 3, replacing the field default of 500 in DQSerializable.
		dqs.myMoney = 3;
		dqs.quest1 = new DailyQuestPatternSerializable ();
		dqs.quest2 = new DailyQuestPatternSerializable ();
		dqs.quest3 = new DailyQuestPatternSerializable ();
		GenerateNew (allDQs);
		initialization = true;

	}


	/// <summary>
	/// Returns false and writes nothing when dqs is null.
	/// </summary>
	public static bool Save(bool saveDate){
		if (dqs != null) {
			// Live quest progress is copied into the serializable copies so the file matches
			// current play.
			if (quest1 != null) dqs.quest1.SetInDQP (quest1);
			if (quest2 != null) dqs.quest2.SetInDQP (quest2);
			if (quest3 != null) dqs.quest3.SetInDQP (quest3);

			// Only a true argument restamps the date, which restarts the window that Lost
			// measures.
			if (saveDate) {
				dqs.date = DateTime.Now;
			}


			XmlSerializer serializer = new XmlSerializer (typeof(DQSerializable));

			// FileMode.Create truncates any existing file before writing.
			Stream stream = new FileStream (Application.persistentDataPath + "/DQ.dat", FileMode.Create);
			serializer.Serialize (stream, dqs);

			stream.Close ();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the seconds left in a 450-second window from the saved time, or 0 when the day or
	/// month differs or the window has passed.
	/// </summary>
	public static int Lost(){
		Debug.Log ("DateNow: " + DateTime.Now.Day);
		Debug.Log ("DateSave: " + dqs.date.Day);
		if (DateTime.Now.Day != dqs.date.Day || DateTime.Now.Month != dqs.date.Month) {
			return 0;
		}

		int hour = DateTime.Now.Hour - dqs.date.Hour;
		int min = DateTime.Now.Minute - dqs.date.Minute;
		int sec = DateTime.Now.Second - dqs.date.Second;

		// Example: saved at 10:00:00, now 10:05:00, elapsed 300 seconds, so 450 - 300 = 150
		// remain.
		lost = (60 * 7 + 30) - (hour * 60 * 60 + min * 60 + sec);
		if (lost <= 0)
			return 0;
		return lost;
	}

	/// <summary>
	/// Runs only once per initialization flag; DQManager clears the flag to allow a new draw.
	/// Returns whether it ran.
	/// </summary>
	public static bool GiveMeDQ(DailyQuestPattern[] allDQs){
		if (download && !initialization) {
			initialization = true;
			// An expired window draws new quests and restamps the date; otherwise the saved quests
			// are rebuilt.
			if (Lost () <= 0) {
				dqs.adsDaily = false;
				GenerateNew (allDQs);
				if (StaticVariables.gaV3 != null)
					StaticVariables.gaV3.LogEvent ("Generate DQ", "nothing", string.Empty, 1);
				Save (true);
			} else {
				
				// Quests are matched to patterns by name; an unmatched name leaves its slot null,
				// so Q1 to Q3 return the passed placeholder.
				string myName1 = dqs.quest1.dqName;
				string myName2 = dqs.quest2.dqName;
				string myName3 = dqs.quest3.dqName;

                foreach (var item in allDQs)
                {
                    if (myName1 == item.dqName)
                    {
                        GameObject go = (GameObject)GameObject.Instantiate(item.gameObject);
                        quest1 = go.GetComponent<DailyQuestPattern>();
                        dqs.quest1.GetInDQP(quest1);
                        // Each rebuilt quest gets its saved progress through GetInDQP and is kept
                        // across scene loads.
                        GameObject.DontDestroyOnLoad(go);
                    }
                    if (myName2 == item.dqName)
                    {
                        GameObject go = (GameObject)GameObject.Instantiate(item.gameObject);
                        quest2 = go.GetComponent<DailyQuestPattern>();
                        dqs.quest2.GetInDQP(quest2);
                        GameObject.DontDestroyOnLoad(go);
                    }
                    if (myName3 == item.dqName)
                    {
                        GameObject go = (GameObject)GameObject.Instantiate(item.gameObject);
                        quest3 = go.GetComponent<DailyQuestPattern>();
                        dqs.quest3.GetInDQP(quest3);
                        GameObject.DontDestroyOnLoad(go);
                    }
                }
				
			}

			return true;
		}
		return false;
	}

	

	/// <summary>
	/// Needs at least three patterns, since the loops repeat until the three indices differ.
	/// </summary>
	private static void GenerateNew(DailyQuestPattern[] allDQs){
		int date = DateTime.Now.Date.Day;
		int min = DateTime.Now.Minute;
		int sec = DateTime.Now.Second;

		// Range(date, date + n) gives date through date + n - 1, and subtracting date leaves 0 to
		// n - 1; with n = 5 and day 12, 12..16 becomes 0..4.
		int numberDQ1 = UnityEngine.Random.Range(date, date + allDQs.Length);
		numberDQ1 -= date;

		int numberDQ2 = 0;
		do{
			// The minute and second offsets cancel the same way, so each pick is uniform over the
			// array.
			numberDQ2 = UnityEngine.Random.Range(min, min + allDQs.Length);
			numberDQ2 -= min;
		} while(numberDQ2 == numberDQ1);

		int numberDQ3 = 0;
		do{
			numberDQ3 = UnityEngine.Random.Range(sec, sec + allDQs.Length);
			numberDQ3 -= sec;
		} while(numberDQ3 == numberDQ2 || numberDQ3 == numberDQ1);
		GameObject go = (GameObject)GameObject.Instantiate (allDQs [numberDQ1].gameObject);
		quest1 = go.GetComponent<DailyQuestPattern>();
		Debug.Log ("DQ: " + go.name);
		GameObject.DontDestroyOnLoad (go);

		go = (GameObject)GameObject.Instantiate (allDQs [numberDQ2].gameObject);
		quest2 = go.GetComponent<DailyQuestPattern>();
		Debug.Log ("DQ: " + go.name);
		GameObject.DontDestroyOnLoad (go);

		go = (GameObject)GameObject.Instantiate (allDQs [numberDQ3].gameObject);
		quest3 = go.GetComponent<DailyQuestPattern>();
		Debug.Log ("DQ: " + go.name);
		GameObject.DontDestroyOnLoad (go);
	}
}
