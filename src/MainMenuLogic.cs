/*
 * Runs the bottle selection menu: it loads level and progress data once and dims the buttons of
 * bottles not owned. On a button press it records the chosen player in StaticVariables, loads a
 * random level scene through Click, and logs an analytics event when a tracker is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuLogic : MonoBehaviour {

	public Image standartB,longB,bigB;
	public Color hide;


	private void Awake()
	{
		if(!LevelLoader.download)
		{
			LevelLoader.Download();
		}

		if(!ProgressLoader.download)
		{
			ProgressLoader.Download();
		}

	}

	// Use this for initialization
	void Start () 
	{
		if(StaticVariables.gaV3 != null)
			StaticVariables.gaV3.LogScreen ("Main Menu");
		// A bottle that is not owned keeps its button, but the button takes the hide color.
		if(!ProgressLoader.GetBottle(Player.Standart))
		{
			standartB.color = hide;
		}
		if(!ProgressLoader.GetBottle(Player.Long))
		{
			longB.color = hide;
		}
		if(!ProgressLoader.GetBottle(Player.Big))
		{
			bigB.color = hide;
		}
	}

	internal static void Click()
	{
		// Random.Range with ints excludes max, so the easy pool runs from NoLevelScene through
		// NoLevelScene + EasyLevels - 1. For example, with NoLevelScene 3 and EasyLevels 3, the
		// picks are scenes 3 to 5.
		int min = LevelLoader.NoLevelScene;
		int max = LevelLoader.NoLevelScene + LevelLoader.EasyLevels;
		// Once the easy levels are passed, the range starts at the last easy level and runs to the
		// final scene; with NoLevelScene 3, EasyLevels 3 and 10 scenes, the picks are 5 to 9.
		if(ProgressLoader.GetEasyPassed())
		{
			min = LevelLoader.NoLevelScene + LevelLoader.EasyLevels - 1 ;
			max = Application.levelCount;
		}

		Application.LoadLevel(Random.Range(min,max));
	}


	public void ClickOnStandart()
	{
		// Does nothing unless the bottle is owned, so a dimmed button has no effect.
		if(ProgressLoader.GetBottle(Player.Standart))
		{
			StaticVariables.player = Player.Standart;
			Click();
			if(StaticVariables.gaV3 != null)
				StaticVariables.gaV3.LogEvent ("Choose one", "Standart", string.Empty, 1);
		}
	}

	public void ClickOnLong()
	{
		if(ProgressLoader.GetBottle(Player.Long))
		{
			StaticVariables.player = Player.Long;
			Click();
			if(StaticVariables.gaV3 != null)
				StaticVariables.gaV3.LogEvent ("Choose one", "Long", string.Empty, 1);
		}
	}

	public void ClickOnBig()
	{
		if(ProgressLoader.GetBottle(Player.Big))
		{
			StaticVariables.player = Player.Big;
			Click();
			if(StaticVariables.gaV3 != null)
				StaticVariables.gaV3.LogEvent ("Choose one", "Big", string.Empty, 1);
		}
	}

	/// <summary>
	/// Works like the other handlers, but the ownership check looks at the Big bottle.
	/// </summary>
	public void ClickOnOldOldWine()
	{
		if(ProgressLoader.GetBottle(Player.Big))
		{
			StaticVariables.player = Player.OldOldWine;
			Click();
			if(StaticVariables.gaV3 != null)
				StaticVariables.gaV3.LogEvent ("Choose one", "OldOldWine", string.Empty, 1);
		}
	}

	public void ClickOnFridge()
	{
		if(ProgressLoader.GetBottle(Player.Big))
		{
			StaticVariables.player = Player.Fridge;
			Click();
			if(StaticVariables.gaV3 != null)
				StaticVariables.gaV3.LogEvent ("Choose one", "Fridge", string.Empty, 1);
		}
	}

	public void ClickOnRadio()
	{
		if(ProgressLoader.GetBottle(Player.Big))
		{
			StaticVariables.player = Player.Radio;
			Click();
			if(StaticVariables.gaV3 != null)
				StaticVariables.gaV3.LogEvent ("Choose one", "Radio", string.Empty, 1);
		}
	}
}
