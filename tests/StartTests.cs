/*
 * Checks that the player cannot walk while the introduction is up, walks once it is destroyed, and
 * that a reloaded world still logs two mushrooms.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GameStartsInTheWorldAndThePlayerWalksOnceTheIntroductionIsGone()
    {
        Game.Start();
        Game.EnterWorld();
        Game.Run("frames 40", "mouse 512 700", "press", "frames 30");
        Assert.Equal("world", Application.loadedLevelName);
        // Held input during the introduction leaves the player at z 0.
        Assert.Equal(0f, Game.Object("Player").transform.position.z);

        Game.Run("release", "send Introduction DestroyIntroduction", "frames 2", "press", "frames 30", "release");

        // Two frames after the introduction is destroyed, the same press moves the player past z
        // 2.
        Assert.True(Game.Object("Player").transform.position.z > 2);
        Assert.False(Game.Object("Introduction").activeSelf);

        Game.Run("send SceneManager LoadMainScene", "frames 40", "send SceneManager LoadCreditsScene");
        Assert.Equal("2", Game.Log()["total_Mushrooms"]);
    }
}
