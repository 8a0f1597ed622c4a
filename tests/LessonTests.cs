/*
 * Walks to the teacher, starts lesson A and draws one wrong symbol before three right ones, each
 * confirmed with Return. It then checks that the log counts all four tries and that the first wall
 * opens after the goodbye.
 */
using System.Collections.Generic;
using Xunit;

public class LessonTests
{
    [Fact]
    public void SenseiTeachesASymbolCountsItsTriesAndOpensTheFirstWall()
    {
        Game.Start();
        Game.EnterWorld();
        Game.Run("key LeftShift+I", "mouse 512 700", "press", "frames 60", "release");
        Game.Run("send LearnController SetFirstLearnFirst", "send LearnController LearnA");

        Game.Run(Strokes.Command("I"), "key Return");
        for (int right = 0; right < 3; right++)
        {
            Game.Run(Strokes.Command("A"), "key Return");
        }
        Game.Run("frames 1");
        // After one frame the check panel holds no child objects.
        Assert.Equal(0, Game.Object("CheckPanel").transform.childCount);
        Game.Run("send LearnController LearnGoodBye", "send SceneManager LoadCreditsScene");

        Dictionary<string, string> log = Game.Log();
        Assert.Equal("4", log["learn_A"]);
        Assert.False(Game.Object("WallLeft").activeSelf);
        Assert.True(Game.Object("Player").GetComponent<PlayerMovement>().canMove);
    }
}
