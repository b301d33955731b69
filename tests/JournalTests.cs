/*
 * Drives the journal screen through the Game test harness, which taps scene objects, replays
 * pointer scripts and sends messages to the MagazineController object. Each test opens the island
 * with the boat flag set, taps the journal, then walks the pages (cover, today, store, records,
 * map) and asserts on sprite names, active dialogs, coin balances and saved progress. The helpers
 * are shared by every test. Swipe drags horizontally, Page reads the background sprite, Digit
 * reads one digit image, and Click sends one controller message and then lets the game advance
 * before anything is checked.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class JournalTests
{
    const string MC = "MagazineController";

    /// <summary>The island with the boat open, and the journal opened by a tap.</summary>
    static Game Journal(Action save = null)
    {
        // The setup action is handed to Island, so the boat flag and any extra progress from the
        // caller are set through the same hook. Without the boat the Journal object stays
        // inactive, as the first test asserts.
        Game g = new Game().Island(() => { ProgressLoader.OpenBoat = true; if (save != null) save(); });
        g.Tap("Journal");
        return g;
    }

    /// <summary>
    /// A drag from a larger x to a smaller one, such as 1000 to 300, turns forward; the reverse
    /// turns back. The final short wait lets the release take effect.
    /// </summary>
    static void Swipe(Game g, int from, int to) { g.Run("press " + from + " 300", "move " + to + " 300", "release", "wait 0.05"); }
    static string Page(Game g) { return g.Get<Image>("backround").sprite.name; }
    /// <summary>
    /// FindChild looks only at the parent's direct children by name, so a missing child makes
    /// GetComponent throw and the test fails.
    /// </summary>
    static string Digit(Game g, string parent, string child) { return g.Get(parent).transform.FindChild(child).GetComponent<Image>().sprite.name; }
    /// <summary>
    /// The wait after the send lets the controller's reaction show before the caller asserts.
    /// </summary>
    static void Click(Game g, string method, object arg = null) { g.Send(MC, method, arg); g.Wait(0.05f); }

    [Fact]
    public void Job11_JournalOpensOnlyWithTheBoatTurnsPagesAndCloses()
    {
        Assert.False(new Game().Island().Get("Journal").activeSelf);
        Game g = Journal();
        Assert.Equal(Screen.Magazine, StaticVariables.screen);
        Assert.Equal("journal0", Page(g));
        Assert.True(g.Get("coverBtn").activeSelf);
        // Today shows the first-launch balance of 3 coins, so the money display's d3 digit reads
        // digit3.
        Click(g, "ClickToday");
        Assert.Equal("journal1", Page(g));
        Assert.Equal("digit3", Digit(g, "money", "d3"));
        // From journal1 a forward swipe reaches journal2, and the mute click below works on that
        // page.
        Swipe(g, 1000, 300);
        Assert.Equal("journal2", Page(g));
        Click(g, "ClickMute");
        Assert.True(StaticVariables.mute && g.Get<Image>("mute").enabled);
        Click(g, "ClickExit");
        Assert.Equal(Screen.MainMenu, StaticVariables.screen);
        Assert.False(g.Get<Image>("backround").enabled);
    }

    [Fact]
    public void Journal_SwipesStopAtTheMapAndCloseFromTheCover_StoreArrowsWrap()
    {
        Game g = Journal();
        Click(g, "ClickMap");
        // Swiping forward from the map page does not move past it; the page changes only to its
        // closed map image.
        Swipe(g, 1000, 300);
        Assert.Equal("mapClose", Page(g));
        Swipe(g, 300, 1000);
        Assert.Equal("journal7", Page(g));
        Click(g, "ClickStore");
        // From the store's first page (journal2), left wraps round to journal6, and right below
        // wraps back to journal2.
        Click(g, "ClickLeft");
        Assert.Equal("journal6", Page(g));
        Click(g, "ClickRight");
        Assert.Equal("journal2", Page(g));
        Click(g, "ClickExit");
        g.Tap("Journal");
        Assert.Equal("journal0", Page(g));
        // On the cover a backward swipe closes the journal instead of turning a page.
        Swipe(g, 300, 1000);
        Assert.Equal(Screen.MainMenu, StaticVariables.screen);
    }

    [Fact]
    public void Job12_TodayShowsTheQuestsThenTheCountdownAndPaysOneAdARound()
    {
        Game g = Journal();
        Click(g, "ClickToday");
        DailyQuestPattern q = DQLoader.Q1;
        Assert.Equal(q.icon, g.Get<Image>("task1").sprite);
        Assert.Equal("digit" + q.need, g.Get<Image>("t1Need").sprite.name);
        // Only the units digit is drawn here, and the tens image is enabled only for rewards of 10
        // or more. For example, a reward of 7 gives digit7 with the tens hidden, and 12 gives
        // digit2 with the tens shown.
        Assert.Equal("digit" + q.reward % 10, g.Get<Image>("t1Reward0").sprite.name);
        Assert.Equal(q.reward >= 10, g.Get<Image>("t1Reward1").enabled);
        // The argument is the task slot; clicking it opens the message dialog with that quest's
        // text.
        Click(g, "ClickOnTask", 1);
        Assert.Equal(q.text, g.Get<Text>("taskMSGtext").text);
        Click(g, "ClickOnMSGTask");
        Assert.False(g.Get("taskMSG").activeSelf);

        int coins = DQLoader.MyMoney;
        Click(g, "ClickOnADS");
        Click(g, "ClickOnADS");
        // Two clicks together add exactly 4 coins, so a second click in the same round pays
        // nothing extra beyond that total.
        Assert.Equal(coins + 4, DQLoader.MyMoney);
        Assert.Contains("Ad shown: rewardedVideoZone", g.Log.ToString());

        string[] old = { DQLoader.Q1.dqName, DQLoader.Q2.dqName, DQLoader.Q3.dqName };
        // All three quests are marked passed, so reopening Today shows the countdown (the timer
        // digits and the timer icon in task2) instead of the quest rows.
        DQLoader.quest1.passed = DQLoader.quest2.passed = DQLoader.quest3.passed = true;
        g.Wait(0.05f);
        Click(g, "ClickExit");
        g.Tap("Journal");
        Click(g, "ClickToday");
        Assert.True(g.Get<Image>("timerd0").enabled);
        Assert.Equal("timer", g.Get<Image>("task2").sprite.name);
        Assert.Equal("digit7", g.Get<Image>("timerd0").sprite.name);
        Assert.False(g.Get<Image>("t1Current").enabled);

        // Setting the saved date 451 seconds back ends the countdown window;
        // Lost_CountsDownFromTheSaveWithinTheDay asserts 0 left at that age. The next frame
        // redraws the quests, so the names must differ from the old ones.
        DQLoader.dqs.date = DateTime.Now.AddSeconds(-451);
        g.Wait(0.05f);
        Assert.True(g.Get<Image>("t1Current").enabled);
        Assert.False(g.Get<Image>("timerd0").enabled);
        Assert.NotEqual(old, new[] { DQLoader.Q1.dqName, DQLoader.Q2.dqName, DQLoader.Q3.dqName });

        // The new round's ad pays on the island opened without the splash, so without analytics.
        g = g.Restart();
        Advertisement.Initialize("", false);
        // Scene 1 is loaded directly here, so the ads plugin is initialised by hand first.
        Engine.Load(1);
        g.Tap("Journal");
        coins = DQLoader.MyMoney;
        Click(g, "ClickOnADS");
        Assert.Equal(coins + 4, DQLoader.MyMoney);
    }

    [Fact]
    public void Job13_StoreSellsOutfitsAndBottlesForCoins()
    {
        Game g = Journal();
        // Adding 197 to the first-launch 3 coins gives exactly 200, which the price checks below
        // subtract from.
        DQLoader.AddMoney(197);
        Click(g, "ClickStore");
        Click(g, "ClickOn1");
        Assert.True(g.Get("btnYes").activeSelf);
        int price = ThingLoader.GetThing(TypeThing.Hat, "Santa").price;
        // Confirming the purchase charges the price, unlocks the hat, dresses HatPerson and
        // returns to the main menu.
        Click(g, "ClickOn");
        Assert.Equal(200 - price, DQLoader.MyMoney);
        Assert.True(ThingLoader.OpenThing(TypeThing.Hat, "Santa"));
        Assert.Equal("Santa", g.Get<SpriteRenderer>("HatPerson").sprite.name);
        Assert.Equal(Screen.MainMenu, StaticVariables.screen);

        g.Tap("Journal");
        Click(g, "ClickStore");
        Click(g, "ClickRight");
        Click(g, "ClickOn2");
        // On this page the second slot offers no Yes button, so ClickOff has only the dialog to
        // close.
        Assert.False(g.Get("btnYes").activeSelf);
        Click(g, "ClickOff");
        Assert.False(g.Get("imageYesNo").activeSelf);
        Click(g, "ClickOn1");
        Click(g, "ClickOn");
        // The bottle bought here costs 89 on top of the hat. The purchase opens iceNote, moves the
        // camera to x 6 and starts its open animation.
        Assert.Equal(200 - price - 89, DQLoader.MyMoney);
        Assert.True(ProgressLoader.GetBottle(Player.iceNote));
        Assert.Equal(6, g.Pos("Main Camera").x);
        Assert.True(g.Get<SpriteRenderer>("iceNote").enabled && g.Get<Animator>("iceNote").GetBool("open"));
    }

    [Fact]
    public void Store_AnOwnedOutfitIsPutOnFreeAndAnOwnedBottleGetsNoYes()
    {
        // The cup bottle is unlocked during setup, and Fisher is bought straight through
        // ThingLoader.
        Game g = Journal(() => ProgressLoader.SetOpenBottle(Player.cup));
        DQLoader.AddMoney(100);
        ThingLoader.BuyThing("Fisher");
        Click(g, "ClickStore");
        Click(g, "ClickOn4");
        Assert.True(g.Get("btnYes").activeSelf);
        Click(g, "ClickOn");
        // 3 starting coins plus 100 is 103, so neither the direct purchase nor putting on the
        // owned outfit charged anything.
        Assert.Equal(103, DQLoader.MyMoney);
        Assert.Equal("Fisher", DQLoader.Hat);

        g.Tap("Journal");
        Click(g, "ClickStore");
        Click(g, "ClickLeft");
        Click(g, "ClickLeft");
        Click(g, "ClickOn1");
        // Two lefts wrap to the page whose first slot holds the owned cup, which gets no Yes
        // button.
        Assert.False(g.Get("btnYes").activeSelf);
    }

    [Fact]
    public void Job14_RecordsShowEachMapLevelAndTheMapChoosesTheNextRun()
    {
        Game g = new Game().Island(() => ProgressLoader.OpenBoat = true);
        // The record is stored against scene 6 while it is loaded; the records page then shows
        // 1234 as digits d0 to d3 under def.
        Engine.Load(6);
        LevelLoader.NewRecord(1234, Player.pumpkin);
        Engine.Load(1);
        g.Tap("Journal");
        Click(g, "ClickRecords");
        Assert.Equal(new[] { "digit1", "digit2", "digit3", "digit4" }, new[] { "d0", "d1", "d2", "d3" }.Select(d => Digit(g, "def", d)));

        Click(g, "ClickMap");
        Click(g, "ClickOnOpenMap");
        Assert.False(g.Get("btnYes").activeSelf);
        Click(g, "ClickOff");
        // 3 coins plus 117 is 120. That first attempt showed no Yes, and after this purchase the
        // balance must be 0.
        DQLoader.AddMoney(117);
        Click(g, "ClickOnOpenMap");
        Click(g, "ClickOn");
        Assert.True(ProgressLoader.OpenMap);
        Assert.Equal(0, DQLoader.MyMoney);
        Assert.True(g.Get("btnSwp").activeSelf);
        // Once the map is open, the open-map button no longer offers a purchase.
        Click(g, "ClickOnOpenMap");
        Assert.False(g.Get("btnYes").activeSelf);

        // Choosing level 9 moves markMap onto btnSwp, and the next run loads scene 9.
        Click(g, "ClickOnLvlBtn", 9);
        Assert.Equal(g.Pos("btnSwp"), g.Pos("markMap"));
        Click(g, "ClickExit");
        g.Tap("pumpkin");
        Assert.Equal(9, Application.loadedLevel);

        Engine.Load(1);
        g.Wait(0.05f);
        Assert.Equal(g.Pos("btnSwp"), g.Pos("markMap"));
        // -1 selects random play (markMap on btnRnd), so the run falls back to the easy pool of
        // scenes 3 to 5 asserted in ProgressTests.
        Click(g, "ClickOnLvlBtn", -1);
        Assert.Equal(g.Pos("btnRnd"), g.Pos("markMap"));
        g.Tap("pumpkin");
        Assert.InRange(Application.loadedLevel, 3, 5);
    }

    [Fact]
    public void Store_ABoughtSuitAndPenguinHatAreKeptOverARestart()
    {
        Game g = Journal();
        // With 3 starting coins this makes 150, spent on the suit in slot 6 and then the penguin
        // hat one page to the left.
        DQLoader.AddMoney(147);
        Click(g, "ClickStore");
        Click(g, "ClickOn6");
        Click(g, "ClickOn");
        g.Tap("Journal");
        Click(g, "ClickStore");
        Click(g, "ClickLeft");
        Click(g, "ClickOn1");
        Click(g, "ClickOn");

        // Both purchases must come back from the saves after a restart, shown on the body and
        // penguin hat sprites.
        g = g.Restart().Island();
        Assert.Equal("Sailor2", g.Get<SpriteRenderer>("sbody").sprite.name);
        Assert.Equal("Hat1p", g.Get<SpriteRenderer>("HatPenguin").sprite.name);
    }

    [Fact]
    public void Store_ArrowsAndSwipesLeaveThePageUnderAnOpenDialog()
    {
        Game g = Journal();
        DQLoader.AddMoney(197);
        Click(g, "ClickStore");
        Click(g, "ClickOn1");
        // While the Yes/No dialog is open, the arrows and the swipe leave the page at journal2,
        // and the pending purchase can still be confirmed.
        Click(g, "ClickRight");
        Assert.Equal("journal2", Page(g));
        Click(g, "ClickLeft");
        Assert.Equal("journal2", Page(g));
        Swipe(g, 1000, 300);
        Assert.Equal("journal2", Page(g));
        Click(g, "ClickOn");
        Assert.Equal("Santa", DQLoader.Hat);
    }
}
