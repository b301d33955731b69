/*
 * Cycles the sprite colour between a and b along the blackShadow curve, with elapsed time divided
 * by devider.
 */
using UnityEngine;

public class BlackList : MonoBehaviour 
{
	[SerializeField]
	private AnimationCurve blackShadow;

	[SerializeField]
	private Color a, b;

	[SerializeField]
	private float devider = 1;

	private SpriteRenderer _sr;

	private float _timer = 0;



	// Use this for initialization
	void Start () 
	{
		_sr = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		_timer += Time.deltaTime;

		float t = _timer / devider;
		// The frame that resets the timer still evaluates the curve at a t above 1.
		if (t > 1)
			_timer = 0;

		_sr.color = Color.Lerp(a,b,blackShadow.Evaluate (t));
	}
}
