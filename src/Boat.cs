/*
 * Shows the boat only when ProgressLoader.OpenBoat is set. If it is also the newly opened object,
 * with newObject equal to Player.empty, Start plays its open animation and the first Update clears
 * the shared new-object flags.
 */
using UnityEngine;

public class Boat : MonoBehaviour 
{
	private bool opened = false;

	void Start () 
	{
		if (ProgressLoader.OpenBoat && StaticVariables.openNewObject && 
		    StaticVariables.newObject == Player.empty)
		{
			Animator _anim = GetComponent<Animator>();
			_anim.SetBool("open", true);
			opened = true;
		}
		if (!ProgressLoader.OpenBoat)
			gameObject.SetActive(false);
	}

	void Update()
	{
		if (opened)
		{
			Debug.Log ("++");
			opened = false;
			StaticVariables.openNewObject = false;
			StaticVariables.newObject = Player.empty;
		}
	}
}
