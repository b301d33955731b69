/*
 * Base bottle controller shared by all bottle types. Update reads input and the bottle's height
 * against StaticVariables lines to compute a vertical force, sumF. FixedUpdate applies that force
 * and cancels horizontal velocity. Awake publishes the bottle transform and play screen state to
 * StaticVariables, and GameOver records distance and a possible new record. Subclasses change
 * behaviour by overriding Update, Start or GameOver and then calling the base.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    protected float F, V, bottleVolume, fillingRate, devastationRate, speedX, startBottleVolume;
    [SerializeField]
    protected float koffScore = 1f;

    protected float nowBottleVolume;

    protected float normalPosX;

    protected Rigidbody2D _rigid;
    protected Transform _tr;
    protected ParticleSystem _ps;

    protected float distance, score, sumF;

    public bool alive = true;

    protected virtual void Awake()
    {
        nowBottleVolume = startBottleVolume;

        _rigid = gameObject.GetComponent<Rigidbody2D>();
        _tr = GetComponent<Transform>();
        _ps = GetComponentInChildren<ParticleSystem>();

        // Stored but not read by the code shown.
        normalPosX = _tr.localPosition.x;

        StaticVariables.distance = 0;
        StaticVariables.screen = Screen.Play;
        StaticVariables.bottle = _tr;
    }

    protected virtual void Start()
    {
        _ps.Play();
    }

    protected virtual void Update()
    {
        if (alive)
        {
            // Falling behind local x -4.8 kills the bottle.
            if (_tr.localPosition.x < -4.8f)
                alive = false;

            // Distance is the world x position, clamped at zero and published rounded.
            distance = _rigid.position.x;
            if (distance < 0)
                distance = 0;

            StaticVariables.distance = Mathf.RoundToInt(distance);

            // sumF is rebuilt every frame from the current height and input, and FixedUpdate
            // applies the latest value.
            sumF = 0;

            if (_rigid.position.y > StaticVariables.upLine)
            {
                // Above the upper line the volume refills at fillingRate per second, capped at
                // bottleVolume.
                if (nowBottleVolume < bottleVolume)
                {
                    nowBottleVolume += Time.deltaTime * fillingRate;
                }
                else
                {
                    nowBottleVolume = bottleVolume;
                }
            }
            else if (_rigid.position.y < StaticVariables.downLine)
            {
                // Below the lower line the code adds ro times V times gravity; gravity's y is
                // negative, so the term is positive.
                sumF -= StaticVariables.ro * V * Physics2D.gravity.y;
            }

            // Holding the button uses up volume at devastationRate and subtracts F, but only while
            // some volume remains.
            if (Input.GetMouseButton(0) && nowBottleVolume > 0)
            {
                nowBottleVolume -= Time.deltaTime * devastationRate;

                sumF -= F;
                _ps.emissionRate = 40;
            }
            else
            {
                _ps.emissionRate = 0;

            }

            // Fraction of a full bottle, from 0 when empty to 1 when full.
            StaticVariables.positionPB = nowBottleVolume / bottleVolume;
        }
        else
        {
            if (StaticVariables.screen == Screen.Play)
            {
                // GameOver switches the screen away from Play, so it runs only once per death.
                GameOver();
            }
        }
    }

    protected virtual void GameOver()
    {
        StaticVariables.distance = Mathf.RoundToInt(distance);
        StaticVariables.screen = Screen.GameOver;
        // Compares the raw x position with the stored record but saves the rounded clamped
        // distance.
        if (_rigid.position.x >= LevelLoader.RecordDistance())
        {
            LevelLoader.NewRecord(Mathf.RoundToInt(distance), StaticVariables.player);
        }
        if (StaticVariables.gaV3 != null)
        {
            StaticVariables.gaV3.LogScreen("Game Over");
            StaticVariables.gaV3.LogEvent("Game Over: " + Application.loadedLevel, "Distance: " + Mathf.RoundToInt(distance), "Bottle: " + StaticVariables.player.ToString(), 1);
        }
    }

    void OnCollisionEnter2D()
    {
    }

    void FixedUpdate()
    {
        if (alive)
        {
            // Horizontal velocity is zeroed every physics step, so only vertical motion comes from
            // forces.
            _rigid.velocity = new Vector2(0, _rigid.velocity.y);
            _rigid.AddForce(new Vector2(0, sumF));
        }
        else
        {

        }
    }
}
