/*
 * Plays short sessions through the host and checks the credits scene, the CSV named after the
 * code, the ambient sound timer and the wall order.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SessionTests
{
    [Fact]
    public void ShortSessionPicksAMushroomAndEndsOnTheCreditsWithItsCsvLog()
    {
        Game.Start();
        Game.EnterWorld();
        Game.Run("key LeftShift+I", "mouse 312 584", "press", "frames 40", "release", "frames 600");
        for (int press = 0; press < 6; press++)
        {
            Game.Run("key O");
        }
        Assert.Equal(1f, SoundController.Instance.volume);
        Game.Run("mouse 592 384", "press", "frames 120", "release", "frames 1");

        Assert.Equal("credits", Application.loadedLevelName);
        Dictionary<string, string> csv = Game.Csv(Assert.Single(Directory.GetFiles(".", "ABC12_*.csv")));
        Assert.Equal("ABC12", csv["CODE"]);
        Assert.Equal("Text und Mimik", csv["Studienversion"]);
        Assert.Equal("2", csv["total_Mushrooms"]);
        Assert.Equal("1", csv["collected_Mushrooms"]);
        Assert.Equal("00:00:00", csv["Timestamp_BeginneMitSpiel"]);
        Game.Run("send Credits EndGame");
        // EndGame only raises the host's quit request, which the test reads instead of exiting.
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void BirdsWaitWhileTheIntroductionHoldsThePlayer()
    {
        Game.Start();
        Game.EnterWorld();
        AmbientSounds birds = Game.Object("AmbientSounds").GetComponent<AmbientSounds>();
        float counter = birds.counter;

        Game.Run("frames 120");
        // The bird counter stands still for 120 frames while the introduction holds the player,
        // and starts counting down after LeftShift+I.
        Assert.Equal(counter, birds.counter);
        Game.Run("key LeftShift+I", "frames 30");
        Assert.True(birds.counter < counter);
    }

    [Fact]
    public void WallsOpenStepByStepAsLessonsAndDuelsAreCounted()
    {
        Game.Start();
        Game.EnterWorld();
        WallManager walls = WallManager.Instance;
        string[] names = { "WallLeft", "WallUp", "WallRight", "WallLast" };
        uint[,] counts = { { 1, 0 }, { 1, 1 }, { 2, 1 }, { 2, 2 } };

        for (int step = 0; step < names.Length; step++)
        {
            walls.lessons_learned = counts[step, 0];
            walls.fights_fought = counts[step, 1];
            walls.UpdateWalls();
            // At each step exactly one of the four walls is inactive. Opening the next wall leaves
            // the earlier one active again.
            Assert.Equal(names[step], Assert.Single(names, name => !Game.Object(name).activeSelf));
        }
    }
}
