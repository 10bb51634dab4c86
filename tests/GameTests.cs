// Plays the example's scenes on the engine stand-in's player loop, in real time, one test after another.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EasyMobile;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static state: the log, the prefs file, ApplicationSettings and the engine's
/// world. The assembly attribute above therefore turns off parallel runs, and each test begins with
/// Launch.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects every line the game writes through Debug, because the static constructor routes
    /// Debug.Output here; tests count reports in it.
    /// </summary>
    static readonly List<string> log = new List<string>();
    /// <summary>
    /// One fixed file in the temp folder, deleted and rewritten at each launch, so prefs from one
    /// test never reach the next.
    /// </summary>
    static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");

    /// <summary>
    /// Runs once before the first test: it registers the scenes and sends all debug output into the
    /// log.
    /// </summary>
    static GameTests()
    {
        Scenes.Register();
        Debug.Output = log.Add;
    }

    // A fresh world on a PlayerPrefs file holding only prefs, read at start as on a launch of the app.
    static void Launch(string scene, params (string key, object value)[] prefs)
    {
        // The file is deleted before FilePath is assigned, so the store read on that assignment
        // starts empty. File.Delete does nothing when the file is absent.
        File.Delete(prefsFile);
        PlayerPrefs.FilePath = prefsFile;
        // Every value is stored as its ToString text, so a number such as 4 goes in as "4".
        foreach (var (key, value) in prefs) PlayerPrefs.SetString(key, value.ToString());
        // TypeInitializer.Invoke leaves an initialized type alone on this runtime, so the static
        // constructor is called through its address.
        unsafe { ((delegate*<void>)typeof(ApplicationSettings).TypeInitializer.MethodHandle.GetFunctionPointer())(); }
        // Cleared after the settings are re-read and just before the scene loads, so Count sees
        // only this launch's reports.
        log.Clear();
        Engine.Launch(scene);
    }

    /// <summary>
    /// Steps whole frames until the condition holds or the given seconds of game time pass, then
    /// asserts the condition. At least one frame always runs. A condition met on the last frame
    /// still passes, because it is checked once more after the loop. Example: with Time.time at 2
    /// and seconds 1, the loop stops at the first frame where Time.time reaches 3.
    /// </summary>
    static void Until(Func<bool> condition, float seconds)
    {
        float end = Time.time + seconds;
        do Engine.Frame(); while (!condition() && Time.time < end);
        Assert.True(condition(), "not within " + seconds + " s");
    }

    /// <summary>
    /// Waits for the active scene's name to change, for example to "Game" after Play is pressed.
    /// </summary>
    static void UntilLoaded(string scene, float seconds) => Until(() => SceneManager.GetActiveScene().name == scene, seconds);

    // As written to the file.
    static string Saved(string key)
    {
        // Assigning the path to itself makes PlayerPrefs load the file again. The value returned
        // is therefore what reached disk, and a key never saved gives null.
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        return PlayerPrefs.GetString(key, null);
    }

    /// <summary>
    /// Matches report anywhere in a line, so "guillotineBang" also counts lines naming
    /// "guillotineBangClip".
    /// </summary>
    static int Count(string report) => log.Count(l => l.Contains(report));

    /// <summary>
    /// Looked up on each use, so it follows a reloaded scene; when no active Knife exists, Find
    /// gives null and this throws.
    /// </summary>
    static Transform Knife => GameObject.Find("Knife").transform;

    /// <summary>
    /// The first TextMeshProUGUI on the named object or on its active children, depth first.
    /// </summary>
    static string Label(string name) => GameObject.Find(name).GetComponentInChildren<TextMeshProUGUI>().text;

    static string Sprite(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;

    // Taken before the rank panel is hidden at start.
    static List<TextMeshProUGUI> PrizeLabels() =>
        Enumerable.Range(1, 15).Select(i => GameObject.Find("Score" + i).transform.Find("ScoreLevelDollarAmount").GetComponent<TextMeshProUGUI>()).ToList();

    /// <summary>
    /// The ?. makes a missing Money object count as not landed yet, because null never equals 0.
    /// The bill must reach height 0 exactly within 9 s.
    /// </summary>
    static void UntilBillLies() => Until(() => GameObject.Find("Money")?.transform.position.y == 0, 9);

    // Once the bill lies still, the end of the last chop of a cycle: the blade's long pause.
    static void UntilLongPause(int chopsPerCycle)
    {
        UntilBillLies();
        int bangs = Count("guillotineBang");
        // Needs a new bang after the bill landed, with a total that is a multiple of
        // chopsPerCycle. Example: with 5 chops per cycle and 3 bangs so far, this waits for the
        // fifth bang.
        Until(() => Count("guillotineBang") > bangs && Count("guillotineBang") % chopsPerCycle == 0, 20);
        // Within a second of that bang, the blade must be back at its top, local height 4.
        Until(() => Knife.localPosition.y == 4, 1);
    }

    static LoseManager LoseManager => GameObject.Find("LoseManager").GetComponent<LoseManager>();

    [Fact]
    public void PlayStartsANewRunAtLevelOne()
    {
        // Four plays are saved beforehand; pressing Play makes them five.
        Launch("MainMenu", ("Metrics-PlayTimes", 4));
        Engine.Frame();
        Program.Press("Play");
        UntilLoaded("Game", 1.1f);
        var prizes = PrizeLabels();
        Engine.Frame();
        Assert.Equal(1, ApplicationSettings.currentGameScoreLevel);
        Assert.Equal(2, ApplicationSettings.currentLifeCount);
        Assert.Equal("$0", Label("CurrentScoreDollarAmount"));
        Assert.Equal(new[] { "$1", "$2", "$5", "$10", "$20", "$50", "$100", "$500", "$1,000", "$5,000", "$10,000", "$50,000", "$100,000", "$500,000", "$1,000,000" },
            prizes.Select(p => p.text));
        // Each key is read back from the file: level 1, two lives, no score, and plays raised from
        // 4 to 5.
        Assert.Equal(new[] { "1", "2", "0", "5" }, new[] { "Current-GameLevel", "Current-LifeCount", "Current-Score", "Metrics-PlayTimes" }.Select(Saved));
    }

    [Fact]
    public void TheBladeChopsACycleThenRestsInALongPause()
    {
        Launch("Game");
        // The first fall reaches 0 within 1.2 s and the blade is back at 4 within 0.4 s, with
        // exactly one bang so far.
        Until(() => Knife.localPosition.y == 0, 1.2f);
        Until(() => Knife.localPosition.y == 4, 0.4f);
        Assert.Equal(1, Count("Sound guillotineBangClip"));
        // Five bangs complete one cycle at level 1, matching the 5 chops per cycle checked for
        // level 1 in PrizesAndBladeTimingFollowTheStage.
        Until(() => Count("guillotineBangClip") == 5, 8);
        Until(() => Knife.localPosition.y == 4, 0.4f);
        // Another 2.5 s pass with no sixth bang and the knife still at 4: that is the long pause.
        Engine.Run(2.5f);
        Assert.Equal(5, Count("guillotineBangClip"));
        Assert.Equal(4, Knife.localPosition.y);
    }

    [Fact]
    public void AGrabInTheLongPauseWinsTheRound()
    {
        Launch("Game");
        // At level 1 a cycle has 5 chops, so the tap lands in the pause after the fifth.
        UntilLongPause(5);
        Program.Tap("DollarBill");
        Until(() => Count("Sound clapping") == 1, 0.6f);
        Assert.NotNull(GameObject.Find("Confetti(Clone)"));
        Assert.Equal("$1", Label("CurrentScoreDollarAmount"));
        // The win saves level 2 and score 1 at once, before the next round's scene loads.
        Assert.Equal(("2", "1"), (Saved("Current-GameLevel"), Saved("Current-Score")));
        Assert.Equal(0, Count("armChopClip"));
        // The second "Scene Game loaded" report is Game reloading for the next round.
        Until(() => Count("Scene Game loaded") == 2, 8.6f);
        Until(() => GameObject.Find("LevelScoreDollarAmount") != null, 6);
        Assert.Equal("$2", Label("LevelScoreDollarAmount"));
    }

    [Fact]
    public void WinningRoundFifteenLoadsWin()
    {
        // Level 15 with two lives and three plays; at this stage a cycle has 11 chops.
        Launch("Game", ("Current-LifeCount", 2), ("Current-GameLevel", 15), ("Metrics-PlayTimes", 3));
        UntilLongPause(11);
        Program.Tap("DollarBill");
        UntilLoaded("Win", 8.6f);
        Assert.Equal(4, ApplicationSettings.playTimes);
        // The win moves the saved level to 16 and plays from 3 to 4.
        Assert.Equal(("16", "4"), (Saved("Current-GameLevel"), Saved("Metrics-PlayTimes")));
    }

    [Fact]
    public void AGrabAsTheBladeFallsLosesTheHand()
    {
        Launch("Game");
        UntilBillLies();
        Until(() => Knife.localPosition.y == 4, 1);
        // A height just under 4 means the blade has begun to fall, so the tap lands during a chop.
        Until(() => Knife.localPosition.y < 4, 4);
        Program.Tap("DollarBill");
        Until(() => Count("Sound armChopClip") == 1, 0.5f);
        // The cut arm may be shown as a part arm or a full arm; either way its sprite is one of
        // rightArm1 to rightArm8.
        var cut = GameObject.Find("RightPartArm")?.GetComponent<SpriteRenderer>() ?? GameObject.Find("RightFullArm").GetComponent<SpriteRenderer>();
        Assert.Matches("^rightArm[1-8]$", cut.sprite.name);
        // The hand, in either pose, and the bill it held must all be gone.
        Assert.Null(GameObject.Find("RightTopHand") ?? GameObject.Find("RightBottomHand") ?? GameObject.Find("RightMoney"));
        Until(() => Count("Sound scream") == 1, 0.6f);
        // The two lives at launch have dropped to one.
        Assert.Equal("1", Saved("Current-LifeCount"));
        UntilLoaded("LoseHand", 8.3f);
    }

    [Fact]
    public void WithOneLifeTheLoseScreenOffersContinue()
    {
        // Starts directly on LoseHand with one life left, at level 3 with $3 won.
        Launch("LoseHand", ("Current-LifeCount", 1), ("Current-GameLevel", 3), ("Current-Score", 3));
        Engine.Frame();
        Assert.NotNull(GameObject.Find("OneHandedPlayer"));
        Until(() => GameObject.Find("SpeechBubble") != null, 0.8f);
        Assert.Equal(LoseManager.oneHandMessage, GameObject.Find("SpeechBubbleText").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("Continue"));
        // Continue and Share appear within a further 0.6 s; Restart is not offered while a life
        // remains.
        Until(() => GameObject.Find("Continue") != null && GameObject.Find("Share") != null, 0.6f);
        Assert.Null(GameObject.Find("Restart"));
        Program.Press("Continue");
        UntilLoaded("Game", 3.1f);
        Engine.Run(0.8f);
        // Back in Game with one life, only the left arm is shown.
        Assert.NotNull(GameObject.Find("LeftFullArm"));
        Assert.Null(GameObject.Find("RightFullArm"));
    }

    [Fact]
    public void WithNoLifeTheLoseScreenShowsGameOverAndRestarts()
    {
        Launch("LoseHand", ("HighScore", 10), ("Metrics-PlayTimes", 2));
        // Lives and score are set after launch, over the settings already read.
        // RuntimeManager.Init here makes ads available, which the interstitial after Restart
        // relies on.
        ApplicationSettings.currentLifeCount = 0;
        ApplicationSettings.currentScoreDollarAmount = 1234567;
        RuntimeManager.Init();
        Engine.Frame();
        Assert.NotNull(GameObject.Find("HandlessPlayer"));
        // A $1,234,567 score beats the saved 10, so the new high score is on disk after the first
        // frame.
        Assert.Equal("1234567", Saved("HighScore"));
        Assert.NotNull(GameObject.Find("HighScore"));
        Until(() => GameObject.Find("Restart") != null, 1.4f);
        Assert.Equal("Cash Won: $1,234,567", GameObject.Find("CashWon").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("Continue"));
        Program.Press("Restart");
        // The interstitial is logged during the press itself, before any frame of the fade to
        // MainMenu.
        Assert.Equal(1, Count("Interstitial ad"));
        UntilLoaded("MainMenu", 3.1f);
    }

    [Fact]
    public void ShareCarriesTheCashWon()
    {
        Launch("LoseHand", ("Current-LifeCount", 1), ("Current-GameLevel", 5), ("Current-Score", 1018));
        Until(() => GameObject.Find("Share") != null, 1.4f);
        Program.Press("Share");
        // $1,018 won must appear in the shared text with a thousands comma.
        Assert.Contains(log, l => l.Contains("Shared") && l.Contains("won $1,018!"));
    }

    [Fact]
    public void ASavedRunResumesWithTheContinuingBanner()
    {
        Launch("MainMenu", ("Current-LifeCount", 1), ("Current-GameLevel", 3), ("Current-Score", 3));
        // A saved run is read at launch: 1 life, level 3 and $3, the score held as a long.
        Assert.Equal((1, 3, 3L), (ApplicationSettings.currentLifeCount, ApplicationSettings.currentGameScoreLevel.Value, ApplicationSettings.currentScoreDollarAmount));
        Engine.Frame();
        Program.Press("Play");
        UntilLoaded("Game", 1.1f);
        Until(() => GameObject.Find("Continuing") != null, 6.1f);
        // The banner waits about six seconds after Game loads; the range allows for the size of a
        // frame step.
        Assert.InRange(Time.timeSinceLevelLoad, 5.95f, 6.1f);
        Assert.Equal("$3", Label("CurrentScoreDollarAmount"));
        Assert.False(ApplicationSettings.comingFromMainMenu);
    }

    [Fact]
    public void NoContinuingBannerOnANewRun()
    {
        Launch("MainMenu");
        Engine.Frame();
        Program.Press("Play");
        UntilLoaded("Game", 1.1f);
        // 6.5 s is past the moment the banner shows on a resumed run.
        Engine.Run(6.5f);
        Assert.Null(GameObject.Find("Continuing"));
    }

    [Fact]
    public void TheTapHintShowsAfterEighteenSecondsUntilTheBillIsTapped()
    {
        Launch("Game");
        Until(() => GameObject.Find("Instructions") != null, 18.2f);
        // The hint must not appear before 18 s; 18.2 s allows the last frame to land.
        Assert.True(Time.timeSinceLevelLoad > 18);
        Program.Tap("DollarBill");
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("Instructions"));
        // Tapping the bill hides the hint and saves HasClickedMoney as "true".
        Assert.Equal("true", Saved("HasClickedMoney"));
    }

    [Fact]
    public void SettingsAreSavedAndSoundOffSilencesTheGame()
    {
        Launch("Game");
        // These settings are changed after launch, so only their setters can have saved them:
        // sound off as "0", rated and no-ads as "1".
        ApplicationSettings.soundOn = false;
        ApplicationSettings.SetHasRated();
        ApplicationSettings.SetNoAds();
        Until(() => Knife.localPosition.y == 0, 1.2f);
        Engine.Frame();
        // By the first chop, not one Sound or Music line has been logged.
        Assert.Equal(0, Count("Sound") + Count("Music"));
        Assert.Equal(("0", "1", "1"), (Saved("Settings-SoundOn"), Saved("HasRated"), Saved("Purchase-NoAds")));
    }

    [Fact]
    public void TheMainMenuShowsTheBannerPopsTheTitleAndFlickers()
    {
        var startsOn = new HashSet<bool>();
        for (int i = 0; i < 20; i++)
        {
            Launch("MainMenu");
            Engine.Frame();
            startsOn.Add(GameObject.Find("Lightning").GetComponent<Image>().enabled);
        }
        // Across 20 launches, the lightning must start on at least once and off at least once.
        Assert.Equal(2, startsOn.Count);
        Assert.Equal(1, Count("Banner ad at the Bottom"));
        var light = GameObject.Find("Lightning").GetComponent<Image>();
        bool on = light.enabled, flickered = false;
        Transform title = GameObject.Find("Title").transform, three = GameObject.Find("3").transform;
        // The title and the "3" both start at scale 0 before they pop in.
        Assert.Equal((0, 0), (title.localScale.x, three.localScale.x));
        // The "3" joins the title once both have popped in.
        Until(() => (flickered |= light.enabled != on) && three.parent == title, 2);
        Assert.Equal(1, three.localScale.x);
    }

    [Fact]
    public void TheHighScoreIsSetOnlyWhenStrictlyBeaten()
    {
        // A score of 50 only ties the saved high score and leaves it unchanged; 51 beats it.
        foreach (var (score, beaten) in new[] { (50L, false), (51L, true) })
        {
            Launch("LoseHand", ("HighScore", 50));
            ApplicationSettings.currentLifeCount = 0;
            ApplicationSettings.currentScoreDollarAmount = score;
            Engine.Frame();
            Assert.Equal(beaten, GameObject.Find("HighScore") != null);
            Assert.Equal(beaten, ApplicationSettings.isHighScore);
            Assert.Equal(beaten ? "51" : "50", Saved("HighScore"));
        }
    }

    [Fact]
    public void PrizesAndBladeTimingFollowTheStage()
    {
        // Each row gives level, first prize, last prize, chops per cycle and bill sprite. Level 1
        // pays $1 up to $1,000,000 with 5 chops; level 140 pays $25 up to $3,900,000 with 15.
        foreach (var (level, first, last, chops, bill) in new[] {
            (1, "$1", "$1,000,000", 5, "moneyWhole1"), (16, "$2", "$2,000,000", 14, "moneyWhole0"),
            (30, "$2", "$2,000,000", 10, "moneyWhole0"), (140, "$25", "$3,900,000", 15, "moneyWhole0") })
        {
            Launch("Game", ("Current-LifeCount", 2), ("Current-GameLevel", level));
            var dollarBill = GameObject.Find("DollarBill").GetComponent<SpriteRenderer>();
            var prizes = PrizeLabels();
            Engine.Frame();
            Assert.Equal((first, last), (prizes[0].text, prizes[14].text));
            Assert.Equal(chops, GameObject.Find("GameManager").GetComponent<CurrentGameManager>().chopsPerCycle);
            Assert.Equal(bill, dollarBill.sprite.name);
        }
    }

    // On a device whose culture writes the boxes' offsets 0.1 to 0.8 with a decimal comma.
    [Fact]
    public void EachBoxCutsTheArmAtItsOwnPoint()
    {
        // The caller's culture is restored in finally, so later tests run under the culture they
        // started with.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            foreach (var side in new[] { "Right", "Left" })
                for (int k = 1; k <= 8; k++)
                {
                    // Two lives make the right arm the one cut; with one life it is the left.
                    Launch("Game", ("Current-LifeCount", side == "Right" ? 2 : 1), ("Current-GameLevel", 1));
                    Engine.Frame();
                    var player = GameObject.Find("Player").transform;
                    // The player's x is 9 - k, from 8 for box 1 down to 1 for box 8. The cut
                    // sprite must then be the arm sprite numbered k.
                    player.position = new Vector3(9 - k, player.position.y);
                    Until(() => Count("armChopClip") == 1, 1.2f);
                    Assert.Equal(side.ToLower() + "Arm" + k, Sprite(side + "FullArm"));
                }
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void InterstitialsShowOnPlayTwoAndMultiplesOfThreeWhenReady()
    {
        // Plays 2 and 3 show an interstitial when ads are ready and play 4 does not. Play 3 shows
        // none when RuntimeManager was never initialized.
        foreach (var (plays, ready, shown) in new[] { (2, true, true), (3, true, true), (4, true, false), (3, false, false) })
        {
            Launch("LoseHand");
            ApplicationSettings.currentLifeCount = 0;
            ApplicationSettings.playTimes = plays;
            if (ready) RuntimeManager.Init();
            Engine.Frame();
            LoseManager.RestartButtonClickEvent();
            Assert.Equal(shown ? 1 : 0, Count("Interstitial ad"));
            // Exactly one fade follows every restart, whether or not an ad was shown.
            Assert.Equal(1, Count("Fade to"));
        }
        Launch("LoseHand", ("Current-LifeCount", 1), ("Current-GameLevel", 2), ("Metrics-PlayTimes", 3));
        RuntimeManager.Init();
        Engine.Frame();
        // Continue shows no ad even at 3 plays with ads ready, and fades into Game.
        LoseManager.ContinueButtonClickEvent();
        Assert.Equal(0, Count("Interstitial ad"));
        Assert.Equal(1, Count("into Game"));
    }
}
