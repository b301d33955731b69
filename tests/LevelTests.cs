/*
 * Checks run physics and level rules by placing the camera and bottle at chosen points and letting
 * the game advance. The distance between the camera and the bottle decides whether a run continues
 * or ends. Assertions read the bottle's position, velocity and volume, the shared StaticVariables
 * state, and the Levels.dat record. The case tests set StaticVariables.upperBoundProbability to
 * 100 or -1 to force a case spawn or stop it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Reads PlayerController's nowBottleVolume field by name through the harness.
    /// </summary>
    static float Volume(Game g) { return Game.Field<float>(g.Get<PlayerController>("Bottle"), "nowBottleVolume"); }

    /// <summary>Puts the camera at x and the bottle at (bottleX, y), as the run and an obstacle would.</summary>
    static void Put(Game g, float cameraX, float bottleX, float y = 0)
    {
        g.Run("put \"Main Camera\" " + cameraX + " 0", "put Bottle " + bottleX + " " + y);
        // The velocity is zeroed so the jump does not carry speed from before and the next frames
        // start from rest.
        g.Get<Rigidbody2D>("Bottle").velocity = Vector2.zero;
    }

    [Fact]
    public void Job16_HoldingLiftsTheBottleAndAPushBackPastTheLineEndsTheRunWithARecord()
    {
        Game g = new Game().Island();
        g.Tap("pumpkin");
        g.Run("press 640 100");
        g.Wait(1);
        float top = g.Pos("Bottle").y;
        // One second of holding must lift the bottle above the upper water line, and positionPB
        // must stay strictly inside 0.01 to 0.99.
        Assert.True(top > StaticVariables.upLine);
        Assert.InRange(StaticVariables.positionPB, 0.01f, 0.99f);
        g.Run("release");
        g.Wait(1.5f);
        Assert.True(g.Pos("Bottle").y < top);

        // A camera-to-bottle gap of 2 keeps the run going, and distance reads 28 for bottle x
        // 28.4.
        Put(g, 30.4f, 28.4f);
        g.Wait(0.05f);
        Assert.Equal(28, StaticVariables.distance);
        Assert.Equal(Screen.Play, StaticVariables.screen);
        // A gap of 4.9 ends the run. The record is 26 for bottle x 25.5, not the 28 reached
        // earlier, and it is saved with the bottle's name.
        Put(g, 30.4f, 25.5f);
        g.Wait(0.05f);
        Assert.Equal(Screen.GameOver, StaticVariables.screen);
        Assert.Equal(26, LevelLoader.RecordDistance());
        Assert.Contains("record=\"26\" bottle=\"pumpkin\"", g.File("Levels.dat"));
    }

    [Fact]
    public void Bottle_ThrustNeedsVolumeTheUpperLineRefillsAndTheLowerLiftsIt()
    {
        Game g = new Game().Island().Play(Player.pumpkin);
        Put(g, 0, -2, 0);
        g.Run("press 640 100");
        // Five seconds of holding drains the volume to zero or below. After that, pressing no
        // longer lifts the bottle, so it falls.
        g.Wait(5);
        Assert.True(Volume(g) <= 0);
        Put(g, 0, -2, 0);
        g.Wait(0.3f);
        Assert.True(g.Get<Rigidbody2D>("Bottle").velocity.y < 0);
        g.Run("release");

        // Above the upper line (0.5) the volume refills; below the lower line (-0.5) the bottle is
        // pushed upward.
        Put(g, 0, -2, 4);
        g.Wait(0.3f);
        Assert.True(Volume(g) > 0);

        Put(g, 0, -2, -3);
        g.Wait(0.3f);
        Assert.True(g.Get<Rigidbody2D>("Bottle").velocity.y > 0);
    }

    [Fact]
    public void Job17_BottleKinds()
    {
        // Seed 2 fixes the random draws, so this run of bottle kinds gives the same result each
        // time.
        Game g = new Game(seed: 2).Island().Play(Player.battery);
        g.Wait(1);
        // The precision argument 1 compares to one decimal place.
        Assert.Equal(0.8f, Volume(g), 1);

        g.Play(Player.Duck);
        Put(g, 0, -2, 2);
        g.Wait(0.05f);
        Assert.Equal(0.3f, g.Get<Rigidbody2D>("Bottle").gravityScale);

        g.Play(Player.cubestandart);
        // Placed at -4.6, this cube comes out near 4.5 at the top.
        Put(g, 0, -2, -4.6f);
        g.Wait(0.05f);
        Assert.Equal(4.5f, g.Pos("Bottle").y, 1);

        g.Play(Player.DiscoBall);
        // A gap of 6 would end a normal run. The disco ball instead logs SAVE and starts the UFO's
        // save animation, and reaches game over only 1.5 seconds later.
        Put(g, 10, 4);
        g.Wait(1);
        Assert.Contains("SAVE", g.Log.ToString());
        Assert.True(g.Get<Animator>("UFO(Clone)").GetBool("save"));
        Assert.Equal(Screen.Play, StaticVariables.screen);
        g.Wait(1.5f);
        Assert.Equal(Screen.GameOver, StaticVariables.screen);
    }

    [Fact]
    public void Portal_WrapsOncePerCrossing()
    {
        Game g = new Game().Island().Play(Player.cubelove);
        Put(g, 0, -2, 4.7f);
        g.Wait(0.02f);
        Assert.Equal(-4.5f, g.Pos("Bottle").y, 1);
        // Put straight back at the bottom edge, it is not wrapped again. It wraps to the top only
        // after it has been moved away to y 0 and crosses again.
        Put(g, 0, -2, -4.7f);
        g.Wait(0.02f);
        Assert.Equal(-4.7f, g.Pos("Bottle").y, 1);
        Put(g, 0, -2, 0);
        g.Wait(0.02f);
        Put(g, 0, -2, -4.7f);
        g.Wait(0.02f);
        Assert.Equal(4.5f, g.Pos("Bottle").y, 1);
    }

    [Fact]
    public void Disco_TheFirstDeathIsAlwaysRescuedAndNoGameOverWhileTheRescueRuns()
    {
        // Seeds 1 to 5 are each checked, so the rescue does not depend on one random sequence.
        // After 1.7 seconds the run is still live and no record has been saved.
        for (int seed = 1; seed <= 5; seed++)
        {
            Game g = new Game(seed: seed).Island().Play(Player.DiscoBall);
            Put(g, 10, 4);
            g.Wait(1.7f);
            Assert.Equal(Screen.Play, StaticVariables.screen);
            Assert.Equal(0, LevelLoader.RecordDistance());
        }
    }

    [Fact]
    public void Job18_WaterLinesAndBlocksThatFloatWithTheirXPinned()
    {
        Game g = new Game().Island().Play(Player.pumpkin);
        // The water lines are asserted at ±0.5, the values the thrust test above relies on.
        Assert.Equal(0.5f, StaticVariables.upLine);
        Assert.Equal(-0.5f, StaticVariables.downLine);
        g.Run("put Block1 4 2");
        g.Get<Rigidbody2D>("Block1").velocity = new Vector2(3, 0);
        // Half a second after being given x speed 3, Block1's x is still 4, while its y only moves
        // within a band.
        g.Wait(0.5f);
        Assert.Equal(4, g.Pos("Block1").x);
        Assert.InRange(g.Pos("Block1").y, -0.6f, 1.9f);

        // With the camera at 28, Block3 is dynamic while Block1 has turned kinematic.
        g.Run("put \"Main Camera\" 28 0");
        g.Wait(0.05f);
        Assert.False(g.Get<Rigidbody2D>("Block3").isKinematic);
        Assert.True(g.Get<Rigidbody2D>("Block1").isKinematic);
        g.Send("Block3", "setFreezeX", true);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX, g.Get<Rigidbody2D>("Block3").constraints);
    }

    [Fact]
    public void Job19_AnOpenedCaseIsRevealedAtGameOverAndItsBottleWaitsOnTheIsland()
    {
        Game g = new Game().Island();
        // 100 makes the case spawn roll succeed. With nothing owned, the case sits at x 20.
        StaticVariables.upperBoundProbability = 100;
        g.Tap("pumpkin");
        Assert.Equal(new Vector3(20, 0, 0), StaticVariables.myCase.position);
        // The bottle reaches the case at x 20 and opens it, drawing Long or Big.
        Put(g, 22, 20);
        g.Wait(0.05f);
        Assert.True(StaticVariables.openNewObject);
        Player prize = StaticVariables.newObject;
        Assert.Contains(prize, new[] { Player.Long, Player.Big });

        Put(g, 22, 17);
        // The wait is capped at 1800 frames of 1/60 s (30 s) while the game-over reveal plays out
        // before the island loads.
        for (int i = 0; i < 60 * 30 && Application.loadedLevel != 1; i++) g.Wait(1 / 60f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(ProgressLoader.GetBottle(prize));
        // Back on the island, the camera is at x -6 and the prize bottle's open animation is
        // running.
        Assert.Equal(-6, g.Pos("Main Camera").x);
        g.Wait(0.05f);
        Assert.True(g.Get<Animator>(prize.ToString()).GetBool("open"));
    }

    [Fact]
    public void Carousel_StopsOnTheOpenedBottlesIconAndTheCaseOpensOnce()
    {
        // With Long and Big owned, the case moves to the next tier's spot at x 60.
        Game g = new Game().Island(() => { ProgressLoader.SetOpenBottle(Player.Long); ProgressLoader.SetOpenBottle(Player.Big); });
        StaticVariables.upperBoundProbability = 100;
        g.Tap("pumpkin");
        Assert.Equal(new Vector3(60, 0, 0), StaticVariables.myCase.position);
        // Crossing the case, moving back past it and crossing again must log OPEN CASE only once.
        Put(g, 62, 60);
        g.Wait(0.05f);
        Put(g, 70, 68);
        g.Wait(0.05f);
        Put(g, 62, 60);
        g.Wait(0.05f);
        Assert.Single(g.Log.ToString().Split('\n'), l => l.StartsWith("GA event: OPEN CASE"));

        Put(g, 62, 57);
        g.Wait(1);
        CaseIcon[] icons = g.Get<CaseManager>("CaseManager").prefabsIconCase;
        // Every carousel icon must be playing during the reveal and stopped once the state reaches
        // End. The opened bottle's icon stops within 0.1 of the center marker's x.
        Assert.All(icons, icon => Assert.True(Game.Field<bool>(icon, "play")));
        for (int i = 0; i < 60 * 30 && CaseManager.cState != CarouselState.End; i++) g.Wait(1 / 60f);
        Assert.All(icons, icon => Assert.False(Game.Field<bool>(icon, "play")));
        Assert.Equal(CarouselState.End, CaseManager.cState);
        Assert.Equal(g.Pos("center").x, g.Pos("Icon" + StaticVariables.newObject).x, 1);
        Assert.True(ProgressLoader.GetBottle(StaticVariables.newObject));
    }

    [Theory]
    [InlineData(new Player[0], 20)]
    [InlineData(new[] { Player.Long, Player.Big }, 60)]
    [InlineData(new[] { Player.Long, Player.Big, Player.Coconut, Player.Mine, Player.Duck, Player.Volleyball }, 100)]
    [InlineData(new[] { Player.Long, Player.Big, Player.Coconut, Player.Mine, Player.Duck, Player.Volleyball, Player.DiscoBall, Player.Radio, Player.Acorn }, 170)]
    public void Cases_HoldAMissingBottleOfTheCurrentTier(Player[] owned, int spot)
    {
        Game g = new Game().Island(() =>
        {
            foreach (Player p in owned) ProgressLoader.SetOpenBottle(p);
            // NowClassCase is called once per owned bottle, and the progress is then saved. Each
            // row pairs the owned set with the case x expected for that tier: 20, 60, 100 or 170.
            foreach (Player p in owned) ProgressLoader.NowClassCase();
            ProgressLoader.Save();
        });
        StaticVariables.upperBoundProbability = 100;
        g.Tap("pumpkin");
        Assert.Equal(spot, StaticVariables.myCase.position.x);
        Put(g, spot + 2, spot);
        g.Wait(0.05f);
        Assert.DoesNotContain(StaticVariables.newObject, owned);
        Assert.False(ProgressLoader.GetBottle(StaticVariables.newObject));
    }

    [Fact]
    public void Cases_NoneSpawnsWhenTheTierIsOwnedOrTheRollFails()
    {
        Player[] all = { Player.Long, Player.Big, Player.Coconut, Player.Mine, Player.Duck, Player.Volleyball, Player.DiscoBall,
            Player.Radio, Player.Acorn, Player.Fridge, Player.OldOldWine, Player.BeachBall };
        Game g = new Game().Island(() => { foreach (Player p in all) ProgressLoader.SetOpenBottle(p); });
        StaticVariables.upperBoundProbability = 100;
        g.Tap("pumpkin");
        // With all twelve tier bottles owned, no case spawns, and tryWitoutCase stays 0.
        Assert.Null(StaticVariables.myCase);
        Assert.Equal(0, StaticVariables.tryWitoutCase);

        // A bound of -1 makes the roll fail, so no case spawns and tryWitoutCase counts 1 missed
        // try.
        StaticVariables.upperBoundProbability = -1;
        g.Play(Player.pumpkin);
        Assert.Null(StaticVariables.myCase);
        Assert.Equal(1, StaticVariables.tryWitoutCase);
    }
}
