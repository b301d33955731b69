/*
 * XML save record that DQLoader writes to and reads from DQ.dat; field initializers fill in values
 * for elements missing from the file.
 */
using UnityEngine;
using System;

public class DQSerializable{

	public DailyQuestPatternSerializable quest1;
	public DailyQuestPatternSerializable quest2;
	public DailyQuestPatternSerializable quest3;

	public bool adsDaily;

	public DateTime date;

	public int myMoney = 500;

	public string hat = "Default";
	public string suit = "Suit";
	public string penguin = "DefaultP";
}
