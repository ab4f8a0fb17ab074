/*
 * Checks the scripts' rules by calling their decision methods and trigger handlers directly with
 * tables of inputs. After each row it reads the statics, UI texts and active objects they set.
 * Short Run calls let the scenes start, and longer ones wait out timed effects between rows.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules and branches that play rests on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void StageGradeBandsRunFromEToSPlusWithTheirClimaxLetters()
    {
        EngineHost.Load("TheLab2");
        Run(0.05);
        StageScript stage = Find<StageScript>();
        PlayerScript player = Find<PlayerScript>();
        // Slot 0 stands for grade level -1, where no letter is active, so letters[level + 1] is
        // the single climax letter expected; level 5 (S+), for example, picks CF.
        GameObject[] letters = { null, player.CE, player.CD, player.CC, player.CB, player.CA, player.CF };
        (float mplp, float level, string text)[] bands =
        {
            (0, -1, "Grade E"), (0.5f, 0, "Grade D"), (299, 0, "Grade D"), (300, 1, "Grade C"), (419, 1, "Grade C"),
            (420, 2, "Grade B"), (570, 3, "Grade A"), (700, 4, "Grade S"), (819, 4, "Grade S"), (820, 5, "Grade S+"),
        };
        // The rows sit on band edges (299 D and 300 C, 419 C and 420 B, 819 S and 820 S+), so each
        // lower bound belongs to the higher band, while 0 is E and 0.5 already D.
        foreach ((float mplp, float level, string text) in bands)
        {
            stage.MPlp = mplp;
            stage.GradeLevelVoid();
            player.ClimaxPanelVoid();
            Assert.Equal((level, text), (StageScript.GradeLevel, stage.GradeLevelText.text));
            Assert.Equal(letters[(int)level + 1], letters.SingleOrDefault(letter => letter != null && letter.activeSelf));
        }
    }

    [Fact]
    public void StageMaxValueSetsTheLevelAndTheNextScene()
    {
        (float maxValue, float level, string next)[] stages =
        {
            (28, 1, "TheLab2"), (40, 2, "TheLab3"), (58, 3, "TheLab4"), (85, 4, "TheLab5"), (99, 5, "CreditScene"), (15, 5, "Menu"),
        };
        foreach ((float maxValue, float level, string next) in stages)
        {
            // Menu is queued before LoadStageVoid runs on the TheLab5 stage. A max value that
            // picks a stage replaces that request on the next Frame, while 15 leaves Menu to load
            // and OnLevel at 5.
            EngineHost.Load("TheLab5");
            SceneManager.LoadScene("Menu");
            StageScript stage = Find<StageScript>();
            stage.maxValue = maxValue;
            stage.ShowLevelVoid();
            stage.LoadStageVoid();
            EngineHost.Frame();
            Assert.Equal((level, next), (StageScript.OnLevel, Scene));
        }
    }

    [Fact]
    public void TrialGradeIsEUpToZeroAndAAboveAndItsLevelComesFromMaxValue()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.05);
        StageTrialScript stage = Find<StageTrialScript>();
        PlayerScript player = Find<PlayerScript>();
        // 0 is still E, so only MPlp above 0 gives A, and 1000 shows there is no higher trial
        // band.
        foreach ((float mplp, float level, string text) in new[] { (0f, -1f, "Grade E"), (999f, 0f, "Grade A"), (1000f, 0f, "Grade A") })
        {
            stage.MPlp = mplp;
            stage.GradeLevelVoid();
            Assert.Equal((level, text), (StageTrialScript.GradeLevel, stage.GradeLevelText.text));
        }
        // After a run with MPlp at 5, the climax panel text has followed the stage's grade.
        stage.MPlp = 5;
        Run(0.05);
        Assert.Equal("Grade A", player.GradeTextClimaxPanel.text);

        // 28 and 99 give levels 1 and 5, as in the full stage, while 15 and 16 give 0.
        foreach ((float maxValue, float level) in new[] { (28f, 1f), (99f, 5f), (15f, 0f), (16f, 0f) })
        {
            stage.maxValue = maxValue;
            stage.ShowLevelVoid();
            Assert.Equal(level, StageTrialScript.OnLevel);
        }
    }

    [Fact]
    public void EachBankAndIndexTintsThePlayerAndTheSelectionWraps()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.05);
        PlayerScript player = Find<PlayerScript>();
        (float bank, float index, Color color)[] tints =
        {
            (0, 0, new Color(1f, 0f, 0f, 1f)), (0, 1, new Color(0.41568628f, 0f, 0f, 1f)),
            (0, 2, new Color(0.05882353f, 0.44705883f, 0.039215688f, 1f)), (0, 3, new Color(0.08627451f, 0.12941177f, 0.62352943f, 1f)),
            (0, 4, new Color(0.9725490f, 0.7294118f, 0.043137256f, 1f)), (1, 0, new Color(0.61960787f, 0.827451f, 0.8666667f, 1f)),
            (1, 1, new Color(0.6901961f, 0.9254902f, 0.42352942f, 1f)), (1, 2, new Color(0.43529412f, 0.16078432f, 0.5568628f, 1f)),
            (1, 3, new Color(1f, 0.38039216f, 0f, 1f)), (1, 4, new Color(1f, 0.38039216f, 0f, 1f)),
        };
        // Each pair is set directly and PlayerColor is called by hand. Bank 1 indexes 3 and 4 give
        // the same colour.
        foreach ((float bank, float index, Color color) in tints)
        {
            (player.Colors, player.SelectedColor) = (bank, index);
            player.PlayerColor();
            Assert.Equal(color, player.spriteRenderer.color);
        }

        // Wrapping works as follows: c at bank 0 index 4 returns to index 0, v at bank 1 index 3
        // returns to 0, and v from bank 0 index 4 moves to bank 1 index 0.
        foreach ((float bank, float index, string key, float newBank) in new[] { (0f, 4f, "c", 0f), (1f, 3f, "v", 1f), (0f, 4f, "v", 1f) })
        {
            (player.Colors, player.SelectedColor) = (bank, index);
            Press(key);
            Assert.Equal((newBank, 0f), (player.Colors, player.SelectedColor));
        }
    }

    [Fact]
    public void EachChoiceSpawnsItsOwnShotAndSAndVStayLockedBelowTheirLevel()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.05);
        PlayerScript player = Find<PlayerScript>();
        (float bank, float index, string shot)[] choices =
        {
            (0, 4, "AttackP"), (0, 0, "AttackT"), (0, 3, "AttackC"),
            (1, 0, "BulletCian"), (1, 1, "BulletLima"), (1, 2, "BulletViolet"), (1, 3, "BulletOrange"),
        };
        // SpawnBulletVoid reads Colors and SelectedColor, and the logged "(Clone) created" line
        // names the prefab it spawned.
        foreach ((float bank, float index, string shot) in choices)
        {
            (player.Colors, player.SelectedColor) = (bank, index);
            player.SpawnBulletVoid();
            Assert.Contains(shot + "(Clone) created", Log);
        }

        // Bank 0 indexes 1 and 2 spawn nothing while AttackSLevel and AttackVLevel are at the 0
        // that GameTest's reset leaves.
        foreach ((float index, string shot) in new[] { (1f, "AttackS"), (2f, "AttackV") })
        {
            (player.Colors, player.SelectedColor) = (0, index);
            player.SpawnBulletVoid();
            Assert.DoesNotContain(shot, Log);
        }
        // SelectedColor is still 2 from the loop, so the first call fires V and the second, at
        // index 1, fires S.
        PlayerScript.AttackSLevel = 1;
        PlayerScript.AttackVLevel = 1;
        player.SpawnBulletVoid();
        player.SelectedColor = 1;
        player.SpawnBulletVoid();
        Assert.Contains("AttackS(Clone) created", Log);
        Assert.Contains("AttackV(Clone) created", Log);
    }

    [Fact]
    public void AwardsAddOneTwoOrFivePointsAndTwiceThatInThePWindow()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.05);
        // Award 3 gives 5 points rather than 3, and AddDoubleExp 1 doubles each award.
        foreach ((float award, float points) in new[] { (1f, 1f), (2f, 2f), (3f, 5f) })
        {
            foreach (float doubled in new[] { 0f, 1f })
            {
                PlayerScript.AddDoubleExp = doubled;
                PlayerScript.Score = 0;
                PlayerScript.AddExp = award;
                // Frames run until the award lands, and then 0.2 s more, so an award counted twice
                // would fail the check.
                while (PlayerScript.Score == 0)
                {
                    EngineHost.Frame();
                }
                Run(0.2);
                Assert.Equal(points * (1 + doubled), PlayerScript.Score);
            }
        }
    }

    [Fact]
    public void ScoreThresholdsSetTheAttackLevelsAndTheTrialCapsTheScore()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.05);
        PlayerScript player = Find<PlayerScript>();
        // S and V start at -1 so that rows below their thresholds show the level left unchanged.
        PlayerScript.AttackSLevel = -1;
        PlayerScript.AttackVLevel = -1;
        (float score, float t, float s, float v)[] levels =
        {
            (19, 0, -1, -1), (20, 1, -1, -1), (25, 1, 1, -1), (35, 2, 1, -1), (50, 3, 1, -1), (55, 3, 2, -1),
            (75, 4, 2, -1), (90, 5, 2, -1), (105, 5, 3, -1), (120, 5, 3, 1), (180, 5, 3, 2), (220, 5, 3, 3),
        };
        // The rows climb, and each level is the highest threshold reached: T at 20, 35, 50, 75 and
        // 90, S at 25, 55 and 105, and V at 120, 180 and 220.
        foreach ((float score, float t, float s, float v) in levels)
        {
            PlayerScript.Score = score;
            player.UpgradeAttachment0();
            Assert.Equal((t, s, v), (PlayerScript.AttackTLevel, PlayerScript.AttackSLevel, PlayerScript.AttackVLevel));
        }

        // In the running trial, 1500 is capped to 999 with T level 2. Dropping the score to 10
        // then leaves T at 2.
        PlayerScript.Score = 1500;
        Run(0.05);
        Assert.Equal((999f, 2f), (PlayerScript.Score, PlayerScript.AttackTLevel));
        PlayerScript.Score = 10;
        Run(0.05);
        Assert.Equal(2f, PlayerScript.AttackTLevel);
    }

    [Fact]
    public void TAndCHitsNeedEnergyAndPHitsOnlyTheirCooldown()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.05);
        ModelATrialScript model = Find<ModelATrialScript>();
        // With BS at 0 a T hit changes nothing, and at BS 3 a C hit changes nothing either. At BS
        // 4 a C hit counts.
        model.OnTriggerEnter2D(Shot("AttackT"));
        ModelATrialScript.BS = 3;
        model.OnTriggerEnter2D(Shot("AttackC"));
        Assert.Equal((0f, 0f), (ModelATrialScript.ModelOnHG, model.Hit));

        ModelATrialScript.BS = 4;
        model.OnTriggerEnter2D(Shot("AttackC"));
        Assert.Equal((1f, 1f), (ModelATrialScript.ModelOnHG, model.Hit));
        // A T hit right after leaves Hit at 1.
        model.OnTriggerEnter2D(Shot("AttackT"));
        Assert.Equal(1f, model.Hit);

        // A P hit needs no energy and opens the double-experience window with AttackP at 5. A
        // second P hit during the window leaves AttackP at 5.
        model.OnTriggerEnter2D(Shot("AttackP"));
        Assert.Equal((1f, 1f, 5f), (PlayerScript.AddDoubleExp, StageTrialScript.OnAP, model.AttackP));
        model.OnTriggerEnter2D(Shot("AttackP"));
        Assert.Equal(5f, model.AttackP);
        Assert.Contains("ParticleP(Clone) created", Log);
        // By 6.2 s the window has closed and AttackP is back to 2.
        Run(6.2);
        Assert.Equal((0f, 0f, 2f), (PlayerScript.AddDoubleExp, StageTrialScript.OnAP, model.AttackP));
    }

    [Fact]
    public void HitsGiveExperienceAndEnergyByTheEnergyTier()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.05);
        // A maxValue of 1000 keeps every BSAmount in the table below the stage's max value.
        Find<StageTrialScript>().maxValue = 1000;
        ModelATrialScript model = Find<ModelATrialScript>();
        (string tag, float before, float exp, float after)[] tiers =
        {
            ("AttackT", 4, 1, 4), ("AttackT", 5, 2, 6), ("AttackT", 15, 2, 16), ("AttackT", 16, 0, 18), ("AttackT", 20, 3, 25),
            ("AttackC", 16, 0, 17), ("AttackC", 20, 3, 22), ("AttackP", 15, 0, 17), ("AttackP", 16, 0, 19),
        };
        // Worked from the rows, a T hit at 4 adds no energy and 1 exp, at 5 or 15 it adds 1 energy
        // and 2 exp, at 16 it adds 2 energy and no exp, and at 20 it adds 5 energy and 3 exp. A C
        // hit adds 1 energy at 16 and 2 at 20, and a P hit adds 2 at 15 and 3 at 16, neither with
        // exp. The stage's BSAmount must match the model's.
        foreach ((string tag, float before, float exp, float after) in tiers)
        {
            ModelATrialScript.BS = 4;
            ModelATrialScript.BSAmount = before;
            PlayerScript.AddExp = 0;
            model.OnTriggerEnter2D(Shot(tag));
            Assert.Equal((exp, after, after), (PlayerScript.AddExp, ModelATrialScript.BSAmount, StageTrialScript.BSAmount));
            // 6.5 s between rows outlasts the 6.2 s after which a P hit's effects were seen to end
            // above.
            Run(6.5);
        }
    }

    [Fact]
    public void TheExitFadeStepsTheCoverInHoldsItASecondAndHidesIt()
    {
        EngineHost.Load("TrialIntro");
        Run(0.05);
        TransitionScript.ExitPanel = 1;
        Run(0.7);
        // Only the alpha of each logged colour change is kept, as the host's Number prints it.
        string[] alphas = Regex.Matches(Log, @"TransitionImage colour RGBA\([\d.]+, [\d.]+, [\d.]+, ([\d.]+)\)").Select(match => match.Groups[1].Value).ToArray();
        Assert.Equal(new[] { "0", "0.196", "0.353", "0.529", "0.725", "1" }, alphas);
        Assert.Equal((true, 1f), (Find<TransitionScript>().TransitionImage.activeSelf, PlayerScript.ToEvent));
        // After a hold of about a second the cover hides and ToEvent returns to 0.
        Run(1.1);
        Assert.Equal((false, 0f), (Find<TransitionScript>().TransitionImage.activeSelf, PlayerScript.ToEvent));
    }

    [Fact]
    public void AFullStageClearSavesShowsTheClimaxAndLoadsTheNextStageButStageFiveSavesNothing()
    {
        EngineHost.Load("TheLab2");
        Run(0.05);
        // An energy of 40 reaches TheLab2's clear.
        StageScript.BSAmount = 40;
        Run(0.3);
        // One clear sequence: GameStatusScript saves on each step of its own 0.05 s hold.
        Assert.Equal(3, Regex.Matches(Log, "saving").Count);
        Assert.True(File.Exists(SaveFile));
        Assert.True(Find<PlayerScript>().PanelClimax.activeSelf);
        // 3.6 s more carries the climax through to TheLab3.
        Run(3.6);
        Assert.Equal("TheLab3", Scene);

        // The file is deleted first, so its absence afterwards shows that stage five wrote none.
        File.Delete(SaveFile);
        EngineHost.Load("TheLab5");
        Run(0.05);
        // 99 clears stage five, which goes to the credits instead of another stage.
        StageScript.BSAmount = 99;
        Run(3.9);
        Assert.Equal("CreditScene", Scene);
        Assert.False(File.Exists(SaveFile));
    }

    [Fact]
    public void GameStatusSavesAndLoadsOnRequestAndStaysSingleThroughSceneLoads()
    {
        EngineHost.Load("TheLab2");
        Run(0.05);
        PlayerScript.Score = 33;
        // SaveGame 1 saves PlayerScript.Score. LoadGame then reads it back into the zeroed status,
        // giving 33 and level 2, and both request flags return to 0.
        GameStatusScript.SaveGame = 1;
        Run(0.2);
        GameStatusScript.Score = 0;
        GameStatusScript.LoadGame = 1;
        Run(0.2);
        Assert.Equal((33f, 2f, 0f, 0f), (GameStatusScript.Score, GameStatusScript.OnLevel, GameStatusScript.SaveGame, GameStatusScript.LoadGame));

        // After TheLab3 loads, the first GameStatus object is still the one found and the new copy
        // is destroyed.
        GameStatusScript first = Find<GameStatusScript>();
        SceneManager.LoadScene("TheLab3");
        Run(0.05);
        Assert.Same(first, Find<GameStatusScript>());
        Assert.Contains("GameStatus destroyed", Log);
    }

    /// <summary>
    /// A bare object with the shot's tag and a BoxCollider2D is all that the trigger handlers are
    /// given here.
    /// </summary>
    private static Collider2D Shot(string tag)
    {
        return new GameObject(tag) { tag = tag }.AddComponent<BoxCollider2D>();
    }
}
