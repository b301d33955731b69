using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class IslandTests
{
    [Fact]
    public void Job01_SplashLoadsTheTutorialUntilPassedThenTheIsland()
    {
        Game g = new Game();
        Engine.Load(0);
        g.Tap(640, 360);
        Assert.Equal(0, Application.loadedLevel);
        g.Tap(640, 360);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(LevelLoader.download && ProgressLoader.download);
        Assert.True(Advertisement.IsReady("rewardedVideoZone"));
        Assert.Contains("GA session start", g.Log.ToString());

        ProgressLoader.SetPassedTutorial();
        g.Restart().Boot();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Job02_SwipeCameraPansGlidesClampsMovesByButtonsAndTaps()
    {
        Game g = new Game().Island();
        g.Send("Main Camera", "Right");
        g.Wait(1.1f);
        Assert.Equal(4, g.Pos("Main Camera").x, 3);
        g.Send("Main Camera", "Left");
        g.Wait(1.1f);
        Assert.Equal(0, g.Pos("Main Camera").x, 3);

        g.Run("press 900 600", "move 700 600", "move 500 600");
        g.Wait(0.3f);
        g.Run("release");
        float x = g.Pos("Main Camera").x;
        g.Wait(1);
        Assert.True(g.Pos("Main Camera").x > x && x > 0);
        g.Run("press 1200 600", "move 800 600", "move 400 600");
        g.Wait(0.3f);
        g.Run("release");
        g.Wait(15);
        Assert.Equal(10, g.Pos("Main Camera").x);

        Vector3 fire = Host.Pixel("Fire"), sam = Host.Pixel("SamFisherLogic");
        g.Tap(fire.x, fire.y);
        Assert.True(g.Get("Fire").GetComponentInChildren<ParticleSystem>().isPlaying);
        g.Tap(sam.x, sam.y);
        Assert.DoesNotContain("Click on GUI: SamFisherLogic", g.Log.ToString());
        g.Wait(0.1f);
        g.Tap(fire.x, fire.y);
        Assert.False(g.Get("Fire").GetComponentInChildren<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void SwipeCamera_ArrivesAtTheUnlockedBottleOrPlaysTheBoatAndLocksInput()
    {
        Game g = new Game().Island(() => ProgressLoader.SetOpenBottle(Player.Coconut));
        g.Arrive(Player.Coconut);
        Assert.Equal(-2, g.Pos("Main Camera").x);

        g.Arrive(Player.empty);
        Animator anim = g.Get<Animator>("Main Camera");
        Assert.True(anim.enabled && anim.GetBool("play"));
        g.Tap("Mast");
        Assert.False(g.Get<Animator>("Mast").GetBool("click"));
        g.Send("Main Camera", "DisableAnimatedBoat");
        g.Tap("Mast");
        Assert.True(g.Get<Animator>("Mast").GetBool("click"));
        Assert.False(anim.enabled);
    }

    [Fact]
    public void Job03_LockedBottlesHideAndATapPlaysTheChosenBottle()
    {
        Game g = new Game().Island(() => ProgressLoader.SetOpenBottle(Player.Long));
        Assert.False(g.Get("Standart").activeSelf);
        Assert.True(g.Get("iceNote").activeSelf);
        Assert.False(g.Get<SpriteRenderer>("iceNote").enabled || g.Get<CircleCollider2D>("iceNote").enabled);
        Assert.False(g.Get<Animator>("Long").GetBool("open"));

        g.Arrive(Player.Long);
        Assert.True(g.Get<Animator>("Long").GetBool("open"));
        Assert.False(StaticVariables.openNewObject);

        g.Tap("pumpkin");
        Assert.InRange(Application.loadedLevel, 3, 5);
        Assert.Equal(Player.pumpkin, StaticVariables.player);
        Assert.NotNull(g.Get<PumpkinController>("Bottle"));
    }

    [Fact]
    public void Job04_OldMenuTintsLockedBottlesAndIgnoresTheirClicks()
    {
        Game g = new Game().Island();
        Color hide = g.Get<MainMenuLogic>("MainMenuLogic").hide;
        Assert.Equal(hide, g.Get<Image>("standartB").color);
        g.Send("MainMenuLogic", "ClickOnStandart");
        g.Wait(0.05f);
        Assert.Equal(1, Application.loadedLevel);

        ProgressLoader.SetOpenBottle(Player.Standart);
        g.Send("MainMenuLogic", "ClickOnStandart");
        g.Wait(0.05f);
        Assert.InRange(Application.loadedLevel, 3, 5);
        Assert.Equal(Player.Standart, StaticVariables.player);
    }

    [Fact]
    public void Job05_KinematicCameraGlidesWithinItsCornerAndTapsTheBottle()
    {
        Game g = new Game().Boot();
        Assert.Equal(2, Application.loadedLevel);
        g.Run("press 640 360", "move 540 360");
        g.Wait(0.3f);
        g.Run("release");
        float x = g.Pos("Main Camera").x;
        g.Wait(1);
        Assert.True(g.Pos("Main Camera").x > x && x > 0);
        float glide = g.Pos("Main Camera").x;
        g.Wait(1);
        Assert.Equal(glide, g.Pos("Main Camera").x);
        for (int i = 0; i < 6; i++)
        {
            g.Run("press 640 360", "move 340 360");
            g.Wait(0.5f);
            g.Run("release");
        }
        Assert.InRange(g.Pos("Main Camera").x, 7, 8);

        g.Wait(1);
        g.Tap("pumpkin");
        Assert.InRange(Application.loadedLevel, 3, 5);

        g.Arrive(Player.Radio, 2);
        Assert.Equal(6, g.Pos("Main Camera").x);
    }

    [Fact]
    public void Job06_TapToys()
    {
        Game g = new Game(seed: 3).Island();
        Color dark = Game.Field<Color>(g.Get<Lamp>("Lamp"), "a");
        g.Tap("Lamp");
        Assert.NotEqual(dark, g.Get<SpriteRenderer>("Lamp").color);
        g.Wait(1.2f);
        Assert.Equal(dark, g.Get<SpriteRenderer>("Lamp").color);

        Animator mast = g.Get<Animator>("Mast"), palm = g.Get<Animator>("PalmTap"), sam = g.Get<Animator>("SamFisherLogic");
        for (int i = 1; i <= 11; i++)
        {
            Assert.Equal(i >= 6, mast.GetBool("open"));
            g.Tap("Mast");
            g.Tap("PalmTap");
            g.Send("PalmTap", "EnableCkick");
            Assert.Equal(i == 11, palm.GetBool("broke1"));
        }
        int taps = 0;
        for (; taps < 60 && !sam.GetBool("Open"); taps++) g.Tap("SamFisherLogic");
        Assert.InRange(taps, 1, 59);
        g.Send("SamFisherLogic", "Enable");
        Assert.False(sam.GetBool("Open"));

        g.Tap("Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Job07_DraggingTheSunMovesTheMoonTheOtherWay()
    {
        Game g = new Game().Island();
        Vector3 sun = g.Pos("SUN"), moon = g.Pos("MOON");
        Color noon = g.Get<SpriteRenderer>("SUN").color;
        g.Run("press 100 612", "move 100 576");
        g.Wait(2);
        Assert.Equal(3, g.Pos("SUN").y, 2);
        Assert.Equal(-0.5f, g.Pos("MOON").y, 2);
        g.Run("move 100 100");
        g.Wait(2);
        g.Run("release");
        Assert.Equal(-1, g.Pos("SUN").y, 3);
        Assert.Equal(3.5f, g.Pos("MOON").y, 3);
        Assert.NotEqual(noon, g.Get<SpriteRenderer>("SUN").color);
        Assert.Equal(26, g.Get<SpriteRenderer>("MOON").sortingOrder);

        g.Run("press 100 288", "move 100 720");
        g.Wait(2);
        g.Run("release");
        Assert.Equal(sun.y, g.Pos("SUN").y, 3);
        Assert.Equal(moon.y, g.Pos("MOON").y, 3);
        Assert.Equal(-16, g.Get<SpriteRenderer>("MOON").sortingOrder);
    }

    [Fact]
    public void Job08_AmbientPieces()
    {
        Game g = new Game().Island(() => ProgressLoader.OpenBoat = true);
        Assert.True(g.Get("Boat").activeSelf);
        float clouds = g.Pos("AnimationCamera").x;
        Color shadow = g.Get<SpriteRenderer>("BlackList").color;
        ParticleSystem disco = g.Get<ParticleSystem>("DiscoBallMainMenu");
        g.Wait(0.5f);
        Assert.True(g.Pos("AnimationCamera").x > clouds);
        Assert.NotEqual(shadow, g.Get<SpriteRenderer>("BlackList").color);
        Assert.False(disco.isPlaying);
        g.Wait(5);
        Assert.True(disco.isPlaying);
        g.Wait(1);
        Assert.False(disco.isPlaying);

        g.Arrive(Player.empty);
        Assert.True(g.Get<Animator>("Boat").GetBool("open"));
        Assert.False(StaticVariables.openNewObject);

        Engine.Load(2);
        g.Wait(0.05f);
        string first = g.Get<Text>("_t").text;
        g.Send("ForTextAnimation", "Next");
        g.Wait(0.05f);
        Assert.NotEqual(first, g.Get<Text>("_t").text);

        g.Tap("pumpkin");
        Assert.False(g.Get<Animator>("IconDQ").GetBool("play"));
        DailyQuestPattern.imPassed = true;
        g.Wait(0.05f);
        Assert.True(g.Get<Animator>("IconDQ").GetBool("play"));
    }

    [Fact]
    public void Job09_OutfitsStepToTheNextOwnedItemAndTheCameraFollowsTheHat()
    {
        Game g = new Game().Island();
        Assert.Equal("Default", g.Get<SpriteRenderer>("HatPerson").sprite.name);
        ThingLoader.BuyThing("Santa");
        g.Tap("HatPerson");
        g.Wait(0.05f);
        Assert.Equal("Santa", g.Get<SpriteRenderer>("HatPerson").sprite.name);
        Assert.Contains("<hat>Santa</hat>", g.File("DQ.dat"));
        Assert.True(g.Get<CameraEffects>("Main Camera").snow.isPlaying);
        Assert.False(g.Get<CameraEffects>("Main Camera").rain.isPlaying);

        ThingLoader.BuyThing("Sailor");
        g.Tap("SuitPerson");
        Assert.Equal("Sailor", DQLoader.Suit);
        Assert.Equal("Sailor2", g.Get<SpriteRenderer>("sbody").sprite.name);
        ThingLoader.BuyThing("SnowP");
        g.Tap("HatPenguin");
        Assert.Equal("SnowP", g.Get<SpriteRenderer>("HatPenguin").sprite.name);

        g.Tap("pumpkin");
        g.Wait(0.05f);
        CameraEffects effects = g.Get<CameraEffects>("Main Camera");
        Assert.True(effects.layer.enabled);
        Assert.Equal(effects.pumpkin, effects.layer.color);
    }

    [Fact]
    public void Job10_TheTvCountsWatchedAdsAndOpensOnTheSeventh()
    {
        Game g = new Game().Island();
        Assert.False(g.Get("TV").activeSelf);

        g = g.Restart().Island(() => ProgressLoader.CanSeeTV());
        Assert.Equal("1:4|0/7", g.Get<Text>("Screen").text.Replace("\r\n", "|"));
        g.Wait(1);
        Assert.Equal("1:3|0/7", g.Get<Text>("Screen").text.Replace("\r\n", "|"));
        g.Tap("TV");
        Assert.DoesNotContain("Ad shown", g.Log.ToString());
        for (int i = 1; i <= 7; i++)
        {
            LogicTV.time = 0;
            g.Wait(0.2f);
            g.Tap("TV");
            Assert.Equal(i, ProgressLoader.ClickOnTV());
        }
        Assert.Equal(420, LogicTV.time, 0);
        Assert.True(ProgressLoader.GetBottle(Player.TV));
        g.Wait(0.2f);
        g.Tap("TV");
        Assert.Equal(Player.TV, StaticVariables.player);
        Assert.InRange(Application.loadedLevel, 3, 5);
    }

    [Fact]
    public void Tv_CountdownSecondsRunFrom59To0()
    {
        Game g = new Game().Island(() => ProgressLoader.CanSeeTV());
        LogicTV.time = 420.2f;
        g.Wait(0.1f);
        Assert.Equal("7:0|0/7", g.Get<Text>("Screen").text.Replace("\r\n", "|"));
        g.Wait(0.2f);
        Assert.Equal("6:59|0/7", g.Get<Text>("Screen").text.Replace("\r\n", "|"));
    }
}
