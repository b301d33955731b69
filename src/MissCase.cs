/*
 * Counts level runs where the bottle passes more than one unit beyond StaticVariables.myCase while
 * no new object is being opened.
 */
using UnityEngine;

public class MissCase : DailyQuestPattern {

	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.Level && Application.loadedLevel >= LevelLoader.NoLevelScene && !passed)
		{
			// Needs myCase to be non-null; set limits counting to one per Level screen visit.
			if (StaticVariables.myCase != null)
			{
				if (StaticVariables.bottle.position.x > StaticVariables.myCase.position.x + 1 && 
				    ! StaticVariables.openNewObject && !set)
				{
					set = true;
					current++;
					if (current >= need)
						passed = true;
					
					DQLoader.Save(true);
				}
			}
		}
		else 
			set = false;
		
		base.Update ();
	}
}
