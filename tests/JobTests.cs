/*
 * Plays whole jobs of the game end to end: each test starts it as its own process through Game
 * with a chosen prefs text, sends text commands such as press, wait, tap, type, item, key and
 * swipe, and checks what Show prints and what ends up in the saved prefs. The prefs text picks the
 * starting state: empty prefs begin at name picking, "Name=ZICO" alone at country picking, and
 * Game.Player, which also marks the tutorial done, at the main menu. Tests that check persistence
 * read Prefs from one Game and start a second Game with that text. Expected scores follow ten
 * points per kick per level, so the XP and best-score keys in the prefs set both the level and the
 * outcome.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

/// <summary>One test a job of the game, played from the start command.</summary>
public class JobTests
{
    /// <summary>
    /// Escaping makes characters such as the parentheses in "Country(Clone)" match literally, and
    /// Regex.Matches resumes after each match, so overlapping occurrences are not counted.
    /// </summary>
    private static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void NameIsAskedOnAFirstStartAndNeedsThreeLetters()
    {
        using (Game game = new Game(string.Empty))
        {
            // The spaces around the typed name are part of the text; "ab" has only two letters, so
            // Ok is expected to raise the "Invalid name" popup and save no Name key.
            game.Do("wait 0.3", "type tf_Name  ab ", "press btn_Ok", "wait 1");
            string refused = game.Show();
            Assert.Contains("panel PM_Menus: PickName", refused);
            Assert.Contains("Popup/TitleLabel: Invalid name", refused);
            Assert.DoesNotContain("Name=", game.Prefs);

            // CenterButton dismisses the refusal popup; " zico " must then be saved as "ZICO", so
            // the spaces are dropped and the letters upper-cased before saving.
            game.Do("press CenterButton", "wait 1.5", "type tf_Name  zico ", "press btn_Ok");
            string countries = game.Show();
            Assert.Contains("Name=ZICO", game.Prefs);
            Assert.Contains("panel PM_Menus: PickCountry", countries);
            Assert.Equal(57, Count(countries, "Country(Clone)/lbl_Name"));
        }
    }

    [Fact]
    public void CountryIsPickedFromASortedListAndConfirmed()
    {
        using (Game game = new Game("Name=ZICO\n"))
        {
            // The first pick comes only 0.3 s in and is expected to set the flag to Brazil without
            // opening the confirmation popup; the second pick, after a wait, opens it.
            game.Do("wait 0.3", "item Countries 4");
            string list = game.Show();
            string[] names = Regex.Matches(list, "Country\\(Clone\\)/lbl_Name: (.*)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(57, names.Length);
            // Ordering the distinct names ordinally must give the list back unchanged, which
            // requires the list to be sorted already and free of duplicates.
            Assert.Equal(names.Distinct().OrderBy(n => n, StringComparer.Ordinal), names);
            Assert.Contains("ps_Flag: Brazil", list);
            Assert.DoesNotContain("Popup/TitleLabel", list);

            game.Do("wait 1", "item Countries 4", "wait 1");
            Assert.Contains("Do you play for BRAZIL?", game.Show());
            game.Do("press RightButton", "wait 1.5");
            Assert.Contains("panel PM_Menus: Main", game.Show());
            // Confirming Brazil saves code 1005, the same value Game.Player uses.
            Assert.Contains("Country=1005", game.Prefs);
        }
    }

    [Fact]
    public void MainMenuKeepsTheSoundChoiceOpensPagesAndQuitsOnEscape()
    {
        string prefs;
        using (Game game = new Game(Game.Player))
        {
            // One press turns the sound toggle off, which must also set the volume to 0; the other
            // two buttons are expected to open the two web pages.
            game.Do("wait 0.2", "press tb_Sounds", "press btn_MoreGames", "press btn_RemoveAds", "wait 0.2");
            string main = game.Show();
            Assert.Contains("tb_Sounds: off", main);
            Assert.Contains("volume 0", main);
            Assert.Contains("OpenURL http://www.quaralorstudios.com", main);
            Assert.Contains("OpenURL https://www.facebook.com/ExampleStudio", main);
            Assert.Contains("btn_RemoveAds/lbl: FACEBOOK PAGE", main);
            // The prefs are read before escape quits the game, so the second run starts from the
            // saved sound choice.
            prefs = game.Prefs;
            game.Do("key escape", "show");
            // End closes the input and returns what was printed after the last Show, so the quit
            // must be the first thing printed after escape.
            Assert.StartsWith("Application.Quit", game.End());
        }
        using (Game game = new Game(prefs))
        {
            game.Do("wait 0.2");
            Assert.Contains("tb_Sounds: off", game.Show());
        }
    }

    [Fact]
    public void PlayLoadsTheGamePlayScene()
    {
        using (Game game = new Game(Game.Player))
        {
            game.Do("press btn_Play");
            string shown = game.Show();
            Assert.Contains("scene GamePlay", shown);
            Assert.Contains("panel PM_HUD: GamePlay", shown);
        }
    }

    [Fact]
    public void KicksScoreAndTheFloorEndsTheRoundOnceAHundredIsReached()
    {
        // LastXP=1000 gives level 2, so a kick is worth 20; BestScore=60 is shown in brackets next
        // to the score.
        using (Game game = new Game(Game.Player + "BestScore=60\nLastXP=1000\n"))
        {
            game.Do("press btn_Play", "wait 1.5");
            game.Kick();
            game.Do("wait 0.1");
            string kicked = game.Show();
            Assert.Contains("GamePlay/lbl_Score: 20 (60)", kicked);
            Assert.Contains("Point(Clone): +20", kicked);

            // Four seconds without a kick lets the ball reach the floor, yet the round must go on
            // because fewer than 100 points have been scored.
            game.Do("wait 4");
            Assert.Contains("panel PM_HUD: GamePlay", game.Show());
            for (int i = 0; i < 4; i++)
            {
                game.Kick();
                game.Do("wait 0.6");
            }
            // The first kick plus four more at 20 each makes 20 + 4 × 20 = 100, after which the
            // next landing must end the round.
            Assert.Contains("GamePlay/lbl_Score: 100", game.Show());
            game.Do("wait 4");
            Assert.Contains("panel PM_HUD: GameOver", game.Show());
        }
    }

    [Fact]
    public void TutorialLeadsThroughEveryStepOnce()
    {
        string prefs;
        // Without DoneTutorial the Play button is expected to offer the tutorial first.
        using (Game game = new Game("Name=ZICO\nCountry=1005\n"))
        {
            game.Do("press btn_Play", "wait 1.5");
            Assert.Contains("Learn how to play?", game.Show());
            game.Do("press RightButton", "wait 1");
            string seen = string.Empty, shown;
            // Each pass answers the instruction on screen: wall steps get a kick 40 pixels to one
            // side, chosen by which arrow label shows; star steps get a swipe; every other step
            // gets a plain kick.
            while (!(shown = game.Show()).Contains("Well done!"))
            {
                seen += shown;
                int[] ball = game.Ball();
                if (shown.Contains("Hit the wall"))
                {
                    game.Kick(shown.Contains("ArrowLeft/lbl_Value") ? 40 : -40);
                }
                else if (shown.Contains("Hit the star") || shown.Contains("Stars fill"))
                {
                    // The swipe runs from 30 px under the ball to 70 px above it and ends shifted
                    // toward x = 240 by 15% of the ball's offset; for a ball at x = 340, (340 −
                    // 240) × 15 / 100 = 15, so it ends at x = 325. Integer division truncates.
                    game.Do("swipe " + ball[0] + " " + (ball[1] - 30) + " " + (ball[0] - (ball[0] - 240) * 15 / 100) + " " + (ball[1] + 70));
                }
                else
                {
                    game.Kick();
                }
                game.Do("wait 4");
                // The cap on the collected text stops the loop if "Well done!" never appears.
                Assert.True(seen.Length < 200000, "the tutorial does not end");
            }
            string[] steps = { "Tap the ball", "Kick the ball 3", "Kick the ball 1", "Hit the wall the arrow shows 6", "ArrowRight/lbl_Value: 3",
                               "Hit the wall the arrow shows 1", "Hit the star 3", "Hit the star 1", "Stars fill", "Charge mode!" };
            // Ordering the steps by first appearance and keeping only those seen must give back
            // the whole list, so every step has to appear, and in this order.
            Assert.Equal(steps, steps.OrderBy(s => seen.IndexOf(s)).Where(s => seen.Contains(s)));
            // Closes the last popup, ends the round with escape and returns to the menu, so
            // DoneTutorial is in the prefs read next.
            game.Do("press CenterButton", "key escape", "wait 1", "press btn_Menu", "wait 1");
            prefs = game.Prefs;
        }
        Assert.Contains("DoneTutorial=1", prefs);
        using (Game game = new Game(prefs))
        {
            game.Do("press btn_Play", "wait 1.5");
            Assert.DoesNotContain("Learn how to play?", game.Show());
        }
    }

    [Fact]
    public void GameOverUpdatesTheStatsAndCountsTheXpUp()
    {
        // LastXP=9900 is level 4, so five kicks at 40 make the score of 200, which stays below the
        // best of 500.
        using (Game game = new Game(Game.Player + "BestScore=500\nTotalScore=19900\nLastXP=9900\nPlayedTimes=4\n"))
        {
            string over = game.Round(5);
            Assert.Contains("lbl_Score: SCORE: 200", over);
            Assert.Contains("lbl_Record: BEST: 500", over);
            Assert.Contains("lbl_Title: GOOD", over);
            Assert.Contains("analytics page LevelClear", over);
            // Pressing Menu and then escape within 0.2 s must leave the GamePlay scene in place;
            // only the escape sent after the six-second count-up reaches the Menu scene.
            game.Do("press btn_Menu", "key escape", "wait 0.2");
            Assert.Contains("scene GamePlay", game.Show());

            game.Do("wait 6");
            string counted = game.Show();
            // The total becomes 19900 + 200 = 20100. That XP is level 6, which runs from 15000 to
            // 21000, so the bar shows (20100 − 15000) / 6000 = 0.85.
            Assert.Contains("lbl_Total: TOTAL: 20100", counted);
            Assert.Contains("lbl_Level: 6", counted);
            Assert.Contains("lbl_PrevXP: 15000", counted);
            Assert.Contains("lbl_NexXP: 21000", counted);
            Assert.Contains("pg_Xp: 0.85", counted);
            Assert.Contains("PlayedTimes=5", game.Prefs);
            game.Do("key escape", "wait 0.5");
            Assert.Contains("scene Menu", game.Show());
        }
    }

    [Fact]
    public void ANewBestIsSharedOnTheNetworkChosenOnce()
    {
        // BestScore=150 against 6 kicks at level 4 (LastXP=6000), which make 240, so every round
        // of this test sets a new best and asks to share it.
        const string prefs = Game.Player + "BestScore=150\nTotalScore=6000\nLastXP=6000\n";
        using (Game game = new Game(prefs))
        {
            string asked = game.Round(6);
            Assert.Contains("Popup/ContentLabel: Share your new best score?", asked);
            Assert.Contains("TwitterButton/lbl: TWITTER", asked);
            Assert.Contains("CenterButton/lbl: NO", asked);
            Assert.Contains("FacebookButton/lbl: FACEBOOK", asked);
            // The share popup must offer exactly Twitter, No and Facebook, with no RightButton
            // label.
            Assert.DoesNotContain("RightButton/lbl", asked);
            game.Do("wait 1", "press FacebookButton", "wait 1.5");
            string posted = game.Show();
            Assert.Contains("Facebook post: I scored 240 kick-ups in Soccer Kick Ups for Brazil!", posted);
            Assert.Contains("Popup/TitleLabel: Message sent", posted);
            game.Do("press CenterButton");
            game.Show();
            Assert.Contains("TotalScore=6740", game.Prefs);
            // The network choice is saved as a number: 2 after Facebook, 1 after Twitter, 0 after
            // No.
            Assert.Contains("SocialNetworkType=2", game.Prefs);
        }
        using (Game game = new Game(prefs))
        {
            game.Round(6);
            game.Do("wait 1", "press TwitterButton", "wait 1.5");
            Assert.Contains("Twitter post: I scored 240", game.Show());
            Assert.Contains("SocialNetworkType=1", game.Prefs);
        }
        using (Game game = new Game(prefs))
        {
            game.Round(6);
            game.Do("wait 1", "press CenterButton", "wait 1.5");
            Assert.Contains("SocialNetworkType=0", game.Prefs);
            // After No has been saved, a retry with 8 kicks makes a new best of 320, and it must
            // not ask to share again.
            string again = game.Round(8, "press btn_Retry");
            Assert.Contains("BEST: 320", again);
            Assert.DoesNotContain("Popup/TitleLabel", again);
        }
    }

    [Fact]
    public async Task RankingsListTheServersPlayersAndCountriesBestFirst()
    {
        using (Game game = new Game(Game.Player + "BestScore=1500\nTotalScore=9000\n"))
        using (HttpClient client = new HttpClient())
        {
            // Two more players are posted to the game's own ranking server as query strings before
            // the rankings page is opened.
            await client.GetStringAsync(game.RankingServer + "?id=a&name=ana&country=1001&best=3000&total=4000");
            await client.GetStringAsync(game.RankingServer + "?id=b&name=bob&country=1057&best=800&total=800");
            game.Do("press btn_Rankings", "wait 0.2");
            string countries = game.Show();
            Assert.Contains("lbl_Best: BEST | 1500", countries);
            Assert.Contains("lbl_Country: COUNTRY | Brazil", countries);
            // The country table must rank Argentina first with 3000 and Brazil second.
            Assert.Matches("lbl_Name: ARGENTINA\\s+.*lbl_Position: 1.\\s+.*lbl_Score: 3000\\s+.*lbl_Name: BRAZIL\\s+.*lbl_Position: 2.", countries);
            Assert.DoesNotContain("CHINA", countries);

            game.Do("press rb_TotalPlayer");
            string players = game.Show();
            // Ordered by total: ZICO with 9000, then ANA with 4000, then BOB third; the player's
            // own row carries the colour values in brackets.
            Assert.Matches("lbl_Name: ZICO \\[1 0.92 0.02\\]\\s+.*lbl_Position: 1. .*\\s+.*lbl_Score: 9000 .*\\s+.*lbl_Name: ANA\\s+.*lbl_Position: 2.\\s+.*4000\\s+.*BOB\\s+.*3.", players);
            Assert.Contains("ps_Flag: China", players);
            Assert.Contains("rb_TotalPlayer: on", players);
            Assert.Contains("rb_RecordsCountry: off", players);

            game.Do("key escape");
            Assert.Contains("panel PM_Menus: Main", game.Show());
        }
    }

    [Fact]
    public void CreditsOpenTheStudiosPagesAndGoBack()
    {
        using (Game game = new Game(Game.Player))
        {
            game.Do("press btn_Credits", "press btn_Facebook", "press btn_Twitter", "press btn_Back");
            string shown = game.Show();
            // The credits' Facebook button is expected to give both a window.open through
            // ExternalEval, with http, and an OpenURL, with https.
            Assert.Contains("ExternalEval window.open('http://www.facebook.com/ExampleStudio', '_blank');", shown);
            Assert.Contains("OpenURL https://www.facebook.com/ExampleStudio", shown);
            Assert.Contains("OpenURL https://twitter.com/example_studio", shown);
            Assert.Contains("panel PM_Menus: Main", shown);
            game.Do("press btn_Credits", "key escape");
            Assert.Contains("panel PM_Menus: Main", game.Show());
        }
    }

    [Fact]
    public void PopupsShowOneAtATimeAndActOnlyOnceIn()
    {
        using (Game game = new Game("Name=ZICO\n"))
        {
            // Two picks and a RightButton arrive in one batch: only the first confirmation may
            // show, and the early RightButton must not save a country.
            game.Do("wait 1", "item Countries 4", "item Countries 5", "press RightButton", "wait 1");
            string first = game.Show();
            Assert.Contains("Do you play for BRAZIL?", first);
            Assert.DoesNotContain("Do you play for BULGARIA?", first);
            Assert.DoesNotContain("Country=", game.Prefs);

            // Two quick LeftButton presses must decline Brazil only once, after which the queued
            // Bulgaria popup takes its turn and the country list stays open.
            game.Do("press LeftButton", "press LeftButton", "wait 1.5");
            string second = game.Show();
            Assert.Contains("Do you play for BULGARIA?", second);
            Assert.Contains("panel PM_Menus: PickCountry", second);
            game.Do("press RightButton", "wait 1.5");
            Assert.DoesNotContain("Popup/TitleLabel", game.Show());
            Assert.Contains("Country=1006", game.Prefs);
        }
    }

    [Fact]
    public void EveryTextComesFromTheStringTable()
    {
        // Every key in StringsKeys must have non-empty text, and the table must be set to English
        // before the first screen's title is checked.
        foreach (StringsKeys key in Enum.GetValues(typeof(StringsKeys)))
        {
            Assert.False(string.IsNullOrEmpty(Strings.Get(key)), key.ToString());
        }
        Assert.Equal(UnityEngine.SystemLanguage.English, Strings.MyLanguage);
        using (Game game = new Game(string.Empty))
        {
            game.Do("wait 0.3");
            Assert.Contains("PickName/lbl_Title: WHAT IS YOUR NAME?", game.Show());
        }
    }

    [Fact]
    public void EachPageAndEventIsReported()
    {
        using (Game game = new Game(Game.Player))
        {
            // Going to rankings and back and pressing More Games must report both pages and the
            // More Games event.
            game.Do("press btn_Rankings", "wait 0.2", "press btn_Back", "press btn_MoreGames");
            string shown = game.Show();
            Assert.Contains("analytics page RankingHighScoreCountry", shown);
            Assert.Contains("analytics page Main", shown);
            Assert.Contains("analytics event Main/MoreGames/Show", shown);
        }
    }
}
