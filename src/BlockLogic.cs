/*
 * Keeps a dynamic body on its starting x and pushes it up while it is below a shared line. Physics
 * is switched off whenever the renderer is off screen.
 */
using UnityEngine;

public class BlockLogic : MonoBehaviour {

	private Rigidbody2D _rigid;
	[SerializeField]
	private float V;
	private Vector2 pos;

	private void Awake()
	{
		_rigid = gameObject.GetComponent<Rigidbody2D>();
		pos = _rigid.position;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!_rigid.isKinematic)
		{
		_rigid.position = new Vector2(pos.x,_rigid.position.y);
		float force = 0;
		if(_rigid.position.y < StaticVariables.downLine)
		{
			// gravity.y is negative, so this force points up; with ro 1, V 2 and gravity -9.81 it
			// is 19.62.
			force -= StaticVariables.ro * V * Physics2D.gravity.y ;
		}
		_rigid.AddForce(new Vector2(0, force));
		}
	}

	private void OnBecameVisible() {
		_rigid.isKinematic = false;
	}

	private void OnBecameInvisible() {
		_rigid.isKinematic = true;
	}

	public void setFreezeX(bool constraint)
	{
		if(constraint)
		{
			Debug.Log("FreezeX");
			_rigid.constraints = RigidbodyConstraints2D.FreezePositionX;
		}
	}
}
