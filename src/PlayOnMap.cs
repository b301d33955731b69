/*
 * Counts level visits where the loaded scene index equals map, once per Level screen visit.
 */
using UnityEngine;

public class PlayOnMap : DailyQuestPattern {

	public int map;

	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.Level && Application.loadedLevel >= LevelLoader.NoLevelScene && !passed)
		{
			if (Application.loadedLevel == map && ! set)
			{
				set = true;
				current++;
				if (current >= need)
					passed = true;
				
				DQLoader.Save(true);
			}
		}
		
		else 
			set = false;
		
		base.Update ();
	}
}
