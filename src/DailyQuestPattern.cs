/*
 * Base for daily quest components. Subclasses raise current in their Update and set passed once it
 * reaches need. The base Update then pays reward once through DQLoader, marks giveReward, raises
 * the shared imPassed flag, logs the event, saves and destroys the quest object.
 */
using UnityEngine;
using System.Xml.Serialization;

public enum TypeDQ { Empty, MissCase, CrossNmetersTV, CrossNmetersRadio, CrossNmetersDuck, CrossNmetersMine, SeeUFO }


[System.Serializable]
public class DailyQuestPattern : MonoBehaviour {

	[XmlIgnore]
	protected bool set;

	[XmlIgnore]
	public bool ignorWithoutMap = false;
	
	public string dqName = "test";

	public bool giveReward = false;
	
	public int reward = 5;
	
	[XmlIgnore]
	public TypeDQ type = TypeDQ.Empty;

	public int current = 0;

	public int need = 3;

	public string text = "Задание выполнено";

	public bool passed = false;

	public Sprite icon;

	/// <summary>
	/// Distance thresholds read by subclasses; DieBetween uses M as the lower bound and N as the
	/// upper.
	/// </summary>
	public int N;

	public int M;


	/// <summary>
	/// Shared by all quests and set here; IconDQ clears it when it plays its animation.
	/// </summary>
	[XmlIgnore]
	public static bool imPassed = false;


	protected virtual void Awake()
	{

	}
	




	public virtual void Start () 
	{
	
	}
	

	public virtual void Update ()
	{
		// Scene indices at or above LevelLoader.NoLevelScene are the ones subclasses treat as
		// levels.
		if (passed && !giveReward)
		{
			DQLoader.AddMoney(reward);
			giveReward = true;
			set = true;
			imPassed = true;
			if (StaticVariables.gaV3 != null)
				StaticVariables.gaV3.LogEvent("Passed event", dqName, "", 1);
			DQLoader.Save(true);
			Destroy (this.gameObject);
		}

		// A quest that is already rewarded when it loads is destroyed without paying again.
		if (passed && giveReward)
		{
			Destroy (this.gameObject);
		}
	}
	




}
