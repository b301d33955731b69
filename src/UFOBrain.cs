using UnityEngine;

/// <summary>
/// The UFO that rescues the disco ball bottle.
/// </summary>
public class UFOBrain : MonoBehaviour {

	private Animator _anim;

	void Awake () 
	{
		_anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Starts the rescue animation.
	/// </summary>
	public void Save()
	{
		_anim.SetBool("save", true);
	}
}
