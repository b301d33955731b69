/*
 * Scrolls the main-menu camera along x from mouse drags and from Left and Right button glides, and
 * passes taps on GuiMask colliders to their TappedElement. Drag samples set a velocity that decays
 * each frame, with position clamped to ±edge. Button moves glide toward nextPos and are cancelled
 * once drag speed reaches 0.1. All movement stops while the screen is not MainMenu or while the
 * boat animation started by NewPosition runs.
 */
using UnityEngine;

public class SwipeCamera : MonoBehaviour {

    private Transform _tr;

    [SerializeField]
    private float reaction = 0.05f;
    private float _timerReaction = 0;

    [SerializeField]
    private float resist = 0.3f;

    [SerializeField]
    private float scale = 0.5f;

    private float speedX = 0;

    private float x1,x2;
 
    [SerializeField]
    private float edge = 10f;

    public LayerMask GuiMask;
    private bool tap = false;

    

    [SerializeField]
    private float delay = 0.1f;

    [SerializeField]
    private float btnSpeed = 4f;

    private bool noMove = false;

    [SerializeField]
    private Vector3
         pos1,
        pos2,
       pos3,
       pos4,
        pos5,
        pos6,
        pos7,
        pos8,
        pos9,
        pos10;

    private float _delay = 0f;
    private bool click = false;

   


    public static Camera _cam;

	private bool animatedBoat = false;
	private Vector3 nextPos;
	private bool moved = false;
	private float timeBtn = 0;


	private void Awake()
	{
		_tr = GetComponent<Transform>();
		nextPos = _tr.position;
		if(!ProgressLoader.download)
		{
			ProgressLoader.Download();
		}
		if(!LevelLoader.download)
		{
			LevelLoader.Download();
		}
		StaticVariables.screen = Screen.MainMenu;
		_cam = GetComponent<Camera>();	
		// When returning with a newly opened object, the camera starts at the preset position for
		// that object's player.
		if(StaticVariables.openNewObject)
		{
			NewPosition(StaticVariables.newObject); 
		}
	}


    // Use this for initialization
    void Start () {
        if(StaticVariables.gaV3 != null)
        StaticVariables.gaV3.LogScreen("Main Menu");
	}

	/// <summary>
	/// Maps a player to one of the preset positions, and unlisted players go to pos4. The empty
	/// player instead plays the Animator's play state and freezes Update until DisableAnimatedBoat
	/// runs.
	/// </summary>
	public  void NewPosition(Player player)
	{
		switch(player)
		{ 
			case Player.Acorn:
			case Player.TV:
				_tr.position = pos1;
			break;
			case Player.Standart:
			case Player.Long:
			case Player.Big:
			case Player.Duck:
			case Player.Volleyball:
				_tr.position = pos2;
			break;
			case Player.Coconut:
			case Player.Mine:
			case Player.DiscoBall:
				_tr.position = pos3;
			break;
			case Player.Radio:
			case Player.OldOldWine:
			case Player.Fridge:
			case Player.BeachBall:
				_tr.position = pos4;
			break;
			case Player.empty:
				animatedBoat = true;
				Animator anim = GetComponent<Animator>();
				anim.enabled = true;
				anim.SetBool("play",true);
			break;
			case Player.iceNote:
			case Player.cola:
			case Player.fire:
				_tr.position = pos5;
			break;
			case Player.battery:
			case Player.barrel:
			case Player.sprite:
			case Player.minecraft:
			case Player.cubelove:
			case Player.cubestandart:
			case Player.cup:
				_tr.position = pos6;
			break;
			default:
				_tr.position = pos4;
			break;
		}
	
	}

    // Update is called once per frame
    void Update () {
		if(!animatedBoat)
		{
        // After a tap, further taps are ignored until more than delay seconds pass.
        if(click)
        {
            _delay += Time.deltaTime;
            if(_delay > delay)
            click = false;
        }
		if(StaticVariables.screen  == Screen.MainMenu)
		{
			
			Mouse();
			// Velocity decays by resist times its own size per second, four times faster while the
			// button is held. With resist 0.3, speedX 10 and a 0.02 s frame, it drops by 0.06, or
			// by 0.24 when held.
			float res = resist * speedX * Time.deltaTime;
			if(tap) res = resist * 4 * speedX * Time.deltaTime;


			speedX-=res;
			if(Mathf.Abs(speedX) >= 0.1f)
			{
				moved = false;
				_tr.position += speedX * Time.deltaTime * Vector3.right;

				// Hitting a limit also resets y to 0 and z to -10.
				if(_tr.position.x > edge)_tr.position = new Vector3(edge,0,-10);
   
				if(_tr.position.x < -edge) _tr.position = new Vector3(-edge,0,-10);
   
			} else speedX = 0;

			// Slerp's t grows with timeBtn, so the glide reaches nextPos within one second. A drag
			// above the speed threshold clears moved and cancels the glide.
			if(moved)
			{
				timeBtn += Time.deltaTime;
				_tr.position = Vector3.Slerp(_tr.position,nextPos,timeBtn);
				if(timeBtn > 1)
				{
					moved = false;
				}
			}
		
		}
		}
	
	}
	private void Mouse()
	{

		if(Input.GetMouseButtonDown(0))
		{
			tap = true;
			x1 = _cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,0,0)).x;
			Click(false);
		}else if(Input.GetMouseButton(0))
		{
			// x1 is only set on press, so each sample gives the full drag since the press. For
			// example, x1 2, x2 1 and scale 0.5 give speedX 0.5, which moves the camera against
			// the drag direction.
			if(_timerReaction >= reaction)
			{
				tap = true;
				x2 = _cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,0,0)).x;
				speedX = x1-x2;
				speedX *= scale;
				_timerReaction = 0;
			}
			else _timerReaction += Time.deltaTime;

		   
		}
		if(Input.GetMouseButtonUp(0))
		{
			tap = false;
		}
	}

	private void Touch()
	{
		tap = false;
        if(Input.touches.Length==1)
        {
   
            if(Input.touches[0].phase == TouchPhase.Began)
            {
				tap = true;
                x1 =  _cam.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,0,0)).x;

            }else if(Input.touches[0].phase == TouchPhase.Moved)
            {
                if(_timerReaction >= reaction)
                {
					tap = true;
					x2 = _cam.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,0,0)).x;
                    speedX = x1-x2;
                    speedX *= scale;
                    _timerReaction = 0;
                }else 
                {
					_timerReaction += Time.deltaTime;
				}
					
				
            }else if(Input.touches[0].phase == TouchPhase.Ended)
            {
                if(Input.touches[0].deltaTime <= 0.1f)
                {
					Click(true);
                }
				tap = false;

            }
        }
	}

    private void Click(bool touch)
    {
        if(!click)
        {
            Ray ray; 

            if(!touch)
            { 
                ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            }
            else
            { ray = GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);}

            
            // Only the first collider on GuiMask within 500 units is checked, and a hit without a
            // TappedElement starts no lockout.
            var hit = Physics2D.Raycast(ray.origin, ray.direction, 500f, GuiMask); 
            if (hit.collider )
            {


                TappedElement element = hit.transform.GetComponent<TappedElement>();

                if (element != null)
                {  
                    element.Action();  
                    click = true; 
                    _delay = 0;
                    Debug.Log("Click on GUI: "+ hit.transform.name); 
                }
           }
        }
    }
	/// <summary>
	/// Gives control back to Update and stops the Animator that NewPosition started.
	/// </summary>
	public void DisableAnimatedBoat()
	{
		animatedBoat = false;
		Animator anim = GetComponent<Animator>();
		anim.enabled = false;
		anim.SetBool("play",false);
	}

	/// <summary>
	/// If nextPos lies behind the camera, it restarts one btnSpeed from the current x, and the
	/// result is clamped to -edge. Setting _timerReaction to -0.1 delays the next drag sample by an
	/// extra 0.1 s.
	/// </summary>
	public void Left()
	{
		nextPos.x -= btnSpeed;
		if(nextPos.x > _tr.position.x)
		{
			nextPos.x = _tr.position.x - btnSpeed;
		}
		if(nextPos.x < -edge)
		{
			nextPos.x = -edge;
		}
		moved = true;
		timeBtn = 0;
		_timerReaction = -0.1f;
		speedX = 0;
	}

	/// <summary>
	/// Mirrors Left, moving toward +edge.
	/// </summary>
	public void Right()
	{
		nextPos.x += btnSpeed;
		if(nextPos.x < _tr.position.x)
		{
			nextPos.x = _tr.position.x + btnSpeed;
		}

		if(nextPos.x > edge)
		{
			nextPos.x = edge;
		}
		moved = true;
		timeBtn = 0;
		_timerReaction = -0.1f;
		speedX = 0;
	}


}
