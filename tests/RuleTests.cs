/*
 * Tests the rules behind the jobs, mostly by calling the game's classes directly in the test
 * process: Prefs loads a given prefs text into PlayerPrefs, and Engine.Frame advances the engine
 * one frame at a time so that callbacks, popups and scene loads happen. Score, Level, Statistic,
 * Ranking and PopupScript are each driven this way, and the last few tests start the game through
 * Game for rules that need a whole round. State such as GameManager.InTutorial and the loaded
 * prefs is shared within the process, so tests reset it before or after use.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// The text goes through a temporary file, which is deleted once PlayerPrefs has loaded it, so
    /// the test starts from exactly these settings.
    /// </summary>
    private static void Prefs(string prefs)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, prefs);
        PlayerPrefs.Load(file);
        File.Delete(file);
    }

    [Fact]
    public void ScoreCountsKicksAndWallsByLevelAndRunsTheChargeBar()
    {
        Prefs("LastXP=1000\n");
        // Score is expected to play the star and whistle sounds, so both objects exist with a
        // one-clip DefaultFX before it is used.
        foreach (string fx in new[] { "FX_Star", "FX_Whistle" })
        {
            GameObject sound = new GameObject(fx);
            sound.AddComponent<AudioSource>();
            sound.AddComponent<DefaultFX>()._fxs = new[] { new AudioClip("blank", 1) };
        }
        Score score = new Score();
        score.AddBallHit();
        score.AddWallHit();
        // At LastXP=1000 (level 2) a kick scores 20 and a wall 100, and Points is their sum, 120.
        Assert.Equal(new[] { 20, 100, 120 }, new[] { score.BallHit, score.WallHit, score.Points });

        // Each star adds 250 to the charge bar, giving 250, 500 and 750 without charge mode; two
        // more stars fill it to 1000, start charge mode and play the whistle.
        for (int star = 1; star <= 3; star++)
        {
            score.AddStar();
            Assert.Equal(250 * star, score.ChargeValue);
        }
        Assert.False(score.IsChargeMode);
        score.AddStar();
        score.AddStar();
        Assert.True(score.IsChargeMode);
        Assert.Equal(1000, score.ChargeValue);
        Assert.True(GameManager.FX_Whistle.IsPlaying);

        // In charge mode each kick takes 100 off the bar: nine kicks leave 100, and the tenth
        // empties it and ends charge mode.
        for (int kick = 1; kick <= 9; kick++)
        {
            score.AddBallHit();
        }
        Assert.Equal(new[] { 100, 1 }, new[] { score.ChargeValue, score.IsChargeMode ? 1 : 0 });
        score.AddBallHit();
        Assert.Equal(new[] { 0, 0 }, new[] { score.ChargeValue, score.IsChargeMode ? 1 : 0 });

        score.AddStar();
        score.ResetCharge();
        Assert.Equal(0, score.ChargeValue);
        score.Reset();
        Assert.Equal(new[] { 0, 0, 0 }, new[] { score.Points, score.BallHit, score.WallHit });
    }

    /// <summary>
    /// Level n starts at 1000 × n(n − 1) / 2, giving 0, 1000, 3000, 6000 and 10000; for example,
    /// 5999 lies in [3000, 6000), so it is level 3.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 0, 1000)]
    [InlineData(999, 1, 0, 1000)]
    [InlineData(1000, 2, 1000, 3000)]
    [InlineData(5999, 3, 3000, 6000)]
    [InlineData(6000, 4, 6000, 10000)]
    public void LevelsStartAtTheTriangularXpBounds(int xp, int level, int start, int next)
    {
        Prefs(string.Empty);
        Level levels = new Level();
        levels.RefreshLastXP(xp);
        Assert.Equal(new[] { level, start, next }, new[] { levels.CurrentLevel, levels.CurrentLevelXP, levels.NextLevelXP });
    }

    [Fact]
    public void StatisticKeepsTheBestAndSurvivesANewStart()
    {
        // The same file is loaded again later, so the second Load reads back only what the
        // Statistic setters saved.
        string file = Path.GetTempFileName();
        PlayerPrefs.Load(file);
        Statistic statistic = new Statistic();
        Assert.Equal(SocialNetworkType.NotSet, statistic.SocialNetworkType);
        statistic.BestScore = 300;
        // A lower score must not replace the best of 300.
        statistic.BestScore = 200;
        statistic.Country = 1048;
        string id = statistic.PlayerId;

        PlayerPrefs.Load(file);
        Assert.Equal(300, statistic.BestScore);
        Assert.Equal("Spain", statistic.CountryName);
        Assert.Equal(id, new Statistic().PlayerId);
        File.Delete(file);
    }

    [Fact]
    public void RankingsKeepTheirListsWhenTheServerCannotBeReached()
    {
        Prefs(string.Empty);
        // Starting and stopping a listener yields a loopback port on which nothing is listening,
        // so the request fails at once.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        closed.Stop();
        Ranking ranking = new GameObject("Ranking").AddComponent<Ranking>();
        ranking._url = "http://localhost:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/";
        ranking.RecordUser.Add(new UserItem { Name = "ANA" });
        bool called = false;
        // Within one frame the failed request must still call back and leave the existing list as
        // it was.
        ranking.GetRankings(() => called = true);
        Engine.Frame(null);
        Assert.True(called);
        Assert.Equal("ANA", ranking.RecordUser.Single().Name);
    }

    [Fact]
    public void APopupShownWhenAnotherClosesWaitsItsTurnAndTheCamerasComeBack()
    {
        Prefs(string.Empty);
        Engine.AddScene("Menu", Scenes.Menu);
        Application.LoadLevel("Menu");
        Engine.Frame(null);
        Engine.Frame(null);
        PopupScript popup = GameManager.PopupScript;
        // One of A's actions queues C while A closes; the expected "ACB" means C, queued at that
        // moment, shows before B.
        popup.EnqueueShow(new PopupItem("A", string.Empty, StringsKeys.Ok, () => { }, () => popup.EnqueueShow(new PopupItem("C", string.Empty, StringsKeys.Ok, () => { }, () => { }))));
        popup.EnqueueShow(new PopupItem("B", string.Empty, StringsKeys.Ok, () => { }, () => { }));
        string shown = string.Empty;
        for (int frame = 0; frame < 600; frame++)
        {
            if (popup.State == PopupScript.PopupState.Show)
            {
                shown += GameObject.Find("TitleLabel").GetComponent<SpriteText>().Text;
                popup.CenterClick();
            }
            Engine.Frame(null);
        }
        Assert.Equal("ACB", shown);
        // Once every popup has closed, both UI cameras must be back.
        Assert.Equal(2, GameManager.UIManager.uiCameras.Length);
    }

    [Fact]
    public void TheTutorialBoxComesBackAfterFramesWithAnEmptyLabel()
    {
        GameObject box = new GameObject("TutorialBox");
        SpriteText label = new GameObject("lbl_Tutorial").AddComponent<SpriteText>();
        label.transform.parent = box.transform;
        box.AddComponent<TutorialBox>();
        GameManager.InTutorial = true;
        // Four frames pass with an empty label before text is set; one frame later the box must be
        // back at x = 0.
        for (int frame = 0; frame < 4; frame++)
        {
            Engine.Frame(null);
        }
        label.Text = "Tap";
        Engine.Frame(null);
        Assert.Equal(0, box.transform.position.x);
        GameManager.InTutorial = false;
        Object.Destroy(box);
    }

    [Fact]
    public void TutorialSkipEndsItAtOnce()
    {
        using (Game game = new Game("Name=ZICO\nCountry=1005\n"))
        {
            game.Do("press btn_Play", "wait 1.5", "press LeftButton", "wait 1.5");
            game.Kick();
            game.Do("wait 0.2");
            string shown = game.Show();
            // After skipping, a kick must leave the tutorial label empty and show an arrow with a
            // value from 1 to 9, and the tutorial must be saved as done.
            Assert.Contains("lbl_Tutorial: \n", shown);
            Assert.Matches("Arrow(Left|Right)/lbl_Value: [1-9]", shown);
            Assert.Contains("DoneTutorial=1", game.Prefs);
        }
    }

    [Fact]
    public void EscapeOrComingBackFromAPauseEndsTheRound()
    {
        // The round must end either way: on escape, or on a pause followed by a resume.
        foreach (string[] leave in new[] { new[] { "key escape" }, new[] { "pause", "resume" } })
        {
            using (Game game = new Game(Game.Player))
            {
                game.Do("press btn_Play", "wait 1.5");
                game.Do(leave);
                Assert.Contains("panel PM_HUD: GameOver", game.Show());
            }
        }
    }

    [Fact]
    public void AFullBarStartsChargeModeAndTheFloorThenEndsOnlyTheCharge()
    {
        using (Game game = new Game(Game.Player + "LastXP=3000\n"))
        {
            game.Do("press btn_Play", "wait 1.5");
            for (int kick = 1; kick <= 4; kick++)
            {
                game.Kick();
                game.Do("wait 1");
                // The bar is expected at 0.25, 0.5, 0.75 and 1 after kicks one to four.
                Assert.Contains("pb_Bar: " + kick * 0.25, game.Show());
                game.Do(kick < 4 ? "wait 3" : "wait 0.1");
            }
            string landed;
            // After the bar fills, waits until a landing empties it; the round must still be
            // running, and only the next landing ends it.
            while (!(landed = game.Show()).Contains("pb_Bar: 0\n"))
            {
                game.Do("wait 0.1");
            }
            Assert.Contains("panel PM_HUD: GamePlay", landed);
            game.Kick();
            game.Do("wait 4");
            Assert.Contains("panel PM_HUD: GameOver", game.Show());
        }
    }
}
