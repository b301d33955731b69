/*
 * Filters the daily quest patterns by the player's unlocks, then has DQLoader load or draw the
 * day's quests. Update redraws once all three saved quests are passed and DQLoader's time window
 * has run out.
 */
using UnityEngine;
using System.Collections.Generic;

public class DQManager : MonoBehaviour {

	[SerializeField]
	public DailyQuestPattern[] allDQs;


	void Awake () {
		// Collects the quest types to exclude.
		List<TypeDQ> list = new List<TypeDQ>();
		// MissCase is excluded once all three bottles of the top case class are owned.
		if (ProgressLoader.GetBottle (Player.BeachBall) && ProgressLoader.GetBottle (Player.Fridge) && ProgressLoader.GetBottle (Player.OldOldWine))
			list.Add (TypeDQ.MissCase);
		// Bottle-specific quests are excluded until that bottle is unlocked.
		if (!ProgressLoader.GetBottle (Player.TV))
			list.Add (TypeDQ.CrossNmetersTV);
		if (!ProgressLoader.GetBottle (Player.Radio))
			list.Add (TypeDQ.CrossNmetersRadio);
		if (!ProgressLoader.GetBottle (Player.Duck))
			list.Add (TypeDQ.CrossNmetersDuck);
		if (!ProgressLoader.GetBottle (Player.Mine))
			list.Add (TypeDQ.CrossNmetersMine);
		if (!ProgressLoader.GetBottle (Player.DiscoBall))
			list.Add (TypeDQ.SeeUFO);

		allDQs = DeleteSpecDQ (list, allDQs).ToArray ();

		DQLoader.Download (allDQs);
		DQLoader.GiveMeDQ (allDQs);
	}

	void Start () {
	
	}

	List<DailyQuestPattern> DeleteSpecDQ(List<TypeDQ> types, DailyQuestPattern[] dqs){
		List<DailyQuestPattern> newList = new List<DailyQuestPattern> ();

		// Patterns flagged ignorWithoutMap are also dropped while the map is not open.
		bool map = ProgressLoader.OpenMap;

		foreach (DailyQuestPattern item in allDQs) {
			bool add = true;
			foreach (TypeDQ type in types) {
				if (item.type == type) {
					add = false;
					break;
				}
			}
			if (item.ignorWithoutMap){
				if (!map) add = false;
			}
			if (add)
				newList.Add (item);
		}

		return newList;
	}
	
	void Update () {
        // Reads the passed flags from the serialized copies, which Save keeps in step with the
        // live quests.
        if (DQLoader.dqs.quest1.passed
               && DQLoader.dqs.quest2.passed
               && DQLoader.dqs.quest3.passed
               && DQLoader.Lost() <= 0)
        {
            // Clearing the flag is required, since GiveMeDQ does nothing while initialization is
            // true.
            DQLoader.initialization = false;
            DQLoader.GiveMeDQ(allDQs);
        }
    }
}
