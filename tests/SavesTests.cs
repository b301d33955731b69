/*
 * Sets bottle, TV and tutorial progress, a level record, a bought hat, money, the worn hat and the
 * current quests through their loaders, restarts the game, then checks that each value reads back
 * unchanged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SavesTests
{
    [Fact]
    public void Job20_EachLoaderSurvivesARestart()
    {
        Game g = new Game().Island();
        ProgressLoader.SetOpenBottle(Player.Long);
        ProgressLoader.OneClickOnTV();
        Engine.Load(3);
        LevelLoader.NewRecord(42, Player.Long);
        ThingLoader.BuyThing("Santa");
        DQLoader.AddMoney(10);
        DQLoader.Hat = "Santa";
        // The quest names are captured before the restart so the same three quests can be compared
        // after it.
        string[] quests = { DQLoader.Q1.dqName, DQLoader.Q2.dqName, DQLoader.Q3.dqName };

        g = g.Restart().Island();
        // Level 3 was loaded before the restart, yet the restarted game is expected on level 1.
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(ProgressLoader.GetBottle(Player.Long));
        Assert.True(ProgressLoader.GetTutorial());
        Assert.Equal(1, ProgressLoader.ClickOnTV());
        Assert.Equal(42, LevelLoader.RecordDistance(3));
        Assert.True(ThingLoader.OpenThing(TypeThing.Hat, "Santa"));
        Assert.Equal(13, DQLoader.MyMoney);
        Assert.Equal("Santa", DQLoader.Hat);
        Assert.Equal(quests, new[] { DQLoader.Q1.dqName, DQLoader.Q2.dqName, DQLoader.Q3.dqName });
    }
}
