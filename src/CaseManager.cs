/*
 * Rolls whether a collectible case appears this run and spawns it, then plays a reveal carousel at
 * game over. Start chooses a chance from the cooldown timer, picks a random bottle not yet owned
 * in the current case class, and instantiates the case there. CaseLogic sets
 * StaticVariables.openNewObject when the case is reached. Update then steps cState through None,
 * Start, Play, Finish and End. The carousel decelerates, steers the target icon to the center,
 * unlocks the bottle and reloads scene 1 after a delay.
 */
using UnityEngine;
using System.Collections.Generic;

public enum CarouselState { None, Start, Play, Finish, End }

public class CaseManager : MonoBehaviour
{

    public GameObject prefabCase;
    /// <summary>
    /// Spawn points, one per ClassCases value, chosen in GenerateGOCase.
    /// </summary>
    public Transform easy, d60, d100, d170;

    bool haveCase;

    Animator _anim;

    public CaseIcon[] prefabsIconCase;
    private float _speed;

    [SerializeField]
    private float speedX = -1, timeAnimation = 3;
    private float closeDelay = 3;

    [SerializeField]
    Transform left, right;
    [SerializeField]
    Transform center;

    Transform myTargetIcon;

    /// <summary>
    /// Static, so it survives scene loads; Awake resets it so a new run does not begin in End.
    /// </summary>
    public static CarouselState cState = CarouselState.None;

    void Awake()
    {
        cState = CarouselState.None;
        StaticVariables.myCase = null;
    }

    void Start()
    {
        for (int i = 0; i < prefabsIconCase.Length; i++)
        {
            prefabsIconCase[i].left = left.localPosition;
            prefabsIconCase[i].right = right.localPosition;

            prefabsIconCase[i]._go.SetActive(false);
        }

        _anim = GetComponent<Animator>();

        StaticVariables.openNewObject = false;
        StaticVariables.newObject = Player.Standart;

        // The lower bound applies while the cooldown from the last opened case is still running.
        float probability = 0;

        if (StaticVariables.timeRemainingUntilTheNewCase > 0)
            probability = StaticVariables.lowerBoundProbability;
        else
            probability = StaticVariables.upperBoundProbability;

        // Range(0, 100) gives integers 0 to 99 and the test is inclusive, so a bound of 10
        // succeeds on rolls 0 through 10, 11 of 100.
        int roll = Random.Range(0, 100);

        if (roll <= probability)
        {
            StaticVariables.tryWitoutCase = 0;
            Player type = Player.Standart;
            List<Player> myList = new List<Player>();
            // Only bottles not yet unlocked are candidates, and each case class offers its own
            // set.
            switch (ProgressLoader.NowClassCase())
            {
                case ClassCases.EasyLevels:
                    if (!ProgressLoader.GetBottle(Player.Long))
                        myList.Add(Player.Long);
                    if (!ProgressLoader.GetBottle(Player.Big))
                        myList.Add(Player.Big);
                    break;
                case ClassCases.d60:
                    if (!ProgressLoader.GetBottle(Player.Coconut))
                        myList.Add(Player.Coconut);
                    if (!ProgressLoader.GetBottle(Player.Mine))
                        myList.Add(Player.Mine);
                    if (!ProgressLoader.GetBottle(Player.Duck))
                        myList.Add(Player.Duck);
                    if (!ProgressLoader.GetBottle(Player.Volleyball))
                        myList.Add(Player.Volleyball);
                    break;
                case ClassCases.d100:
                    if (!ProgressLoader.GetBottle(Player.DiscoBall))
                        myList.Add(Player.DiscoBall);
                    if (!ProgressLoader.GetBottle(Player.Radio))
                        myList.Add(Player.Radio);
                    if (!ProgressLoader.GetBottle(Player.Acorn))
                        myList.Add(Player.Acorn);
                    break;
                case ClassCases.d170:
                    if (!ProgressLoader.GetBottle(Player.Fridge))
                        myList.Add(Player.Fridge);
                    if (!ProgressLoader.GetBottle(Player.OldOldWine))
                        myList.Add(Player.OldOldWine);
                    if (!ProgressLoader.GetBottle(Player.BeachBall))
                        myList.Add(Player.BeachBall);
                    break;
            }
            // If every bottle of the class is already owned, no case spawns, yet tryWitoutCase is
            // still reset.
            if (myList.Count > 0)
            {
                type = GetRandomPlayerFromList(myList);
                GenerateGOCase(type);
                haveCase = true;
                _anim.SetBool("play", true);
            }

        }
        else
        {
            StaticVariables.tryWitoutCase++;
        }
    }

    /// <summary>
    /// Picks uniformly, since the integer Range excludes list.Count, and logs the choice before
    /// returning it.
    /// </summary>
    Player GetRandomPlayerFromList(List<Player> list)
    {
        int numberCase = Random.Range(0, list.Count);
        if (StaticVariables.gaV3 != null)
            StaticVariables.gaV3.LogEvent("GENERATE CASE", list[numberCase].ToString(), string.Empty, 0);
        return list[numberCase];
    }

    void GenerateGOCase(Player type)
    {

        // The case's CaseLogic receives the bottle type that the carousel later reveals.
        GameObject go = (GameObject)Instantiate(prefabCase);
        go.GetComponent<CaseLogic>().myType = type;

        Vector3 spawnPos = Vector3.zero;

        switch (ProgressLoader.NowClassCase())
        {
            case ClassCases.EasyLevels:
                spawnPos = easy.position;
                break;
            case ClassCases.d60:
                spawnPos = d60.position;
                break;
            case ClassCases.d100:
                spawnPos = d100.position;
                break;
            case ClassCases.d170:
                spawnPos = d170.position;
                break;
        }

        go.transform.position = spawnPos;
    }




    void Update()
    {

        // The countdown stops once it drops below -1.
        if (StaticVariables.timeRemainingUntilTheNewCase >= -1)
        {
            StaticVariables.timeRemainingUntilTheNewCase -= Time.deltaTime;
        }

        if (StaticVariables.screen == Screen.GameOver)
        {
            switch (cState)
            {
                // Each case advances at most one state per frame; Start runs once and then hands
                // over to Play.
                case CarouselState.None:
                    // A case opened during this run is revealed at game over.
                    if (StaticVariables.openNewObject)
                        cState = CarouselState.Start;
                    break;
                case CarouselState.Start:
                    if (StaticVariables.gaV3 != null)
                        StaticVariables.gaV3.LogScreen("Open carousel");
                    OpenCarousel();
                    cState = CarouselState.Play;
                    break;
                // _speed falls with timeAnimation; when it runs out, the last _speed is kept for
                // Finish.
                case CarouselState.Play:
                    MoveCarousel();
                    if (timeAnimation > 0)
                    {
                        PlayCarousel();
                    }
                    else
                    {
                        cState = CarouselState.Finish;
                    }

                    break;
                // SetOpenBottle is called on every Finish frame until FinishCarousel switches to
                // End.
                case CarouselState.Finish:
                    MoveCarousel();
                    FinishCarousel();
                    ProgressLoader.SetOpenBottle(StaticVariables.newObject);
                    break;
                case CarouselState.End:
                    // With the default delay, scene 1 loads about three seconds after the carousel
                    // stops.
                    closeDelay -= Time.deltaTime;
                    if (closeDelay < 0)
                    {
                        Application.LoadLevel(1);
                    }
                    break;
            }
        }
    }

    void OpenCarousel()
    {
        // Icons move both through their own Update at xSpeed and through MoveCarousel at _speed.
        for (int i = 0; i < prefabsIconCase.Length; i++)
        {
            prefabsIconCase[i]._go.SetActive(true);
            prefabsIconCase[i].xSpeed = speedX;
            prefabsIconCase[i].Play();
        }
        // The prefabsIconCase array must follow this order, index 0 for Standart through index 12
        // for BeachBall.
        switch (StaticVariables.newObject)
        {
            case Player.Standart:
                myTargetIcon = prefabsIconCase[0]._tr;
                break;
            case Player.Long:
                myTargetIcon = prefabsIconCase[1]._tr;
                break;
            case Player.Big:
                myTargetIcon = prefabsIconCase[2]._tr;
                break;
            case Player.Coconut:
                myTargetIcon = prefabsIconCase[3]._tr;
                break;
            case Player.Mine:
                myTargetIcon = prefabsIconCase[4]._tr;
                break;
            case Player.Duck:
                myTargetIcon = prefabsIconCase[5]._tr;
                break;
            case Player.Volleyball:
                myTargetIcon = prefabsIconCase[6]._tr;
                break;
            case Player.DiscoBall:
                myTargetIcon = prefabsIconCase[7]._tr;
                break;
            case Player.Radio:
                myTargetIcon = prefabsIconCase[8]._tr;
                break;
            case Player.Acorn:
                myTargetIcon = prefabsIconCase[9]._tr;
                break;
            case Player.Fridge:
                myTargetIcon = prefabsIconCase[10]._tr;
                break;
            case Player.OldOldWine:
                myTargetIcon = prefabsIconCase[11]._tr;
                break;
            case Player.BeachBall:
                myTargetIcon = prefabsIconCase[12]._tr;
                break;
        }
    }

    void MoveCarousel()
    {
        for (int i = 0; i < prefabsIconCase.Length; i++)
        {
            prefabsIconCase[i]._tr.position += Vector3.right * _speed * Time.deltaTime;
            // Same wrap rule as CaseIcon.Update, using the bounds' current local positions.
            if (prefabsIconCase[i]._tr.localPosition.x < left.localPosition.x)
            {
                prefabsIconCase[i]._tr.localPosition = right.localPosition;
            }
        }
    }

    void PlayCarousel()
    {
        timeAnimation -= Time.deltaTime;
        // With speedX -1 and timeAnimation 3, the first frame gives about -3.5, and the speed
        // eases toward -0.5 as the timer reaches 0.
        _speed = speedX * (timeAnimation + 0.5f);
    }

    void SetSpeed(float speed){
        for(int i = 0; i < prefabsIconCase.Length; i++){
            prefabsIconCase[i].xSpeed = speed;
        }
    }

    void FinishCarousel()
    {
        // The speed is replaced by the distance only when the target is right of center and the
        // speed is larger than that distance.
        float koffSpeed = _speed;
        float dist = (myTargetIcon.position - center.position).magnitude;
        if(myTargetIcon.position.x>center.position.x && koffSpeed > dist){
            koffSpeed = dist;
        }
        SetSpeed(koffSpeed);
        // When the target is within 0.04 units of center the carousel ends; all icons stop, and
        // MoveCarousel is no longer called in End.
        if (dist <= 0.04f)
        {
            cState = CarouselState.End;
            for (int i = 0; i < prefabsIconCase.Length; i++)
            {
                prefabsIconCase[i].Stop();
            }

        }
    }

    /// <summary>
    /// Clears the play flag that Start set when a case spawned.
    /// </summary>
    public void EnabledPlayAnimator()
    {
        _anim.SetBool("play", false);
    }


}
