using UnityEngine;

public class IconDQ : MonoBehaviour {


	private Animator _anim;

	private bool checkedPassed;

	// Use this for initialization
	void Start () 
	{
		_anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		// checkedPassed makes the check run once per instance; the animation plays only if the flag
		// is seen on the Level screen.
		if (DailyQuestPattern.imPassed && !checkedPassed)
		{
			checkedPassed = true;
			if (StaticVariables.screen == Screen.Level)
			{
				_anim.SetBool("play", true);	
				DailyQuestPattern.imPassed = false;
			}
		}
	}

	public void DisablePlay()
	{
		_anim.SetBool("play", false);
	}
}
