/*
 * Daily quest counting game overs in a row past x = N. A game over at or beyond N adds one, and
 * any other game over resets current to 0; both outcomes are saved.
 */
using UnityEngine;

public class CrossNmetersRow : DailyQuestPattern {



	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.GameOver && Application.loadedLevel >= LevelLoader.NoLevelScene && !passed)
		{
			// set makes each visit to the game-over screen count once, and it is cleared when the
			// screen changes.
			if (!set)
			{
				if (StaticVariables.bottle.position.x >= N )
				{
					set = true;
					current++;
					if (current >= need)
						passed = true;
					
					DQLoader.Save(true);
				}

				else 
				{
					set = true;
					current = 0;
					DQLoader.Save(true);
				}
			}
		}
		
		else 
			set = false;
		
		base.Update ();
	}

	void OnGUI()
	{


		if (StaticVariables.screen == Screen.Level && Application.loadedLevel >= LevelLoader.NoLevelScene)
		{
			GUI.Label(new Rect(10,50,100,100),"progress: " + current.ToString()+ " / " + need.ToString());
		}

	}}
