/*
 * Plays duels against the first enemy through the host's scripted input, then calls the symbol
 * picker directly. Each Round forces the fight into Defend, enables drawing, optionally draws one
 * template stroke and waits 310 frames for the round to end. The checks cover the session log, the
 * wrong-symbol tally and the player's state afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DuelTests
{
    static FightController WalkIntoTheFirstEnemy()
    {
        Game.Start();
        Game.EnterWorld();
        Game.Run("key LeftShift+I", "mouse 712 584", "press", "frames 60", "release");
        return Game.Object("FightController").GetComponent<FightController>();
    }

    static void Round(string drawn)
    {
        Game.Run("state FightController Defend", "send FightController EnableDraw");
        if (drawn != null)
        {
            // A null symbol skips drawing, so the round ends with no answer; the lost-duel test
            // relies on this.
            Game.Run(Strokes.Command(drawn));
        }
        Game.Run("frames 310");
    }

    [Fact]
    public void DuelWonWithOneWrongRoundLogsTheResultAndTheRounds()
    {
        FightController fight = WalkIntoTheFirstEnemy();

        Round(fight.currentFightHiragana.name == "I" ? "U" : "I");
        for (int right = 0; right < SETTINGS.ENEMYMAXHEALTH; right++)
        {
            Round(fight.currentFightHiragana.name);
        }

        Dictionary<string, string> log = Game.Log();
        Assert.Equal("1", log["FirstFightResult"]);
        // Eight rounds is the one wrong round plus the ENEMYMAXHEALTH right ones.
        Assert.Equal("8", log["FirstFightRounds"]);
        // The one wrong answer leaves a single tally entry with a count of 1.
        Assert.Equal(1u, Assert.Single(fight.HiraganaWrong.Values));
    }

    [Fact]
    public void DuelLostLogsResultZeroAndLeavesThePlayerHealedAndFree()
    {
        WalkIntoTheFirstEnemy();

        for (int empty = 0; empty < SETTINGS.PLAYERMAXHEALTH; empty++)
        {
            Round(null);
        }

        Dictionary<string, string> log = Game.Log();
        Assert.Equal("0", log["FirstFightResult"]);
        // Each empty round counts, so the total equals PLAYERMAXHEALTH rounds.
        Assert.Equal("7", log["FirstFightRounds"]);
        PlayerController player = Game.Object("Player").GetComponent<PlayerController>();
        Assert.Equal(SETTINGS.PLAYERMAXHEALTH, player.GetPlayerHealth());
        Assert.True(player.GetComponent<PlayerMovement>().canMove);
    }

    [Fact]
    public void NextSymbolIsNeverTheOneJustAskedAndAnEnemyWithoutSymbolsAsksNone()
    {
        Game.Start();
        FightController fight = new GameObject("Fight").AddComponent<FightController>();
        EnemyController enemy = new GameObject("Enemy").AddComponent<EnemyController>();

        Hiramon.Hiragana previous = fight.SelectRandomHiragana(null, enemy.GetEnemyHiraganas());
        for (int pick = 0; pick < 20; pick++)
        {
            Hiramon.Hiragana next = fight.SelectRandomHiragana(previous, enemy.GetEnemyHiraganas());
            Assert.NotEqual(previous.name, next.name);
            previous = next;
        }
        List<Hiramon.Hiragana> one = new List<Hiramon.Hiragana> { new Hiramon.Hiragana(previous.name, previous.symbol) };
        // Runs on a background thread so a picker that never returns, when its only candidate
        // equals the previous symbol, fails the two-second Join instead of hanging the run. Only
        // the return is checked, not the result.
        System.Threading.Thread single = new System.Threading.Thread(() => fight.SelectRandomHiragana(previous, one)) { IsBackground = true };
        single.Start();
        Assert.True(single.Join(2000));
        // The type is changed after construction because GetEnemyHiraganas is called afresh for
        // the last pick.
        enemy.enemyType = EnemyController.EnemyType.ANYENEMY;
        Assert.Null(fight.SelectRandomHiragana(previous, enemy.GetEnemyHiraganas()));
    }
}
