/*
 * Drives a TV that unlocks a player type after seven rewarded ads. Awake uses saved progress to
 * hide the TV, lock it with a countdown (visisble) or unlock it (open). Start and Update display
 * the countdown and ad count. Action either loads a level as this type or shows an ad. The
 * countdown is static, so every instance shares it and it keeps its value across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public enum StatusTV { visisble, open }

public class LogicTV : TappedElement {

    Animator _anim;
    Text _text;
    StatusTV stat;
    public static float time = 65f;
    public SpriteRenderer _sr1, _sr2;
    public Canvas _canvas;
    [SerializeField]
    Player myType = Player.TV;
    string nums = "4815"+ "\r\n" + "162342";


    protected override void Awake(){
        // Takes the first Animator found on this object, then in its parents, then in its
        // children.
        _anim = GetComponent<Animator>();
        if (_anim == null)
            _anim = GetComponentInParent<Animator>();
        if (_anim == null)
            _anim = GetComponentInChildren<Animator>();
        _text = GetComponentInChildren<Text>();
        // A TV whose type is not owned stays active only if SeeTV returns true. Its sprites start
        // behind at -12 and -10 and are raised around canvas order 1, with the open animation,
        // only when this type was just opened.
        if (!ProgressLoader.GetBottle(myType))
        {
            if (!ProgressLoader.SeeTV())
            {
                gameObject.SetActive(false);
            }
            else
            {
                _sr1.sortingOrder = -12;
                _sr2.sortingOrder = -10;
                stat = StatusTV.visisble;
                if (StaticVariables.openNewObject)
                    if (StaticVariables.newObject == myType)
                    {
                        _anim.SetBool("open", true);
                        _sr1.sortingOrder = 0;
                        _sr2.sortingOrder = 2;
                        _canvas.sortingOrder = 1;
                    }
            }
        }
        else
        {
            _sr1.sortingOrder = -12;
            _sr2.sortingOrder = -10;
            stat = StatusTV.visisble;
            stat = StatusTV.open;
            if (StaticVariables.openNewObject)
                if (StaticVariables.newObject == myType)
                {
                    _anim.SetBool("open", true);
                    _sr1.sortingOrder = 0;
                    _sr2.sortingOrder = 2;
                    _canvas.sortingOrder = 1;
                }
        }
        base.Awake();
    }
    protected override void Start()
    {
        switch (stat)
        {
            case StatusTV.open:
                _text.text = nums;
                break;
            case StatusTV.visisble:
                if (time >= 0)
                {
                    // Splits seconds into minutes and whole seconds, e.g. 65 gives 1:5. Seconds
                    // are not zero-padded, and 59.6 shows as 0:59.
                    int minute = (int)(time / 60);
                    int sec = (int)(time - minute * 60);
                    _text.text = minute + ":" + sec + "\r\n" + ProgressLoader.ClickOnTV()+"/7";
                }
                else
                {
                    _text.text = "0:0" + "\r\n" + ProgressLoader.ClickOnTV() + "/7";
                }
                break;
        }
        base.Start();
    }
    protected override void Update()
    {
        
        switch (stat)
        {
            case StatusTV.open:
                
                break;
            case StatusTV.visisble:
                // Once time is negative, the text stops refreshing, so the last value shown stays
                // until an ad restarts the timer.
                time-=Time.deltaTime;
                if (time >= 0)
                {
                    int minute = (int)(time / 60);
                    int sec = (int)(time -minute*60);
                    _text.text = minute + ":" + sec + "\r\n" + ProgressLoader.ClickOnTV() + "/7";
                }
                break;
        }
        base.Update();
    }
    public override void Action()
    {
        
        switch (stat)
        {
            case StatusTV.open:
                // When open, the TV acts as a level selector: it makes this type the player and
                // loads the level.
                StaticVariables.player = myType;
                StaticVariables.LoadLevel();
                break;
            case StatusTV.visisble:
                // Ads are offered only after the countdown ends. The view is counted as soon as
                // Show is called, and the timer restarts at 420 seconds. The seventh counted view
                // saves the type as owned and switches this TV to open at once.
                if (time <= 0)
                {
                    if (StaticVariables.gaV3 != null)
                        StaticVariables.gaV3.LogEvent("See ad on TV", "nope", "nope", 1);
                    if (Advertisement.IsReady("rewardedVideoZone"))
                    {
                        ProgressLoader.OneClickOnTV();
                        Advertisement.Show("rewardedVideoZone");
                        time = 60 * 7;
                        if (ProgressLoader.ClickOnTV() >= 7)
                        {
                            if (StaticVariables.gaV3 != null)
                                StaticVariables.gaV3.LogEvent("Open TV", "nope", "nope", 1);
                            ProgressLoader.SetOpenBottle(myType);
                            _text.text = nums;
                            stat = StatusTV.open;
                        }
                    }
                }
                break;
        }
        base.Action();
    }
}
