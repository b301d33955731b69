/*
 * Animates one icon in the case carousel and colours it by whether its bottle is unlocked.
 * CaseManager reads the cached _tr and _go, sets xSpeed and the wrap bounds, and starts or stops
 * the motion through Play/Stop.
 */
using UnityEngine;

public class CaseIcon : MonoBehaviour {

    [HideInInspector]
    public Transform _tr;

    [HideInInspector]
    public GameObject _go;

    [HideInInspector]
    public float xSpeed;

    [HideInInspector]
    public Vector3 left, right;

    bool play;

    [SerializeField]
    Color open,close;

    [SerializeField]
    Player myType;

	/// <summary>
	/// Cached here so CaseManager.Start, which runs after all Awake calls, can deactivate the icon
	/// through _go.
	/// </summary>
	void Awake () {
        _tr = GetComponent<Transform>();
        _go = gameObject;

	}
	
    void Start()
    {
        if (ProgressLoader.GetBottle(myType))
        {
            GetComponent<SpriteRenderer>().color = open;

        }
        else
        {
            GetComponent<SpriteRenderer>().color = close;
        }
    }

	void Update () {

        if (play)
        {
            _tr.position += Vector3.right * xSpeed * Time.deltaTime;
            // Once the icon passes the left bound it jumps back to the right bound, so the strip
            // loops.
            if (_tr.localPosition.x < left.x)
            {
                _tr.localPosition = right;
            }
        }
	
	}

    public void Play()
    {
        play = true;
    }

    public void Stop()
    {
        play = false;
    }
}
