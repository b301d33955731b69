/*
 * Drifts the object sideways on the main menu at a curve-driven speed and scales a child
 * Animator's playback to match.
 */
using UnityEngine;

public class AnimationCamera : MonoBehaviour {



	private Transform _tr;
	private float time;

	[SerializeField]
	private float startTime;

	public AnimationCurve speedOn3Min;
	private float speed = 0.01f;

	private Animator _anim;
	private void Awake()
	{
		_tr = GetComponent<Transform>();
		_anim = GetComponentInChildren<Animator>();
	}
	// Use this for initialization
	void Start () {
		time = startTime;
	}

	// Update is called once per frame
	void Update () {
		if(StaticVariables.screen == Screen.MainMenu)
		{
			time += Time.deltaTime;
			// The curve's x axis spans 120 seconds, so at time 60 it is sampled at 0.5.
			speed = speedOn3Min.Evaluate(time / (60 * 2));
			_tr.position += new Vector3 (speed* Time.deltaTime * 10,0,0);
			_anim.speed = speed * 5;
		}
	}
}
