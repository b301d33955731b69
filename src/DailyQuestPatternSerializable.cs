/*
 * Holds the saved state of a DailyQuestPattern: SetInDQP copies its name, progress, passed and
 * giveReward from a quest, and GetInDQP writes them back.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class DailyQuestPatternSerializable 
{
	public string dqName = "test";
		
	public bool giveReward;

	public int current;

	public bool	passed;

	public void GetInDQP(DailyQuestPattern p)
	{
	
		p.giveReward = giveReward;
		p.	dqName = dqName;
		p.	current = current;
		p.	passed = passed;

		
	}

	public void SetInDQP(DailyQuestPattern p)
	{
		giveReward = p.giveReward ;
		dqName = p.dqName ;
		current = p.current;
		passed = p.passed;

	}
}
