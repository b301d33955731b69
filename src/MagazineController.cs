/*
 * Drives an in-game journal with a cover, daily tasks, five store pages, distance records and a
 * level map. All of these share one background Image, whose sprite and visible widgets change with
 * the current page. Start reads quests, records and the map mark into the UI once. Update runs
 * only while StaticVariables.screen is Magazine: it redraws whenever status differs from the last
 * drawn _status, keeps the coin counter and task timer current, and turns horizontal mouse drags
 * into page steps. Store buttons open a yes/no dialog through CLickOnBTN, and openDoubleScreen
 * blocks navigation until ClickOn or ClickOff closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Page order is load-bearing: Swipe steps by ±1, ClickRight/ClickLeft wrap on the order between
/// Store1 and Store5, and journal is indexed by (int)status, so reordering or inserting
/// values breaks all three.
/// </summary>
public enum Magazine { Open, Today, Store1, Store2, Store3, Store4, Store5, Records, Map, Close }
/// <summary>
/// Page changes go through the status field: click handlers and Swipe only write status, and Update
/// notices the difference from _status and does the redraw, so switching pages never happens inside
/// the handlers themselves.
/// </summary>
public class MagazineController : MonoBehaviour
{
    public Image backround;
    public Image task1;
    public Image task2;
    public Image task3;
    public Image t1Current;
    public Image t1Need;
    public Image t1Slash;
    public Image t1Reward0;
    public Image t1Reward1;
    public Image t2Current;
    public Image t2Need;
    public Image t2Slash;
    public Image t2Reward0;
    public Image t2Reward1;
    public Image t3Current;
    public Image t3Need;
    public Image t3Slash;
    public Image t3Reward0;
    public Image t3Reward1;
    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject btn4;
    public GameObject btn5;
    public GameObject btn6;
    /// <summary>
    /// Image components of btn1..btn6, cached in Start; the store pages change the sprite and tint
    /// of these rather than the GameObjects.
    /// </summary>
    Image btn1i, btn2i, btn3i, btn4i, btn5i, btn6i;
    public GameObject btnArrowRight;
    public GameObject btnArrowLeft;
    public GameObject btnYes;
    public GameObject btnNo;
    public GameObject imageYesNo;
    public Image mute, ads;
    public Transform money;
    /// <summary>
    /// Digit Images for the coin counter, found in Start as children d0..d3 of money; d0 holds the
    /// thousands digit and d3 the units, as SetDigit's argument order in Update sets them.
    /// </summary>
    Image money0, money1, money2, money3;
    /// <summary>
    /// Indexed by digit value in SetDigit, SetDigitTime and MakeTask, so it needs a sprite at every
    /// index any of them can produce.
    /// </summary>
    public Sprite[] digits;
    public GameObject def; public GameObject kis; public GameObject orn; public GameObject iceR; public GameObject iceS;
    public GameObject swa; public GameObject nig; public GameObject car; public GameObject exit;
    /// <summary>
    /// Page that should be shown; it defaults to Open, the enum's first value, until Start or a
    /// handler changes it.
    /// </summary>
    Magazine status;
    /// <summary>
    /// Holds the press x in screen pixels between mouse down and up, then the world-space drag
    /// distance that Swipe reads; ClickExit resets it to 0, which Update treats as no press
    /// recorded.
    /// </summary>
    float posX;
    /// <summary>
    /// When set before this component starts, Start opens the journal straight on the Today page
    /// and clears the flag so it applies once.
    /// </summary>
    public static bool startOnMe = false;
    /// <summary>
    /// Background sprite per page, indexed by (int)status in Update.
    /// </summary>
    public Sprite[] journal;
    public GameObject btnADS;
    public GameObject btnToday;
    public GameObject btnStore;
    public GameObject btnRecord;
    public GameObject btnMap;
    public GameObject btnSound;
    /// <summary>
    /// Store slot sprites; the store pages read fixed indices up to 11, so the array needs at least
    /// 12 entries.
    /// </summary>
    public Sprite[] spec;
    public Color a, b;
    /// <summary>
    /// Item chosen in the store dialog; ClickOn reads it back when the choice is confirmed.
    /// </summary>
    ThingSerializable buf;
    Player bufP;
    /// <summary>
    /// Tells ClickOn whether the pending dialog is for the hero in bufP (true) or the item in buf
    /// (false).
    /// </summary>
    bool bufPlayer;
    public GameObject coverBtn;
    public HatPerson perHat;
    public HatPenguin pinHat;
    public SuitPerson perSuit;
    public SwipeCamera _swipeCam;
    public Image timerd0;
    public Image timerd1;
    public Image timerd2;
    public Image timerd3;
    public Image timerDounble;
    public Sprite passed;
    public Sprite timer;
    /// <summary>
    /// Set while the all-quests-passed countdown is on show, so Update can rebuild the Today page
    /// once when the quests are no longer all passed.
    /// </summary>
    bool trigger;
    /// <summary>
    /// Static, so the chosen map outlives this component; Start reads playOnMap and level to put
    /// the map mark back.
    /// </summary>
    public static bool playOnMap;
    public static int level;
    public Sprite mapOpen;
    public Sprite mapClose;
    public GameObject btnDef;
    public GameObject btnKis;
    public GameObject btnSwp;
    public GameObject btnOrg;
    public GameObject btnIceR;
    public GameObject btnIceS;
    public GameObject btnNgh;
    public GameObject btnCrb;
    public GameObject btnRnd;
    public GameObject openMap;
    public GameObject markMap;
    RectTransform _markRect;
    public GameObject clickOnTask1, clickOnTask2, clickOnTask3, taskMSG;
    public Text taskMSGtext;
    public Text textForStore;
    public string mapDiscription;
    /// <summary>
    /// True while a yes/no dialog or task message is open; Swipe and the navigation click handlers
    /// do nothing while it is set.
    /// </summary>
    bool openDoubleScreen;
    /// <summary>
    /// Page last drawn. Close has no case in Update's switch, so it serves as the value that forces
    /// a redraw; it is set here, by ClickExit and after the map purchase.
    /// </summary>
    Magazine _status = Magazine.Close;
    [SerializeField]
    float edgeForList = 5;
    /// <summary>
    /// Last balance drawn on the counter. Update redraws only when DQLoader.MyMoney differs, so
    /// this starting value triggers the first draw unless the balance equals it.
    /// </summary>
    int myMoney = 90000;

    // Use this for initialization
    void Start()
    {
        if (startOnMe)
        {
            startOnMe = false;
            StaticVariables.screen = Screen.Magazine;
            status = Magazine.Today;            
        }
        // Must be cached before SetMark below, which moves this RectTransform.
        _markRect = markMap.GetComponent<RectTransform>();
        // A saved map choice puts the mark on that level's button; otherwise the mark goes on the
        // random button (-1).
        if (playOnMap)
        {
            SetMark(level);
        }
        else
        {
            SetMark(-1);
        }
        // Quest slots are drawn here once and again only by Update's trigger branch when the
        // quests change.
        MakeTask(DQLoader.Q1, task1, t1Current, t1Need, t1Slash, t1Reward0, t1Reward1);
        MakeTask(DQLoader.Q2, task2, t2Current, t2Need, t2Slash, t2Reward0, t2Reward1);
        MakeTask(DQLoader.Q3, task3, t3Current, t3Need, t3Slash, t3Reward0, t3Reward1);
        // Map ids 6 to 13 are the same ids SetMark and ClickOnLvlBtn use; each record shows
        // LevelLoader's distance for that map as four digits.
        SetRecord(def, 6);
        SetRecord(kis, 7);
        SetRecord(car, 8);
        SetRecord(swa, 9);
        SetRecord(iceR, 10);
        SetRecord(iceS, 11);
        SetRecord(nig, 12);
        SetRecord(orn, 13);
        mute.enabled = StaticVariables.mute;
        ads.enabled = DQLoader.Ads;
        // Children d0..d3 must exist under money, or GetComponent is called on a null result.
        money0 = money.FindChild("d0").GetComponent<Image>();
        money1 = money.FindChild("d1").GetComponent<Image>();
        money2 = money.FindChild("d2").GetComponent<Image>();
        money3 = money.FindChild("d3").GetComponent<Image>();
        btn1i = btn1.GetComponent<Image>();
        btn2i = btn2.GetComponent<Image>();
        btn3i = btn3.GetComponent<Image>();
        btn4i = btn4.GetComponent<Image>();
        btn5i = btn5.GetComponent<Image>();
        btn6i = btn6.GetComponent<Image>();
        // Everything starts hidden; nothing shows until Update sees the Magazine screen and draws
        // status.
        DisableAll();
    }

    // Update is called once per frame
    void Update()
    {
        // All work, input included, is skipped on other screens, so drags elsewhere never change
        // pages.
        if (StaticVariables.screen == Screen.Magazine)
        {
            if (myMoney != DQLoader.MyMoney)
            {
                myMoney = DQLoader.MyMoney;
                // Arguments run from units to thousands: 1234 puts 4 in money3, 3 in money2, 2 in
                // money1 and 1 in money0.
                SetDigit(myMoney, money3, money2, money1, money0);
            }
            // Each change is drawn once: DisableAll clears every widget, the background takes
            // journal[(int)status], then the page's Open method turns on its own widgets.
            if (_status != status)
            {
                _status = status;
                DisableAll();
                // OpenMap replaces this sprite afterwards with mapOpen or mapClose.
                backround.sprite = journal[(int)status];
                switch (status)
                {
                    case Magazine.Open:
                        // Screen logging is optional; gaV3 may be null, and each case checks
                        // before use.
                        if (StaticVariables.gaV3 != null)
                        {
                            StaticVariables.gaV3.LogScreen("Magazine.Open");
                        }
                        OpenJournal();
                        break;
                    case Magazine.Today:
                        if (StaticVariables.gaV3 != null)
                        {
                            StaticVariables.gaV3.LogScreen("Magazine.Today");
                        }
                        OpenToday();
                        break;
                    case Magazine.Store1:
                        if (StaticVariables.gaV3 != null)
                        {
                            StaticVariables.gaV3.LogScreen("Magazine.Store1");
                        }
                        OpenStore1();
                        break;
                    case Magazine.Store2:
                        if (StaticVariables.gaV3 != null)
                        {
                            StaticVariables.gaV3.LogScreen("Magazine.Store2");
                        }
                        OpenStore2();
                        break;
                    case Magazine.Store3:
                        if (StaticVariables.gaV3 != null)
                        {
                            StaticVariables.gaV3.LogScreen("Magazine.Store3");
                        }
                        OpenStore3();
                        break;
                    case Magazine.Store4:
                        if (StaticVariables.gaV3 != null)
                        {
                            StaticVariables.gaV3.LogScreen("Magazine.Store4");
                        }
                        OpenStore4();
                        break;
                    case Magazine.Store5:
                        if (StaticVariables.gaV3 != null)
                        {
                            StaticVariables.gaV3.LogScreen("Magazine.Store5");
                        }
                        OpenStore5();
                        break;
                    case Magazine.Records:
                        if (StaticVariables.gaV3 != null)
                        {
                            StaticVariables.gaV3.LogScreen("Magazine.Records");
                        }
                        OpenRecords();
                        break;
                    case Magazine.Map:
                        if (StaticVariables.gaV3 != null)
                        {
                            StaticVariables.gaV3.LogScreen("Magazine.Map");
                        }
                        OpenMap();
                        break;
                }
            }

            // While Today is showing and all three quests are passed, the countdown is redrawn
            // every frame; SetDigitTime splits lost into whole sixties and remainder, and a
            // negative lost leaves the last digits in place.
            if (status == Magazine.Today)
            {
                if (DQLoader.Q1.passed && DQLoader.Q2.passed && DQLoader.Q3.passed)
                {
                    if (DQLoader.lost >= 0)
                    {
                        SetDigitTime(DQLoader.lost, timerd0, timerd1, timerd2, timerd3);
                        trigger = true;
                    }
                }
                else if (trigger)
                {
                    // The quests are no longer all passed after the timer ran, so the task sprites
                    // and digits are rebuilt from DQLoader and the page is redrawn in place
                    // without changing status.
                    trigger = false;
                    MakeTask(DQLoader.Q1, task1, t1Current, t1Need, t1Slash, t1Reward0, t1Reward1);
                    MakeTask(DQLoader.Q2, task2, t2Current, t2Need, t2Slash, t2Reward0, t2Reward1);
                    MakeTask(DQLoader.Q3, task3, t3Current, t3Need, t3Slash, t3Reward0, t3Reward1);
                    DisableAll();
                    OpenToday();
                }
            }
            // Drags count only after a page has been drawn.
            if (_status != Magazine.Close)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    posX = Input.mousePosition.x;
                }
                // posX != 0 skips a release with no recorded press, since ClickExit zeroes it.
                if (Input.GetMouseButtonUp(0) && posX != 0)
                {
                    // Only x matters, and both screen x values go through the same camera, so the
                    // difference is in world units. Example: pressed at world x 8 and released at
                    // 1 gives posX 7, a leftward drag that, with edgeForList 5, moves one page
                    // forward.
                    Vector3 pressed = SwipeCamera._cam.ScreenToWorldPoint(new Vector3(posX, 0f, 0f));
                    Vector3 released = SwipeCamera._cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, 0));
                    posX = -released.x + pressed.x;
                    Swipe();

                }
            }
        }
    }


    /// <summary>
    /// Cover page: only the navigation buttons, mute icon and coverBtn are shown, with no coin
    /// counter or exit, unlike pages drawn through BackRightBtnsMoneyExit.
    /// </summary>
    void OpenJournal()
    {
        backround.enabled = true;
        btnToday.SetActive(true);
        btnStore.SetActive(true);
        btnRecord.SetActive(true);
        btnMap.SetActive(true);
        btnSound.SetActive(true);
        mute.enabled = StaticVariables.mute;
        coverBtn.SetActive(true);
    }

    /// <summary>
    /// Progress digits appear only for quests not yet passed, and the tens reward digit only for
    /// rewards of 10 or more, matching how SetDigit splits the reward.
    /// </summary>
    void OpenToday()
    {
        BackRightBtnsMoneyExit();
        clickOnTask1.SetActive(true);
        clickOnTask2.SetActive(true);
        clickOnTask3.SetActive(true);
        btnADS.SetActive(true);
        task1.enabled = true;
        task2.enabled = true;
        task3.enabled = true;
        if (!DQLoader.Q1.passed)
        {
            t1Current.enabled = true;
            t1Need.enabled = true;
            t1Slash.enabled = true;
        }
        t1Reward0.enabled = true;
        if (DQLoader.Q1.reward >= 10)
        {
            t1Reward1.enabled = true; 
        }
        if (!DQLoader.Q2.passed)
        {
            t2Current.enabled = true;
            t2Need.enabled = true;
            t2Slash.enabled = true;
        }
        t2Reward0.enabled = true;
        if (DQLoader.Q2.reward >= 10)
        {
            t2Reward1.enabled = true;
        }
        if (!DQLoader.Q3.passed)
        {
            t3Current.enabled = true;
            t3Need.enabled = true;
            t3Slash.enabled = true;
        }
        t3Reward0.enabled = true; 
        if (DQLoader.Q3.reward >= 10)
        {
            t3Reward1.enabled = true;
        }
        ads.enabled = DQLoader.Ads;
        // With all quests done, the timer digits are shown and task2 takes the timer sprite,
        // replacing the icon or passed sprite that MakeTask set.
        if (DQLoader.Q1.passed && DQLoader.Q2.passed && DQLoader.Q3.passed)
        {
            timerd0.enabled = true;
            timerd1.enabled = true;
            timerd2.enabled = true;
            timerd3.enabled = true;
            timerDounble.enabled = true;
            task2.sprite = timer;
        }
    }

    /// <summary>
    /// Each slot gets a sprite from spec and a tint: a when ThingLoader.OpenThing returns false, b
    /// when it returns true. The thing in each slot must match what ClickOn1..ClickOn6 send for
    /// Store1.
    /// </summary>
    void OpenStore1()
    {
        BackRightBtnsMoneyExit();
        btnArrowLeft.SetActive(true);
        btnArrowRight.SetActive(true);
        btn1.SetActive(true);
        btn2.SetActive(true);
        btn3.SetActive(true);
        btn4.SetActive(true);
        btn5.SetActive(true);
        btn6.SetActive(true);
        btn1i.sprite = spec[0];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Santa"))
        {
            btn1i.color = a;
        }
        else
        {
            btn1i.color = b;
        }
        btn2i.sprite = spec[0];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Shcololo"))
        {
            btn2i.color = a;
        }
        else
        {
            btn2i.color = b;
        }
        btn3i.sprite = spec[5];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Hat"))
        {
            btn3i.color = a;
        }
        else
        {
            btn3i.color = b;
        }
        btn4i.sprite = spec[7];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Fisher"))
        {
            btn4i.color = a;
        }
        else
        {
            btn4i.color = b;
        }
        btn5i.sprite = spec[2];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Pirate"))
        {
            btn5i.color = a;
        }
        else
        {
            btn5i.color = b;
        }
        btn6i.sprite = spec[6];
        if (!ThingLoader.OpenThing(TypeThing.Suit, "Sailor"))
        {
            btn6i.color = a;
        }
        else
        {
            btn6i.color = b;
        }
    }

    /// <summary>
    /// Hero page: ownership comes from ProgressLoader.GetBottle for each Player value rather than
    /// from ThingLoader.
    /// </summary>
    void OpenStore2()
    {
        BackRightBtnsMoneyExit();
        btnArrowLeft.SetActive(true);
        btnArrowRight.SetActive(true);
        btn1.SetActive(true);
        btn2.SetActive(true);
        btn3.SetActive(true);
        btn4.SetActive(true);
        btn5.SetActive(true);
        btn6.SetActive(true);
        btn1i.sprite = spec[0];
        if (!ProgressLoader.GetBottle(Player.iceNote))
        {
            btn1i.color = a;
        }
        else
        {
            btn1i.color = b;
        }
        btn2i.sprite = spec[0];
        if (!ProgressLoader.GetBottle(Player.fire))
        {
            btn2i.color = a;
        }
        else
        {
            btn2i.color = b;
        }
        btn3i.sprite = spec[5];
        if (!ProgressLoader.GetBottle(Player.sprite))
        {
            btn3i.color = a;
        }
        else
        {
            btn3i.color = b;
        }
        btn4i.sprite = spec[7];
        if (!ProgressLoader.GetBottle(Player.minecraft))
        {
            btn4i.color = a;
        }
        else
        {
            btn4i.color = b;
        }
        btn5i.sprite = spec[2];
        if (!ProgressLoader.GetBottle(Player.battery))
        {
            btn5i.color = a;
        }
        else
        {
            btn5i.color = b;
        }
        btn6i.sprite = spec[6];
        if (!ProgressLoader.GetBottle(Player.cola))
        {
            btn6i.color = a;
        }
        else
        {
            btn6i.color = b;
        }
    }

    void OpenStore3()
    {
        BackRightBtnsMoneyExit();
        btnArrowLeft.SetActive(true);
        btnArrowRight.SetActive(true);
        btn1.SetActive(true);
        btn2.SetActive(true);
        btn3.SetActive(true);
        btn4.SetActive(true);
        btn5.SetActive(true);
        btn6.SetActive(true);
        btn1i.sprite = spec[0];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Rogue"))
        {
            btn1i.color = a;
        }
        else
        {
            btn1i.color = b;
        }
        btn2i.sprite = spec[0];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Yellow"))
        {
            btn2i.color = a;
        }
        else
        {
            btn2i.color = b;
        }
        btn3i.sprite = spec[5];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Ushanka"))
        {
            btn3i.color = a;
        }
        else
        {
            btn3i.color = b;
        }
        btn4i.sprite = spec[7];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Pilot"))
        {
            btn4i.color = a;
        }
        else
        {
            btn4i.color = b;
        }
        btn5i.sprite = spec[2];
        if (!ThingLoader.OpenThing(TypeThing.HatPenguin, "SnowP"))
        {
            btn5i.color = a;
        }
        else
        {
            btn5i.color = b;
        }
        btn6i.sprite = spec[6];
        if (!ThingLoader.OpenThing(TypeThing.Hat, "Love"))
        {
            btn6i.color = a;
        }
        else
        {
            btn6i.color = b;
        }
    }

    /// <summary>
    /// Slots 1 and 2 share the cup hero's state and slots 3 and 4 the barrel's, so each pair is
    /// tinted together; ClickOn1..ClickOn4 likewise send Player.cup for slots 1 and 2 and
    /// Player.barrel for slots 3 and 4.
    /// </summary>
    void OpenStore4()
    {
        BackRightBtnsMoneyExit();
        btnArrowLeft.SetActive(true);
        btnArrowRight.SetActive(true);
        btn1.SetActive(true);
        btn2.SetActive(true);
        btn3.SetActive(true);
        btn4.SetActive(true);
        btn5.SetActive(true);
        btn6.SetActive(true);
        btn1i.sprite = spec[1];
        btn2i.sprite = spec[11];
        if (!ProgressLoader.GetBottle(Player.cup))
        {
            btn1i.color = a;
            btn2i.color = a;
        }
        else
        {
            btn1i.color = b;
            btn2i.color = b;
        }
        btn3i.sprite = spec[4];
        btn4i.sprite = spec[10];
        if (!ProgressLoader.GetBottle(Player.barrel))
        {
            btn3i.color = a;
            btn4i.color = a;
        }
        else
        {
            btn3i.color = b;
            btn4i.color = b;
        }
        btn5i.sprite = spec[2];
        if (!ProgressLoader.GetBottle(Player.cubestandart))
        {
            btn5i.color = a;
        }
        else
        {
            btn5i.color = b;
        }
        btn6i.sprite = spec[6];
        if (!ProgressLoader.GetBottle(Player.cubelove))
        {
            btn6i.color = a;
        }
        else
        {
            btn6i.color = b;
        }
    }

    /// <summary>
    /// Slots 3 and 4 both reflect PlagueP, and ClickOn3 and ClickOn4 both open it on this page.
    /// </summary>
    void OpenStore5()
    {
        BackRightBtnsMoneyExit();
        btnArrowLeft.SetActive(true);
        btnArrowRight.SetActive(true);
        btn1.SetActive(true);
        btn2.SetActive(true);
        btn3.SetActive(true);
        btn4.SetActive(true);
        btn5.SetActive(true);
        btn6.SetActive(true);
        btn1i.sprite = spec[0];
        if (!ThingLoader.OpenThing(TypeThing.HatPenguin, "Hat1p"))
        {
            btn1i.color = a;
        }
        else
        {
            btn1i.color = b;
        }
        btn2i.sprite = spec[0];
        if (!ThingLoader.OpenThing(TypeThing.HatPenguin, "Hat2P"))
        {
            btn2i.color = a;
        }
        else
        {
            btn2i.color = b;
        }
        btn3i.sprite = spec[4];
        btn4i.sprite = spec[10];
        if (!ThingLoader.OpenThing(TypeThing.HatPenguin, "PlagueP"))
        {
            btn3i.color = a;
            btn4i.color = a;
        }
        else
        {
            btn3i.color = b;
            btn4i.color = b;
        }
        btn5i.sprite = spec[2];
        if (!ThingLoader.OpenThing(TypeThing.Suit, "Cruger"))
        {
            btn5i.color = a;
        }
        else
        {
            btn5i.color = b;
        }
        btn6i.sprite = spec[6];
        if (!ThingLoader.OpenThing(TypeThing.HatPenguin, "PilotP"))
        {
            btn6i.color = a;
        }
        else
        {
            btn6i.color = b;
        }
    }

    /// <summary>
    /// Record digits were filled once by SetRecord in Start, so this only shows the eight record
    /// objects.
    /// </summary>
    void OpenRecords()
    {
        BackRightBtnsMoneyExit();
        def.SetActive(true);
        kis.SetActive(true);
        orn.SetActive(true);
        iceR.SetActive(true);
        iceS.SetActive(true);
        swa.SetActive(true);
        nig.SetActive(true);
        car.SetActive(true);
    }

    /// <summary>
    /// A locked map shows only the openMap button, which leads to ClickOnOpenMap; once
    /// ProgressLoader.OpenMap is true, the level buttons and the mark placed by SetMark appear
    /// instead.
    /// </summary>
    void OpenMap()
    {
        BackRightBtnsMoneyExit();
        if (ProgressLoader.OpenMap)
        {
            backround.sprite = mapOpen;
            btnDef.SetActive(true);
            btnKis.SetActive(true);
            btnSwp.SetActive(true);
            btnOrg.SetActive(true);
            btnIceR.SetActive(true);
            btnIceS.SetActive(true);
            btnNgh.SetActive(true);
            btnCrb.SetActive(true);
            btnRnd.SetActive(true);
            markMap.SetActive(true);
        }
        else
        {
            backround.sprite = mapClose;
            openMap.SetActive(true);
        }
    }

    /// <summary>
    /// posX here is the world-space drag from Update. A drag past edgeForList in either direction
    /// moves one enum step. Forward stops at Map, so Close is never reached; backward from Open
    /// leaves to the main menu. Unlike ClickRight there is no wrap, so Store5 leads on to Records
    /// and Store1 back to Today.
    /// </summary>
    void Swipe()
    {        
        if (openDoubleScreen) return;
        if (posX > edgeForList)
        {
            if (status != Magazine.Map)
            {
                status = status + 1;
            }
        }
        else if (posX < -edgeForList)
        {
            if (status != Magazine.Open)
            {
                status = status - 1;
            }
            else
            {
                ClickExit();
            }
        }
    }

    /// <summary>
    /// Common frame for every page after the cover: background, navigation buttons, mute icon, coin
    /// counter and exit.
    /// </summary>
    void BackRightBtnsMoneyExit()
    {
        backround.enabled = true;
        btnToday.SetActive(true);
        btnStore.SetActive(true);
        btnRecord.SetActive(true);
        btnMap.SetActive(true);
        btnSound.SetActive(true);
        mute.enabled = StaticVariables.mute;
        money.gameObject.SetActive(true); exit.SetActive(true);
    }

    /// <summary>
    /// Hides every widget that any Open method can enable, so each page only has to turn on its
    /// own. The yes/no dialog objects are not touched here; ClickOn and ClickOff close them.
    /// </summary>
    void DisableAll()
    {
        backround.enabled = false;
        coverBtn.SetActive(false);
        //Today
        task1.enabled = false; task2.enabled = false; task3.enabled = false;
        t1Current.enabled = false; t1Need.enabled = false; t1Slash.enabled = false;
        t1Reward0.enabled = false; t1Reward1.enabled = false;
        t2Current.enabled = false; t2Need.enabled = false; t2Slash.enabled = false;
        t2Reward0.enabled = false; t2Reward1.enabled = false;
        t3Current.enabled = false; t3Need.enabled = false; t3Slash.enabled = false;
        t3Reward0.enabled = false; t3Reward1.enabled = false;
        mute.enabled = false;
        ads.enabled = false;
        money.gameObject.SetActive(false); exit.SetActive(false);
        //Records
        def.SetActive(false); kis.SetActive(false); orn.SetActive(false); iceR.SetActive(false); iceS.SetActive(false);
        swa.SetActive(false); nig.SetActive(false); car.SetActive(false);
        //Store
        btn1.SetActive(false); btn2.SetActive(false); btn3.SetActive(false);
        btn4.SetActive(false); btn5.SetActive(false); btn6.SetActive(false);
        btnArrowRight.SetActive(false); btnArrowLeft.SetActive(false);
        btnADS.SetActive(false);
        btnToday.SetActive(false);
        btnStore.SetActive(false);
        btnRecord.SetActive(false);
        btnMap.SetActive(false);
        btnSound.SetActive(false);
        timerd0.enabled = false;
        timerd1.enabled = false;
        timerd2.enabled = false;
        timerd3.enabled = false;
        timerDounble.enabled = false;
        btnDef.SetActive(false);
        btnKis.SetActive(false);
        btnSwp.SetActive(false);
        btnOrg.SetActive(false);
        btnIceR.SetActive(false);
        btnIceS.SetActive(false);
        btnNgh.SetActive(false);
        btnCrb.SetActive(false);
        btnRnd.SetActive(false);
        markMap.SetActive(false);
        openMap.SetActive(false);
        clickOnTask1.SetActive(false);
        clickOnTask2.SetActive(false);
        clickOnTask3.SetActive(false);
        taskMSG.SetActive(false);
    }

    /// <summary>
    /// current and need index digits directly, so their values must be valid indices into digits. A
    /// passed quest swaps the icon for the passed sprite, and the reward goes through the two-digit
    /// SetDigit with reward0 as units.
    /// </summary>
    void MakeTask(DailyQuestPattern t, Image main, Image current, Image need, Image slash, Image reward0, Image reward1)
    {
        current.sprite = digits[t.current];
        main.sprite = t.icon;
        if (t.passed)
        {
            main.sprite = passed;
        }
        need.sprite = digits[t.need];
        SetDigit(t.reward, reward0, reward1);
    }
    /// <summary>
    /// d1 receives units and d2 tens, each set only when the value is in 0..9, so an out-of-range
    /// part keeps its old sprite. Example: 25 gives des 2 to d2 and uni 5 to d1; 130 gives des 13,
    /// which is skipped, and uni 0.
    /// </summary>
    void SetDigit(int num, Image d1, Image d2)
    {
        int des = num / 10;
        int uni = num - des * 10;
        if (des >= 0 && des < 10)
        {
            d2.sprite = digits[des];
        }
        if (uni >= 0 && uni < 10)
        {
            d1.sprite = digits[uni];
        }
    }
    /// <summary>
    /// Splits num into thousands, hundreds, tens and units and writes them to d4, d3, d2 and d1
    /// without range checks. Example: 4207 gives th 4, h 2, t 0 and s 7.
    /// </summary>
    void SetDigit(int num, Image d1, Image d2, Image d3, Image d4)
    {
        int th = num / 1000;
        int h = num - th * 1000; h = h / 100;
        int t = num - (th * 1000) - (h * 100); t = t / 10;
        int s = num - (th * 1000) - (h * 100) - (t * 10);
        d4.sprite = digits[th]; d3.sprite = digits[h]; d2.sprite = digits[t]; d1.sprite = digits[s];
    }
    /// <summary>
    /// Splits num into whole sixties and remainder, each drawn as two digits: 754 gives m 12 and s
    /// 34, so d1 gets 2, d2 gets 1, d3 gets 4 and d4 gets 3.
    /// </summary>
    void SetDigitTime(int num, Image d1, Image d2, Image d3, Image d4)
    {
        int m = num / 60;
        int s = num - m * 60;
        SetDigit(m, d1, d2); SetDigit(s, d3, d4);
    }
    /// <summary>
    /// Each record object needs children d0..d3; d0 gets the thousands digit of
    /// LevelLoader.RecordDistance(map) and d3 the units.
    /// </summary>
    void SetRecord(GameObject g, int map)
    {
        Image d0 = g.transform.FindChild("d0").GetComponent<Image>();
        Image d1 = g.transform.FindChild("d1").GetComponent<Image>();
        Image d2 = g.transform.FindChild("d2").GetComponent<Image>();
        Image d3 = g.transform.FindChild("d3").GetComponent<Image>();
        SetDigit(LevelLoader.RecordDistance(map), d3, d2, d1, d0);
    }
    //magazine
    public void ClickExit()
    {
        
        // Does nothing while an overlay is open. Leaving sets status to Open and _status to Close,
        // so the next visit redraws from the cover once the screen is Magazine again; setting posX
        // to 0 discards any half-finished drag.
        if (!openDoubleScreen)
        {
            if (StaticVariables.gaV3 != null)
            {
                StaticVariables.gaV3.LogScreen("Main Menu");
            }
            StaticVariables.screen = Screen.MainMenu;
            DisableAll();
            status = Magazine.Open;
            _status = Magazine.Close;
            posX = 0;
        }
    }

    public void ClickStore()
    {
        if (!openDoubleScreen)
        {
            // Always enters at Store1; ClickRight and ClickLeft then page through the five stores.
            status = Magazine.Store1;
        }
    }

    public void ClickToday()
    {
        if (!openDoubleScreen)
        {
            status = Magazine.Today;
        }
    }

    public void ClickRecords()
    {
        if (!openDoubleScreen)
        {
            status = Magazine.Records;
        }
    }

    public void ClickMap()
    {
        if (!openDoubleScreen)
        {
            status = Magazine.Map;
        }
    }

    public void ClickMute()
    {
        if (!openDoubleScreen)
        {
            // Flips the shared mute flag and updates the icon at once, without waiting for a
            // redraw.
            StaticVariables.mute = !StaticVariables.mute;
            mute.enabled = StaticVariables.mute;
        }
    }

    public void ClickOnADS()
    {
        // Works only while DQLoader.Ads is false and the rewarded zone has an ad ready. The 4
        // coins and the Ads flag are applied in the same call that starts the ad, and ads.enabled
        // marks the offer as used on the Today page.
        if(!DQLoader.Ads)
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            Advertisement.Show("rewardedVideoZone");
            if (StaticVariables.gaV3 != null)
                StaticVariables.gaV3.LogEvent("Click on ADS", string.Empty, string.Empty, 1);
            DQLoader.AddMoney(4);
            DQLoader.Ads = true;
            ads.enabled = true;
        }
    }

    /// <summary>
    /// Store paging wraps: past Store5 it returns to Store1.
    /// </summary>
    public void ClickRight()
    {
        if (openDoubleScreen) return;
        print("old: " + status);
        // Example: Store5 + 1 is Records, which is greater than Store5, so status becomes Store1.
        status = status + 1;
        if (status > Magazine.Store5)
        {
            status = Magazine.Store1;
        }
        print("new: " + status);
    }

    /// <summary>
    /// Before Store1 it wraps to Store5.
    /// </summary>
    public void ClickLeft()
    {
        if (openDoubleScreen) return;
        print("old: " + status);
        // Example: Store1 - 1 is Today, which is below Store1, so status becomes Store5.
        status = status - 1;
        if (status < Magazine.Store1)
        {
            status = Magazine.Store5;
        }
        print("new: " + status);
    }
    public void ClickOnStaff(TypeThing t, string name)
    {
        // Caches the item for ClickOn and shows its description. Yes appears if the item is
        // already open, so it can be chosen again, or if it is affordable; No always appears,
        // which leaves a No-only dialog when neither holds.
        buf = ThingLoader.GetThing(t, name);
        textForStore.text = buf.discription;
        bufPlayer = false;
        if (buf.open || buf.price <= DQLoader.MyMoney)
        {
            btnYes.SetActive(true);
        }
        btnNo.SetActive(true);
        imageYesNo.SetActive(true);
    }

    public void ClickOnHero(Player p)
    {
        bufPlayer = true;
        bufP = p;
        textForStore.text = ProgressLoader.GetDiscriptionHero(bufP);
        // Unlike items, an owned hero gets no Yes button: the hero must not yet be bought
        // according to GetBottle, and its price must be within DQLoader.MyMoney.
        if (!ProgressLoader.GetBottle(p) && ProgressLoader.GetPrice(p) <= DQLoader.MyMoney)
        {
            btnYes.SetActive(true);
        }
        btnNo.SetActive(true);
        imageYesNo.SetActive(true);
    }

    public void CLickOnBTN(TypeThing t, string name, Player p)
    {
        // Entry point for all six store slots. It sets openDoubleScreen first so navigation is
        // blocked while the dialog is up, then routes on p; when p is not Player.empty, the
        // TypeThing and name arguments are not read.
        openDoubleScreen = true;
        if (p == Player.empty)
        {
            ClickOnStaff(t, name);
        }
        else
        {
            ClickOnHero(p);
        }
    }

    public void ClickOn()
    {
        // Yes handler for every dialog. openDoubleScreen is cleared first, and ClickExit at the
        // end relies on this: with the flag still set, ClickExit would return without leaving.
        openDoubleScreen = false;
        // Map purchase: the 120 matches the threshold in ClickOnOpenMap. Setting _status to Close
        // makes Update redraw the Map page with the unlocked sprite and level buttons, and the
        // player stays in the journal.
        if (status == Magazine.Map)
        {
            ProgressLoader.OpenMap = true;
            DQLoader.AddMoney(-120);
            btnYes.SetActive(false);
            btnNo.SetActive(false);
            imageYesNo.SetActive(false);
            _status = Magazine.Close;
        }
        else
        {
            // Hero purchase: the hero is marked owned, its price is deducted,
            // StaticVariables.openNewObject and newObject record it, and the swipe camera moves to
            // it.
            if (bufPlayer)
            {
                ProgressLoader.SetOpenBottle(bufP);
                DQLoader.AddMoney(-ProgressLoader.GetPrice(bufP));
                if (StaticVariables.gaV3 != null)
                {
                    StaticVariables.gaV3.LogEvent("Buy", "Hero", bufP.ToString(), 1);
                }
                StaticVariables.openNewObject = true;
                StaticVariables.newObject = bufP;
                _swipeCam.NewPosition(bufP);
            }
            else
            {
                // Buying happens only if the item is still locked and affordable, and it is saved
                // at once; an item that is already open goes straight to the step below.
                if (!buf.open && buf.price <= DQLoader.MyMoney)
                {
                    ThingLoader.BuyThing(buf.name);
                    DQLoader.AddMoney(-buf.price);
                    DQLoader.Save(false);
                    if (StaticVariables.gaV3 != null)
                    {
                        StaticVariables.gaV3.LogEvent("Buy", "Staff", buf.name, 1);
                    }
                }
                // Each confirmed item, owned or newly bought, is passed to perHat, perSuit or
                // pinHat according to its type.
                switch (buf.type)
                {
                    case TypeThing.Hat:
                        perHat.OpenThing(buf);
                        break;
                    case TypeThing.Suit:
                        perSuit.OpenThing(buf);
                        break;
                    case TypeThing.HatPenguin:
                        pinHat.OpenThing(buf);
                        break;
                }
            }
            btnYes.SetActive(false);
            btnNo.SetActive(false);
            imageYesNo.SetActive(false);
            // Every confirmed store choice ends by returning to the main menu.
            ClickExit();
        }
    }

    public void ClickOff()
    {
        // No handler: closes the dialog without a purchase; on the Map page it restores the
        // openMap button that ClickOnOpenMap hid.
        openDoubleScreen = false;
        btnYes.SetActive(false);
        btnNo.SetActive(false);
        imageYesNo.SetActive(false);
        if (status == Magazine.Map)
        {
            openMap.SetActive(true);
        }
    }

    //Click on btns
    public void ClickOn1()
    {
        // Slot 1 on each store page; names and Player values must match what
        // OpenStore1..OpenStore5 tint for this slot. On non-store pages nothing happens.
        switch (status)
        {
            case Magazine.Store1:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.empty);
                break;
            case Magazine.Store2:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.iceNote);
                break;
            case Magazine.Store3:
                CLickOnBTN(TypeThing.Hat, "Rogue", Player.empty);
                break;
            case Magazine.Store4:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.cup);
                break;
            case Magazine.Store5:
                CLickOnBTN(TypeThing.HatPenguin, "Hat1p", Player.empty);
                break;
        }
    }
    public void ClickOn2()
    {
        // Slot 2; on Store4 it sends Player.cup like slot 1, matching OpenStore4's pairing.
        switch (status)
        {
            case Magazine.Store1:
                CLickOnBTN(TypeThing.Hat, "Shcololo", Player.empty);
                break;
            case Magazine.Store2:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.fire);
                break;
            case Magazine.Store3:
                CLickOnBTN(TypeThing.Hat, "Yellow", Player.empty);
                break;
            case Magazine.Store4:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.cup);
                break;
            case Magazine.Store5:
                CLickOnBTN(TypeThing.HatPenguin, "Hat2P", Player.empty);
                break;
        }
    }
    public void ClickOn3()
    {
        // Slot 3; on Store4 it shares Player.barrel with slot 4, and on Store5 it shares PlagueP
        // with slot 4.
        switch (status)
        {
            case Magazine.Store1:
                CLickOnBTN(TypeThing.Hat, "Hat", Player.empty);
                break;
            case Magazine.Store2:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.sprite);
                break;
            case Magazine.Store3:
                CLickOnBTN(TypeThing.Hat, "Ushanka", Player.empty);
                break;
            case Magazine.Store4:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.barrel);
                break;
            case Magazine.Store5:
                CLickOnBTN(TypeThing.HatPenguin, "PlagueP", Player.empty);
                break;
        }
    }
    public void ClickOn4()
    {
        switch (status)
        {
            case Magazine.Store1:
                CLickOnBTN(TypeThing.Hat, "Fisher", Player.empty);
                break;
            case Magazine.Store2:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.minecraft);
                break;
            case Magazine.Store3:
                CLickOnBTN(TypeThing.Hat, "Pilot", Player.empty);
                break;
            case Magazine.Store4:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.barrel);
                break;
            case Magazine.Store5:
                CLickOnBTN(TypeThing.HatPenguin, "PlagueP", Player.empty);
                break;
        }
    }
    public void ClickOn5()
    {
        // Slot 5 mixes thing types: SnowP is TypeThing.HatPenguin on Store3 and Cruger is
        // TypeThing.Suit on Store5, the same types OpenStore3 and OpenStore5 check.
        switch (status)
        {
            case Magazine.Store1:
                CLickOnBTN(TypeThing.Hat, "Pirate", Player.empty);
                break;
            case Magazine.Store2:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.battery);
                break;
            case Magazine.Store3:
                CLickOnBTN(TypeThing.HatPenguin, "SnowP", Player.empty);
                break;
            case Magazine.Store4:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.cubestandart);
                break;
            case Magazine.Store5:
                CLickOnBTN(TypeThing.Suit, "Cruger", Player.empty);
                break;
        }
    }
    public void ClickOn6()
    {
        // Slot 6; Store1's Sailor is sent as TypeThing.Suit, the type OpenStore1 also checks it
        // with.
        switch (status)
        {
            case Magazine.Store1:
                CLickOnBTN(TypeThing.Suit, "Sailor", Player.empty);
                break;
            case Magazine.Store2:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.cola);
                break;
            case Magazine.Store3:
                CLickOnBTN(TypeThing.Hat, "Love", Player.empty);
                break;
            case Magazine.Store4:
                CLickOnBTN(TypeThing.Hat, "Santa", Player.cubelove);
                break;
            case Magazine.Store5:
                CLickOnBTN(TypeThing.HatPenguin, "PilotP", Player.empty);
                break;
        }
    }
    public void ClickOnOpenMap()
    {
        // Opens the unlock dialog only while the map is locked; Yes appears only at 120 coins or
        // more, and ClickOn's Map branch then charges that amount.
        if (!ProgressLoader.OpenMap)
        {
            openDoubleScreen = true;
            textForStore.text = mapDiscription;
            openMap.SetActive(false);
            if (120 <= DQLoader.MyMoney)
            {
                btnYes.SetActive(true);
            }
            btnNo.SetActive(true);
            imageYesNo.SetActive(true);
        }
    }
    public void ClickOnLvlBtn(int map)
    {
        // Positive ids are stored in the static playOnMap and level so Start can restore the mark;
        // zero or negative ids clear playOnMap. Only -1 and 6..13 move the mark in SetMark, and
        // any other id leaves it where it is.
        if (map > 0)
        {
            playOnMap = true;
            level = map;
        }
        else
        {
            playOnMap = false;
        }
        SetMark(map);
    }
    void SetMark(int map)
    {
        // Moves the mark to a button's world position through _markRect, so Start must have cached
        // it first. The ids follow SetRecord's: for example 6 goes to btnDef, 8 to btnCrb and 13
        // to btnOrg.
        switch (map)
        {
            case -1:
                _markRect.position = btnRnd.transform.position;
                break;
            case 6:
                _markRect.position = btnDef.transform.position;
                break;
            case 7:
                _markRect.position = btnKis.transform.position;
                break;
            case 8:
                _markRect.position = btnCrb.transform.position;
                break;
            case 9:
                _markRect.position = btnSwp.transform.position;
                break;
            case 10:
                _markRect.position = btnIceR.transform.position;
                break;
            case 11:
                _markRect.position = btnIceS.transform.position;
                break;
            case 12:
                _markRect.position = btnNgh.transform.position;
                break;
            case 13:
                _markRect.position = btnOrg.transform.position;
                break;
        }
    }

    public void ClickOnTask(int task)
    {
        // Blocks navigation and shows the text of quest 1, 2 or 3 in taskMSG, hiding the three tap
        // areas so they cannot be hit again; any other number still opens the message with its
        // previous text.
        openDoubleScreen = true;
        switch (task)
        {
            case 1:
                taskMSGtext.text = DQLoader.Q1.text;
                break;
            case 2:
                taskMSGtext.text = DQLoader.Q2.text;
                break;
            case 3:
                taskMSGtext.text = DQLoader.Q3.text;
                break;
        }
        taskMSG.SetActive(true);
        clickOnTask1.SetActive(false);
        clickOnTask2.SetActive(false);
        clickOnTask3.SetActive(false);
    }

    public void ClickOnMSGTask()
    {
        // Closes the quest message, restores the tap areas and clears openDoubleScreen so
        // navigation works again.
        openDoubleScreen = false;
        taskMSG.SetActive(false);
        clickOnTask1.SetActive(true);
        clickOnTask2.SetActive(true);
        clickOnTask3.SetActive(true);
    }
}
