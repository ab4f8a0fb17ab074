using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>What a player does and sees, through the example's scenes as a player would run them.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void BootShowsTheAdvisoryThenTheIntroWhichFadesIntoTheTrialMenu()
    {
        EngineHost.Load("Advisory");
        // Run(2.45) and then Run(0.1) bracket the hand-off. The Advisory scene must still be up at
        // 2.45 s and TrialIntro loaded by 2.55 s.
        Run(2.45);
        Assert.Equal("Advisory", Scene);
        Run(0.1);
        Assert.Equal("TrialIntro", Scene);
        // About 2.3 s into the intro the transition cover has been shown, and 1.4 s later the
        // trial menu is in.
        Run(2.3);
        Assert.Contains("TransitionImage shown", Log);
        Run(1.4);
        Assert.Equal("MenuTrial", Scene);
    }

    [Fact]
    public void TheTrialMenuStartsAFreshTrialAfterFiveSeconds()
    {
        // Non-zero values set before the load let the test see the trial start reset Score and
        // OnLevel to 0 and set MusicVolume to 0.25.
        GameStatusScript.Score = 30;
        GameStatusScript.OnLevel = 2;
        GameStatusScript.MusicVolume = 1;
        EngineHost.Load("MenuTrial");
        // At 4.9 s the menu and the score are untouched, and the extra 0.2 s crosses the
        // five-second mark.
        Run(4.9);
        Assert.Equal(("MenuTrial", 30f), (Scene, GameStatusScript.Score));
        Run(0.2);
        Assert.Equal(("TheLabTrial", 0f, 0f, 0.25f), (Scene, GameStatusScript.Score, GameStatusScript.OnLevel, GameStatusScript.MusicVolume));
    }

    [Fact]
    public void ArrowsTurnThePlayerOnceEveryTenthOfASecond()
    {
        EngineHost.Load("TheLabTrial");
        // The first 0.1 s lets the scene run its opening frames before the player is looked up and
        // keys are sent.
        Run(0.1);
        PlayerScript player = Find<PlayerScript>();
        Press("left");
        // Left gives faceDirection 1 and moves the bullet spawn point onto spawnC.
        Assert.Equal(1f, PlayerScript.faceDirection);
        Assert.Equal(player.spawnC.position, player.spawnBullet.position);
        Assert.Contains("Player animator Left true", Log);

        // Down and then right, 0.08 s in all, end on faceDirection 2. This stays within the tenth
        // of a second that the test name puts between turns.
        EngineHost.Hold("down", 0.03f);
        Run(0.03);
        EngineHost.Hold("right", 0.03f);
        Run(0.05);
        Assert.Equal(2f, PlayerScript.faceDirection);
    }

    [Fact]
    public void CVAndBPickTheAttackAndMoveTheSelector()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.1);
        PlayerScript player = Find<PlayerScript>();
        // The three presses run in order from the start state (0, 0), so each expected tuple
        // builds on the one before.
        Press("c");
        Assert.Equal((0f, 1f, player.CuadroSelectPosB.position), (player.Colors, player.SelectedColor, player.CuadroSelect.position));
        Press("v");
        Assert.Equal((1f, 2f, player.CuadroSelectPosH.position), (player.Colors, player.SelectedColor, player.CuadroSelect.position));
        Press("b");
        Assert.Equal((0f, 4f, player.CuadroSelectPosE.position), (player.Colors, player.SelectedColor, player.CuadroSelect.position));
    }

    [Fact]
    public void XFiresTheChosenShotTheFacingWayUntilItMeetsTheModelOrTwoSecondsPass()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.1);
        // Facing left, the T shot spawns one unit left of the origin and is destroyed within 0.1 s
        // on meeting the model.
        Press("left");
        Press("x");
        Run(0.1);
        Assert.Contains("AttackT(Clone) created at (-1, 0, 0)", Log);
        Assert.Contains("AttackT(Clone) destroyed", Log);

        // Facing up, the shot meets nothing. At 1.7 s after firing (0.2 s in Press plus 1.5 s)
        // only the first destroy is logged, and by 2.2 s the two-second life has ended the second
        // shot.
        Run(0.5);
        Press("up");
        Press("x");
        Run(1.5);
        Assert.Single(Regex.Matches(Log, "AttackT\\(Clone\\) destroyed"));
        Run(0.5);
        Assert.Equal(2, Regex.Matches(Log, "AttackT\\(Clone\\) destroyed").Count);
    }

    [Fact]
    public void ZShowsTheAttackArtWhichFadesAfterTwoSecondsAndGivesTheModelEnergy()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.1);
        PlayerScript player = Find<PlayerScript>();
        // One z press shows the T art and sets the model's BS energy to 2.
        Press("z");
        Assert.True(player.TPrefab.activeSelf);
        Assert.Equal(2f, ModelATrialScript.BS);
        // Press's 0.2 s plus 2.3 s is 2.5 s, when the art is still active but at alpha 0. About
        // 0.2 s later it is hidden.
        Run(2.3);
        Assert.Equal((true, 0f), (player.TPrefab.activeSelf, player.TSprite.color.a));
        Run(0.2);
        Assert.False(player.TPrefab.activeSelf);

        // At AttackSLevel 1, c moves from index 0 to index 1, the S choice, and z then raises BS
        // from 2 to 3.
        PlayerScript.AttackSLevel = 1;
        Run(0.5);
        Press("c");
        Press("z");
        Assert.True(player.SPrefab.activeSelf);
        Assert.Equal(3f, ModelATrialScript.BS);
    }

    [Fact]
    public void ShotsHitTheModelOnlyOnceItHasEnergy()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.1);
        PlayerScript player = Find<PlayerScript>();
        ModelATrialScript model = Find<ModelATrialScript>();
        Press("left");
        // Before any z press the model has no energy, so the shot scores nothing and AttackTA
        // stays hidden.
        Press("x");
        Run(0.3);
        Assert.Equal((0f, false), (PlayerScript.Score, model.AttackTA.activeSelf));

        Run(0.5);
        // After z has given energy and 3 s have passed, the next shot hits, raises Score, updates
        // ScoreText and shows level 1.
        Press("z");
        Run(3);
        Press("x");
        Run(0.1);
        Assert.True(model.AttackTA.activeSelf);
        Assert.True(PlayerScript.Score > 0);
        Assert.Equal(PlayerScript.Score.ToString(), player.ScoreText.text);
        Assert.Equal("Lv. 1", model.ATLeveltext.text);
    }

    [Fact]
    public void TheHudShowsEnergyAttackPMusicAndTheFaceReactionsEffectOnMPlp()
    {
        GameStatusScript.MusicVolume = 0.5f;
        EngineHost.Load("TheLabTrial");
        Run(0.1);
        StageTrialScript stage = Find<StageTrialScript>();
        // These values are set after the first 0.1 s, so the next 0.05 s of frames redraws the
        // bars and texts from them.
        StageTrialScript.BSAmount = 6;
        StageTrialScript.AttackP = 1;
        PlayerScript.AddExp = 1;
        Run(0.05);
        Assert.Equal(0.4f, stage.BSImageBarr.fillAmount, 3);
        Assert.InRange(stage.AttackPImageBarr.fillAmount, 0.4f, 0.5f);
        Assert.Equal(0.5f, stage.MusicVolumeImageBarr.fillAmount, 3);
        // Any of seven reaction values is accepted, and the expected grade text follows its sign:
        // above 0 gives A, otherwise E.
        Assert.Contains(stage.MPlp, new[] { -10f, -5f, 1f, 6f, 15f, -2f, 25f });
        Assert.Equal(stage.MPlp.ToString(), stage.MPlpCifra.text);
        Assert.Equal(stage.MPlp > 0 ? "Grade A" : "Grade E", stage.GradeLevelText.text);
        Assert.True(stage.ShowText.activeSelf);
    }

    [Fact]
    public void GAndFChangeTheMusicVolumeByATenth()
    {
        GameStatusScript.MusicVolume = 0.25f;
        EngineHost.Load("TheLabTrial");
        Run(0.1);
        AudioSource music = Find<StageTrialScript>().audioSource;
        // Each press moves both the AudioSource and the stored MusicVolume by 0.1: 0.25 + 0.1 =
        // 0.35, and two f presses give 0.35 - 0.2 = 0.15.
        Press("g");
        Assert.Equal(0.35f, music.volume, 3);
        Assert.Equal(0.35f, GameStatusScript.MusicVolume, 3);
        Press("f");
        Press("f");
        Assert.Equal(0.15f, music.volume, 3);

        // The full stage keeps the volume within 0 to 1, also in the value it stores.
        GameStatusScript.MusicVolume = 0.95f;
        EngineHost.Load("TheLab2");
        Run(0.1);
        // 0.95 + 0.1 is held at 1 in the stored value.
        Press("g");
        Assert.Equal(1f, GameStatusScript.MusicVolume);
        // From 0.05, f must stop at 0 rather than -0.05. Otherwise g would give 0.05, not the 0.1
        // expected.
        Find<StageScript>().musicVolume = 0.05f;
        Press("f");
        Press("g");
        Assert.Equal(0.1f, GameStatusScript.MusicVolume, 3);
    }

    [Fact]
    public void FullEnergyClearsTheTrialThroughTheClimaxPanelAndTheAdvisorBackToTheMenu()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.1);
        PlayerScript player = Find<PlayerScript>();
        // Seven z presses, each followed by 3 s, build energy without ending the trial, and the
        // eighth opens the climax panel.
        for (int show = 0; show < 7; show++)
        {
            Press("z");
            Run(3);
        }
        Assert.False(player.PanelClimax.activeSelf);
        Press("z");
        Assert.True(player.PanelClimax.activeSelf);
        Assert.Equal("Grade E", player.GradeTextClimaxPanel.text);
        // 2.3 s later the panel closes and the cover shows. The advisor scene follows 1.3 s after
        // that, and the menu 5.1 s later.
        Run(2.3);
        Assert.False(player.PanelClimax.activeSelf);
        Assert.Contains("TransitionImage shown", Log);
        Run(1.3);
        Assert.Equal("TrialAdvisor", Scene);
        Run(5.1);
        Assert.Equal("MenuTrial", Scene);
    }

    [Fact]
    public void TheTrialStageButtonsGoToTheMenuAndExit()
    {
        EngineHost.Load("TheLabTrial");
        Find<StageTrialScript>().MenuButton();
        // LoadScene only queues a request with the host, so a frame must pass before the log names
        // the new scene.
        EngineHost.Frame();
        Assert.Equal("MenuTrial", Scene);
        EngineHost.Load("TheLabTrial");
        // No frame is needed here, because Application.Quit sets the host's quit flag at once.
        Find<StageTrialScript>().ExitButton();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void ASaveRequestWritesTheSaveFileAndTheNextStartReadsItBack()
    {
        EngineHost.Load("TheLab2");
        Run(0.1);
        // g raises the volume from the 0 that GameTest's reset leaves to 0.1, so the later 0.1
        // read-back can only come from the file.
        Press("g");
        PlayerScript.Score = 12;
        Find<StageScript>().SaveButton();
        Run(0.2);
        Assert.Contains("saving", Log);
        Assert.True(File.Exists(SaveFile));

        // Zeroing the status values before reloading makes the 12 and the 0.1 checked below come
        // only from the save file.
        GameStatusScript.Score = 0;
        GameStatusScript.MusicVolume = 0;
        EngineHost.Load("TheLab2");
        Run(0.1);
        Assert.Equal("12", Find<PlayerScript>().ScoreText.text);
        Assert.Equal(0.1f, Find<StageScript>().audioSource.volume, 3);
    }

    [Fact]
    public void AFullEditionStageHasItsLevelStoreOverlaysMenuExitAndOnStageFiveARandomModel()
    {
        EngineHost.Load("TheLab2");
        Run(0.1);
        StageScript stage = Find<StageScript>();
        // TheLab2 is level 2, where the S and V choices are still covered as unavailable.
        Assert.Equal(2f, StageScript.OnLevel);
        Assert.True(stage.SUnavaliable.activeSelf && stage.VUnavaliable.activeSelf);
        // After 0.15 s the store is open with ToEvent at 1. Closing it clears both, and raising
        // AttackSLevel hides the S cover within 0.05 s.
        stage.StoreButton();
        Run(0.15);
        Assert.Equal((true, 1f), (stage.PanelStore.activeSelf, PlayerScript.ToEvent));
        stage.ClosePanelStore();
        PlayerScript.AttackSLevel = 1;
        Run(0.05);
        Assert.Equal((false, 0f), (stage.PanelStore.activeSelf, PlayerScript.ToEvent));
        Assert.False(stage.SUnavaliable.activeSelf);
        // The menu button fades out: the cover by 0.5 s and MainMenu by 1.8 s.
        stage.MenuButton();
        Run(0.5);
        Assert.Contains("TransitionImage shown", Log);
        Run(1.3);
        Assert.Equal("MainMenu", Scene);

        EngineHost.Load("TheLab5");
        Run(0.1);
        stage = Find<StageScript>();
        // On stage five exactly one of the four model directions is active, whichever one is
        // picked.
        Assert.Single(new[] { stage.ModelUp, stage.ModelDown, stage.ModelLeft, stage.ModelRight }, model => model.activeSelf);
        stage.ExitButton();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void EveryFrameCapsTheGameAtSixtyFramesASecond()
    {
        EngineHost.Load("MenuTrial");
        // A single frame is enough for the frame rate to be set to 60, and the stub logs the
        // change.
        EngineHost.Frame();
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Contains("frame rate 60", Log);
    }

    [Fact]
    public void ThePlayersOtherPublicCallsDoWhatTheySay()
    {
        EngineHost.Load("TheLabTrial");
        Run(0.1);
        PlayerScript player = Find<PlayerScript>();
        // Four hits leave HP at -1, and CheckHP then raises the negative HP to 0.
        for (int hit = 0; hit < 4; hit++)
        {
            player.DownHP();
        }
        Assert.Equal(-1f, player.HP);
        Assert.Contains("Player plays soundDamage", Log);
        player.CheckHP();
        Assert.Equal(0f, player.HP);
        player.SaveButton();
        Assert.Contains("Player plays soundSave", Log);
        // The player's menu button loads the full game's Menu scene, not MenuTrial.
        player.MenuButton();
        EngineHost.Frame();
        Assert.Equal("Menu", Scene);
    }
}
