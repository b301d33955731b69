/*
 * Pans the camera with swipes through a simple force model and turns near-stationary presses into
 * clicks on GUI objects. Each frame the touch and mouse readers set forceFinger from the pointer's
 * offset since the press. CalculationOfMoving then turns that force into acceleration, lets it
 * decay after release and moves the transform within a rectangle. Start may first place the camera
 * at a preset spot for a newly opened object.
 */
using UnityEngine;

public class KinematicCamera : MonoBehaviour
{
    Vector2 forceFinger, forceSum, forceFric, acceleration; //Сила пальца и сопротивления
    public float MuNormal, MuDynamicCoff, mass;
    public Vector2 TopRightCorner;
    private float mu;
    public LayerMask GuiMask;
    Vector2 StartPos;
    Transform _tr;
    public float coff = 3, coff2= 5;
    [SerializeField]
    Vector3 pos1, pos2, pos3,pos4;
    [SerializeField]
    float timeSwipe=0.5f, _timeSwipe;
    bool tapped; // set by Click, cleared by each new press
    public float timeReaction = 0.1f;


    void Awake()
    {
        if (!ProgressLoader.download) ProgressLoader.Download();
        if (!LevelLoader.download) LevelLoader.Download();
    }

    
    void Start()
    {
        _tr = gameObject.GetComponent<Transform>();
        // The flag is cleared so only the first Start after an object is opened moves the camera;
        // types with no case keep their position.
        if (StaticVariables.openNewObject) {
            StaticVariables.openNewObject = false;
            switch (StaticVariables.newObject){
                case Player.Acorn:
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
            }
        }
    }
    void Update()
    {
        GetTouchInput();
        GetMouseInput();
        CalculationOfMoving();
    }

    /// <summary>
    /// Force comes from the whole offset since the press, not from per-frame motion, and points
    /// against the drag: 10 px right with coff 3 gives (-30, 0). Update does not use the return
    /// value.
    /// </summary>
    bool GetMouseInput(){
        bool r = false;
        if (Input.GetMouseButtonDown(0)) {
            StartPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            r = true;
            _timeSwipe = 0; tapped = false;
        }
        if (Input.GetMouseButton(0)) {
            // Only the first timeSwipe seconds of a hold push the camera; after that the force is
            // zero and the camera glides out.
            if (_timeSwipe < timeSwipe) {
                _timeSwipe += Time.deltaTime;
                // Offsets under 0.3 squared pixels count as no drag and also zero the
                // acceleration, so pressing and holding still stops a glide.
                if ((StartPos - new Vector2(Input.mousePosition.x, Input.mousePosition.y)).sqrMagnitude >= 0.3f) {
                    forceFinger = (-(new Vector2(Input.mousePosition.x, Input.mousePosition.y) - StartPos)) * coff;
                }
                else { forceFinger = Vector3.zero;         acceleration = forceFinger;}
                r = true;
            } else { 
                forceFinger = Vector3.zero;
                // A press held past timeSwipe without moving calls Click once; its release then
                // calls nothing more.
                if (!tapped && (StartPos - new Vector2(Input.mousePosition.x, Input.mousePosition.y)).sqrMagnitude <= 0.1f) {
                    acceleration = forceFinger;
                    Click(false);
                }
                r = true;
            }
        }
        if (Input.GetMouseButtonUp(0)) {
            forceFinger = Vector3.zero;
            // Release within 0.1 squared pixels of the start counts as a tap and stops the glide
            // first, unless the held press has already tapped.
            if (!tapped && (StartPos - new Vector2(Input.mousePosition.x, Input.mousePosition.y)).sqrMagnitude <= 0.1f) {
                acceleration = forceFinger;
                Click(false);
            }
            r = true;
        }
        return r;
    }
    /// <summary>
    /// tapped is set before the cast, so a press clicks at most once even when the ray finds no
    /// GuiMask object within 500 units.
    /// </summary>
    void Click(bool touch)
    {
        Ray ray;
        if (!touch)
            ray = gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        else
            ray = gameObject.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
        tapped = true;
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 500, GuiMask);
        if (hit.collider != null)
        {
            hit.transform.GetComponent<ActiveElement>().Action();
            Debug.Log("Click on GUI: " + hit.transform.name);
        }
    }
    /// <summary>
    /// Acts only when exactly one touch is present and mirrors the mouse path, using coff2. A
    /// finger held still reports Stationary rather than Moved, so the hold-to-click branch runs
    /// only on frames where the touch reports movement.
    /// </summary>
    void GetTouchInput()
    {
        if (Input.touches.Length == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began) { _timeSwipe = 0; tapped = false;
                StartPos = Input.touches[0].position;
            }
            else if (Input.touches[0].phase == TouchPhase.Moved)
            {
                if (_timeSwipe < timeSwipe)
                {
                    _timeSwipe += Time.deltaTime;
                    if ((StartPos - Input.touches[0].position).sqrMagnitude >= 0.3f)
                    {
                        forceFinger = (-(new Vector2(Input.touches[0].position.x, Input.touches[0].position.y) - StartPos)) * coff2;
                    }
                    else { forceFinger = Vector3.zero; acceleration = forceFinger; }
                }
                else { forceFinger = Vector3.zero;
                    if (!tapped && (StartPos - Input.touches[0].position).sqrMagnitude <= 0.1f)
                    {
                        acceleration = forceFinger;
                        Click(true);
                    }
                }
            }
            else if (Input.touches[0].phase == TouchPhase.Ended)
            {
                forceFinger = Vector3.zero;
                if (!tapped && (StartPos - Input.touches[0].position).sqrMagnitude <= 0.1f)
                {
                    acceleration = forceFinger;
                    Click(true);
                }
            }
        }
    }
    /// <summary>
    /// Friction is mu times the finger force, so acceleration is forceFinger × (1 - mu) / mass:
    /// (100, 0) with mu 0.2 and mass 2 gives (40, 0). Without finger force, acceleration shrinks by
    /// the factor (1 - mu) each frame until its length is under 1, and then it is zeroed.
    /// </summary>
    void CalculationOfMoving()
    {
        mu = MuNormal;
        if (forceFinger.magnitude >= 1f)
        {
            forceFric = -forceFinger * mu;
            forceSum = forceFinger + forceFric;
            acceleration = forceSum / mass;
        }
        else if (acceleration.magnitude >= 1f)
            acceleration -= acceleration * mu;
        else
        {
            forceFric = Vector2.zero;
            acceleration = Vector2.zero;
        }

        // The step scales with deltaTime squared: an acceleration of 40 at 0.02 s per frame moves
        // 0.016 units.
        Vector2 velocity = acceleration * Time.deltaTime * Time.deltaTime;

        Vector3 targetPostition = _tr.position + new Vector3(velocity.x, velocity.y, 0);
        // Each axis is checked on its own: a step past ±TopRightCorner on that axis is dropped, so
        // the camera can still slide along the other axis. Acceleration is not cleared.
        if (Mathf.Abs(targetPostition.x) > TopRightCorner.x)
            velocity.x = 0;
        if (Mathf.Abs(targetPostition.y) > TopRightCorner.y)
            velocity.y = 0;
        _tr.position += new Vector3(velocity.x, velocity.y, 0);
    }
}
