/*
 * Player progress that ProgressLoader reads and writes as XML. It holds one unlock flag per Player
 * type, tutorial and TV state, the current ClassCases stage, and the boat and map unlocks. A new
 * instance starts with only pumpkin unlocked and the stage set to EasyLevels.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// ProgressLoader.NowClassCase moves through these stages in order as the required groups of
/// bottles are unlocked.
/// </summary>
public enum ClassCases { EasyLevels, d60, d100, d170 }

public class ProgressSeriazible
{
	public bool pumpkin = true;

	public bool passedTutor = false;
	
	public bool Standart = false; 
	
	public bool Long = false; 

	public bool Big = false; 

	public bool Coconut = false; 

	public bool Mine = false; 

	public bool Duck = false; 

	public bool Volleyball = false; 

	public bool DiscoBall = false; 

	public bool Radio = false; 

	public bool Acorn = false; 

	public bool OldOldWine = false; 

	public bool Fridge = false; 

	public bool BeachBall = false; 

	public bool TV = false;

	public bool seeTV = false;//открыт телевизор для просмотра 

	public int clickOnTV = 0;//нажатия на телевизор

	public bool iceNote = false; 
	public bool battery = false; 
	public bool barrel = false; 
	public bool cola = false; 
	public bool sprite = false; 
	public bool minecraft = false; 
	public bool cubelove = false; 
	public bool cubestandart = false; 
	public bool fire = false; 
	public bool cup = false; 


	public ClassCases classCase = ClassCases.EasyLevels;

	public bool openBoat = false;

	public bool openMap = false;
}
