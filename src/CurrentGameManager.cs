/*
 * Runs one round: a guillotine knife strokes down and back on a timed cycle while the player
 * clicks a dollar bill to grab a prize. Start reads level, lives and score from
 * ApplicationSettings, reduces the level to a round of 1–15, and loads that round's knife timings
 * and prize ladder from tables picked by the level's 15-level block. Coroutines show the ladder,
 * set firstUpdate so Update starts cycling the knife, then slide the money in and allow grabbing.
 * A click on the bill runs a tween sequence through GrabBill to SuccessfullyCompletedGrab, which
 * banks the prize, saves the next level and loads a scene.
 */
using DG.Tweening;
using Hellmade.Sound;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no progress of its own between scene loads. Level, lives, score, the music play ID and the
/// first-click flag are all read from and written to ApplicationSettings members, so each reload of
/// the scene rebuilds its state from there in Start.
/// </summary>
public class CurrentGameManager : MonoBehaviour
{
    [Header("LevelSettings")]
    public ParticleSystem confettiParticle;
    /// <summary>
    /// Stage of the grabbed-hand drawing. SetPlayerImages treats -1 as the intact arm and 0–3 as
    /// hand sprite stages. GrabBill resets it to 0, and Update then raises it one step per frame up
    /// to 3.
    /// </summary>
    public int graphicLevel = 0;
    /// <summary>
    /// Position 1–15 inside the current 15-level block, set in Start. It picks the ladder rung, the
    /// prize, the timing row and the money sprite, and a value of 15 sends LoadNextLevel to the Win
    /// scene.
    /// </summary>
    public int currentRound;
    /// <summary>
    /// Banner shown for four seconds by FlashContinuing when a saved run is resumed from the main
    /// menu.
    /// </summary>
    public GameObject continuing;

    [Header("Money")]
    public Vector3 moneyStartLocation;
    public Vector3 moneyEndLocation;
    /// <summary>
    /// GetMoneySprite indexes both lists with currentRound itself (1–15) during levels 1–15 and
    /// with 0 afterwards. Each list therefore needs at least 16 entries for round 15 to find a
    /// sprite.
    /// </summary>
    public List<Sprite> moneyWholeSprites;
    public List<Sprite> moneyGrabbedSprites;
    /// <summary>
    /// Hint object that Update shows once 18 s have passed since the scene loaded, for players who
    /// have never clicked the money. The first successful click hides it.
    /// </summary>
    public GameObject instructions;

    [Header("Guillotine")]
    public float currentGuillotineSpeed;
    /// <summary>
    /// Local positions for the knife. Start places it at the start position, each stroke tweens it
    /// to the end position, and RetractGuillotine returns it.
    /// </summary>
    public Vector3 guillotineStartLocation;
    public Vector3 guillotineEndLocation;
    public double betweenChopCyclePauseSeconds; //how long the guillotine should pause after a cycle

    [Header("Chop Cycles")]
    public int chopsPerCycle;
    /// <summary>
    /// Bounds for the random short pause EndChop draws between strokes of a cycle. The float
    /// Random.Range includes both ends, and every table row sets the minimum to 0, so back-to-back
    /// strokes are possible.
    /// </summary>
    public float minSecondsBetweenChops;
    public float maxSecondsBetweenChops;

    [Header("Player")]
    public Vector3 handStartLocation;
    /// <summary>
    /// Seconds for each half of the grab: reaching out to the bill and pulling back.
    /// </summary>
    public float playerGrabSpeed;

    /// <summary>
    /// Two arm setups exist per side. The intact arm shows while idle, and the grabbed arm shows
    /// once SetPlayerImages runs with any level other than -1. Only the side chosen by rightHanded
    /// is switched on.
    /// </summary>
    public GameObject rightArm;
    public GameObject leftArm;
    public GameObject rightGrabbedArm;
    public GameObject leftGrabbedArm;
    public Sprite rightFullArm;
    public Sprite rightPartArm;
    /// <summary>
    /// The 0–3 suffixes match the graphicLevel stages that SetPlayerImages applies to the bottom
    /// and top hand renderers.
    /// </summary>
    public Sprite rightBottomHand0;
    public Sprite rightBottomHand1;
    public Sprite rightBottomHand2;
    public Sprite rightBottomHand3;
    public Sprite rightTopHand0;
    public Sprite rightTopHand1;
    public Sprite rightTopHand2;
    public Sprite rightTopHand3;
    public Sprite leftFullArm;
    public Sprite leftPartArm;
    public Sprite leftBottomHand0;
    public Sprite leftBottomHand1;
    public Sprite leftBottomHand2;
    public Sprite leftBottomHand3;
    public Sprite leftTopHand0;
    public Sprite leftTopHand1;
    public Sprite leftTopHand2;
    public Sprite leftTopHand3;

    [Header("PlayerChopped")]
    public Sprite rightArm1;
    public Sprite rightArm2;
    public Sprite rightArm3;
    public Sprite rightArm4;
    public Sprite rightArm5;
    public Sprite rightArm6;
    public Sprite rightArm7;
    public Sprite rightArm8;

    public Sprite leftArm1;
    public Sprite leftArm2;
    public Sprite leftArm3;
    public Sprite leftArm4;
    public Sprite leftArm5;
    public Sprite leftArm6;
    public Sprite leftArm7;
    public Sprite leftArm8;

    [Header("Sounds")]
    public AudioClip guillotineBangClip;
    public AudioClip armChopClip;
    public List<AudioClip> playerScreamingClips;
    /// <summary>
    /// PlayRandomClappingAfterSeconds indexes this list at random, so it must hold at least one
    /// clip.
    /// </summary>
    public List<AudioClip> audienceClapping;
    /// <summary>
    /// Start begins this track only when no music play ID is stored yet, so a reload of the scene
    /// does not start a second copy.
    /// </summary>
    public AudioClip backgroundMusic;

    [Header("ArmParts")]
    public GameObject player;
    public GameObject player_SideBlood;
    public GameObject player_LeftPartArm;
    public GameObject player_LeftTopHand;
    public GameObject player_LeftBottomHand;
    /// <summary>
    /// Renderers on the grabbed arm whose sprite comes from GetMoneySprite(true) at each hand
    /// stage.
    /// </summary>
    public GameObject player_LeftMoney;
    public GameObject player_RightPartArm;
    public GameObject player_RightTopHand;
    public GameObject player_RightBottomHand;
    public GameObject player_RightMoney;

    /// <summary>
    /// Strokes started in the current cycle. Update adds one as a stroke begins, and EndChop resets
    /// it to 0 once the long pause is scheduled.
    /// </summary>
    private int currentChopsInThisCycle = 0;
    /// <summary>
    /// True from the moment Update starts a stroke until EndChop runs after the knife is back up.
    /// This stops Update from starting overlapping knife tweens.
    /// </summary>
    private bool guillotineChopping = false;
    /// <summary>
    /// These four scene objects are looked up by exact name in Start.
    /// </summary>
    private GameObject knife;
    private GameObject guillotine;
    private GameObject money;
    private GameObject dollarBill;

    [Header("ScoreRank")]
    public Sprite greenBar;
    public Sprite redBar;
    public Sprite yellowBar;
    public GameObject levelScoreDollar;
    /// <summary>
    /// The ladder panel. It is looked up in Start while still active, then scaled to zero and
    /// deactivated until StartUpRoundStuff grows it in.
    /// </summary>
    private GameObject scoreRank;
    /// <summary>
    /// Ladder entries Score1 to Score15 in order, so index currentRound - 1 is this round's rung.
    /// </summary>
    private List<GameObject> scoreRanks = new List<GameObject>();

    /// <summary>
    /// Flipped on every IdleArm call, so successive bob targets alternate below and above the start
    /// height.
    /// </summary>
    private bool handIdlingUp = false;
    /// <summary>
    /// Centre of the idle bob, copied once the player has been moved to handStartLocation.
    /// </summary>
    Vector3 playerStartPosition;

    /// <summary>
    /// Wall-clock time before which no new stroke starts; null means no pause is pending.
    /// DateTime.Now is used, so the wait does not follow Time.timeScale.
    /// </summary>
    private System.DateTime? pauseUntil = null;
    /// <summary>
    /// Set on the first valid click and never cleared in this class. It blocks a second grab and
    /// stops IdleArm from rescheduling itself.
    /// </summary>
    private bool playerGrabbing = false;
    /// <summary>
    /// False until the money finishes its slide in StartLevel, so early clicks are ignored.
    /// </summary>
    private bool playerCanGrab = false;
    /// <summary>
    /// Set on a successful grab. It silences the bang and the shake, but strokes keep running.
    /// </summary>
    private bool stopChopSound = false;
    /// <summary>
    /// Cleared by LoadNextLevel after its wait. While false, the chop bang and the clapping are
    /// skipped.
    /// </summary>
    private bool allowMusic = true;

    [HideInInspector]
    public bool rightHanded;

    [HideInInspector]
    public bool playerChopped;
    [HideInInspector]
    public Tweener idleHandTweener;
    [HideInInspector]
    public Sequence handGrabSequence;

    /// <summary>
    /// Starts at -99 so the first SetPlayerImages call never matches and always applies sprites.
    /// </summary>
    int lastGraphicLevel = -99;
    /// <summary>
    /// Stays at -1 until GrabBill sets it to 0. While it is 0 or more, Update steps graphicLevel
    /// toward 3.
    /// </summary>
    int grabGraphicTimer = -1;
    /// <summary>
    /// Gate for Update, set by StartUpRoundStuff about 0.75 s after Start.
    /// </summary>
    private bool firstUpdate;

    // Start is called before the first frame update
    void Start()
    {
        // Both overlays start hidden. FlashContinuing and Update turn them on later under their
        // own conditions.
        instructions.SetActive(false);

        continuing.SetActive(false);
        //if the level is null, this means the she hasn't completed any yet. Start at 1
        if (!ApplicationSettings.currentGameScoreLevel.HasValue || ApplicationSettings.currentGameScoreLevel == 0 || ApplicationSettings.currentLifeCount <= 0)
        {
            // A missing or zero level, or no lives left, starts a fresh run: level 1, two lives,
            // zero score and both flags cleared. Level, lives and score are each saved right after
            // being set.
            ApplicationSettings.currentGameScoreLevel = 1;
            ApplicationSettings.SaveGameLevel();

            ApplicationSettings.currentLifeCount = 2;
            ApplicationSettings.SaveCurrentLifeCount();

            ApplicationSettings.currentScoreDollarAmount = 0;
            ApplicationSettings.SaveScore();
            ApplicationSettings.isHighScore = false;
            ApplicationSettings.comingFromMainMenu = false;
            // Play time is recorded on every fresh start, just as LoadNextLevel records it after a
            // Win.
            ApplicationSettings.AddPlayTime();
        }
        else
        {
            // Only a resumed run can reach this branch. A fresh run clears comingFromMainMenu
            // above, so it never shows the continuing banner.
            if (ApplicationSettings.comingFromMainMenu)
                StartCoroutine(FlashContinuing());
        }

        // Maps the global level to a round 1–15 with integer division. Level 1 gives 1, and 15
        // gives 15 - (14 / 15) * 15 = 15. Level 16 gives 16 - (15 / 15) * 15 = 1, and 31 gives 31
        // - 30 = 1. The branches above guarantee Value is present here.
        currentRound = ApplicationSettings.currentGameScoreLevel.Value - ((ApplicationSettings.currentGameScoreLevel.Value - 1) / 15) * 15;

        // Scene objects are found by exact name, and GameObject.Find returns only active objects.
        // Each of these must exist and be active now, or the calls that follow on them fail.
        knife = GameObject.Find("Knife");

        dollarBill = GameObject.Find("DollarBill");
        // The bill on the table shows the whole-money sprite chosen by this round.
        dollarBill.GetComponent<SpriteRenderer>().sprite = GetMoneySprite(false);

        // Money must be looked up before it is deactivated, because Find would not return it
        // afterwards. StartLevel reactivates it.
        money = GameObject.Find("Money");
        money.SetActive(false);

        // The returned play ID is stored in ApplicationSettings. Later loads of this scene see it
        // non-null and leave the running track alone.
        if (ApplicationSettings.soundOn && ApplicationSettings.backgroundMusicPlayID == null && allowMusic)
            ApplicationSettings.backgroundMusicPlayID = EazySoundManager.PlayMusic(backgroundMusic, 0.1f, true, true);

        guillotine = GameObject.Find("Guillotine");
        // The knife starts raised, so the first stroke Update begins travels down from here.
        knife.transform.localPosition = guillotineStartLocation;

        scoreRank = GameObject.Find("ScoreRank");

        // The round picks the row, and SetChopSpeed picks the table itself from the saved global
        // level.
        SetChopSpeed(currentRound);

        // In this custom format each # prints a digit only when needed, the final 0 forces at
        // least one digit, and commas mark the culture's group separator. So 0 prints as $0 and
        // 1500000 as $1,500,000 where commas group thousands.
        GameObject.Find("CurrentScoreDollarAmount").GetComponent<TextMeshProUGUI>().text = ApplicationSettings.currentScoreDollarAmount.ToString("$###,###,###,###,###,##0");

        // Labels all 15 rungs with this block's prizes and hides their highlight images. They are
        // added in rung order so FlashScoreRank can index them by round - 1.
        foreach (int levelNumber in Enumerable.Range(1, 15))
        {
            GameObject scoreText = GameObject.Find("Score" + levelNumber);
            // Example: during levels 16–30, rung 3 reads $10 because GetDollarForLevel uses the
            // second table.
            scoreText.transform.Find("ScoreLevelDollarAmount").gameObject.GetComponent<TextMeshProUGUI>().text = GetDollarForLevel(levelNumber).ToString("$###,###,###,##0");
            scoreText.GetComponent<Image>().enabled = false;
            scoreRanks.Add(scoreText);
        }

        // Scaled to zero and deactivated so StartUpRoundStuff can reactivate it and grow it from 0
        // to 1.
        scoreRank.transform.localScale = new Vector3(0f, 0f, 0f);
        scoreRank.SetActive(false);

        // handStartLocation is a world position and is applied before playerStartPosition is
        // copied below.
        player.transform.position = handStartLocation;

        // A count of exactly one life gives the left arm. Every other count, including two after a
        // fresh start, gives the right arm.
        if (ApplicationSettings.currentLifeCount == 1)
            rightHanded = false;
        else
            rightHanded = true;

        rightArm.SetActive(rightHanded);
        leftArm.SetActive(!rightHanded);

        // The prize label stays hidden until StartLevel fills and shows it.
        levelScoreDollar.SetActive(false);
        playerChopped = false;
        // Copied after the player has been moved to handStartLocation, so the idle bob centres on
        // that spot.
        playerStartPosition = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);

        // IdleArm must come after playerStartPosition is set, since it measures its targets from
        // it. StartUpRoundStuff then runs the round's timeline.
        IdleArm();
        StartCoroutine(StartUpRoundStuff());
        
    }

    IEnumerator FlashContinuing()
    {
        // Waits 6 s, then shows the banner for 4 s. The flag is cleared as soon as the banner
        // shows, so the next load in this run does not show it again.
        yield return new WaitForSeconds(6f);
        continuing.SetActive(true);
        ApplicationSettings.comingFromMainMenu = false;
        yield return new WaitForSeconds(4f);
        continuing.SetActive(false);
    }

    /// <summary>
    /// Hides every rung highlight, waits secondsToWait, then lights this round's rung: red takes
    /// priority, then yellow, with green as the fallback. The blink snaps alpha to 0, holds 0.15 s,
    /// snaps to 1 and holds 0.15 s, looping ten times. It lasts about 3 s and ends fully visible.
    /// StartUpRoundStuff passes (false, true, 0.5), giving a yellow rung.
    /// </summary>
    IEnumerator FlashScoreRank(bool red, bool yellow, float secondsToWait)
    {
        foreach (var score in scoreRanks)
        {
            score.GetComponent<Image>().enabled = false;
        }
        yield return new WaitForSeconds(secondsToWait);

        // Needs currentRound between 1 and 15 and all fifteen rungs found in Start, or ElementAt
        // throws.
        var image = scoreRanks.ElementAt(currentRound - 1).GetComponent<Image>();
        image.sprite = red ? redBar : yellow ? yellowBar : greenBar;
        image.enabled = true;

        // The sequence is not stored, so nothing here stops it early. It runs its ten loops on its
        // own.
        DOTween.Sequence()
            .Append(image.DOFade(0f, 0))
            .AppendInterval(0.15f)
            .Append(image.DOFade(1f, 0))
            .AppendInterval(0.15f)
            .SetLoops(10);
    }

    /// <summary>
    /// Second phase of the timeline, started together with the ladder animation. After 5 s the
    /// money slides in, the ladder shrinks away and this round's prize is shown. Grabbing opens
    /// only when the 1.6 s slide ends, about 0.75 + 5 + 1.6 = 7.35 s after Start.
    /// </summary>
    IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(5f);

        money.SetActive(true);
        money.transform.position = moneyStartLocation;
        // The Animator is off during the slide and switched back on in the same callback that
        // enables grabbing.
        money.GetComponent<Animator>().enabled = false;
        money.transform.DOMove(moneyEndLocation, 1.6f).SetEase(Ease.Linear).OnComplete(() =>
        {
            playerCanGrab = true;
            money.GetComponent<Animator>().enabled = true;
        });
        // The ladder shrinks over 0.25 s and is then deactivated, ending the highlight started by
        // FlashScoreRank.
        scoreRank.transform.DOScale(0f, 0.25f).OnComplete(() =>
        {
            scoreRank.SetActive(false);
        });
        levelScoreDollar.SetActive(true);
        // Shows the same amount SuccessfullyCompletedGrab will bank for this round.
        levelScoreDollar.GetComponentInChildren<TextMeshProUGUI>().text = GetDollarForLevel(currentRound).ToString("$###,###,###,##0");

    }

    /// <summary>
    /// Fills the five timing fields for a round. The outer if picks a table by the saved global
    /// level in steps of 15, and every level above 135 uses the last table. The switch then picks
    /// the row by the round passed in. Each row sets seconds per knife leg, long pause, strokes per
    /// cycle and the short-pause range. The default rows cover any argument outside 1–15.
    /// </summary>
    void SetChopSpeed(int level)
    {
        #region Level 1 - 15
        if (ApplicationSettings.currentGameScoreLevel.Value <= 15)
        {
            switch (level)
            {
                case 1: //level 1
                    // Round 1 trace: 0.3 s down plus 0.3 s up is 0.6 s per stroke, followed by a
                    // random 0–1 s gap. After the fifth stroke EndChop schedules a 3 s pause
                    // instead and resets the count.
                    currentGuillotineSpeed = 0.3f;
                    betweenChopCyclePauseSeconds = 3;
                    chopsPerCycle = 5;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 1f;
                    break;
                case 2: //level 2

                    // Round 2: 0.58 s per stroke, six strokes per cycle, short gaps up to 0.9 s,
                    // and a long pause of about 2.82 s.
                    currentGuillotineSpeed = 0.29f;
                    betweenChopCyclePauseSeconds = 2.819785f;
                    chopsPerCycle = 6;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.9f;


                    break;
                case 3: //level 3

                    currentGuillotineSpeed = 0.25f;
                    betweenChopCyclePauseSeconds = 2.4f;
                    // Round 3: nine strokes at 0.5 s each is 4.5 s of knife travel per cycle, plus
                    // up to eight short gaps of 0–0.9 s before the 2.4 s pause.
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.9f;

                    break;
                case 4: //level 4

                    // Round 4: 13 strokes × 2 × 0.2306 s is about 6.0 s of travel per cycle, the
                    // longest burst in this table apart from round 8.
                    currentGuillotineSpeed = 0.2305762f;
                    betweenChopCyclePauseSeconds = 1.882119f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.75f;

                    break;
                case 5: //level 5

                    // Rows do not all rise in stroke count: round 5 uses 8 strokes per cycle after
                    // round 4's 13.
                    currentGuillotineSpeed = 0.2208145f;
                    betweenChopCyclePauseSeconds = 1.905449f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.8f;

                    break;
                case 6: //level 6

                    currentGuillotineSpeed = 0.2016284f;
                    betweenChopCyclePauseSeconds = 1.7755458f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6f;

                    break;
                case 7: //level 7

                    // Round 7: about 0.53 s per stroke, six strokes, then a 1.12 s pause.
                    currentGuillotineSpeed = 0.2661157f;
                    betweenChopCyclePauseSeconds = 1.122685f;
                    chopsPerCycle = 6;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.8f;

                    break;
                case 8: //level 8

                    currentGuillotineSpeed = 0.2591045f;
                    betweenChopCyclePauseSeconds = 1.56566f;
                    // Round 8: 14 strokes × 2 × 0.2591 s is about 7.25 s of travel before the 1.57
                    // s pause.
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.8f;
                    break;
                case 9: //level 9

                    currentGuillotineSpeed = 0.2024432f;
                    betweenChopCyclePauseSeconds = 1.76835f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.8f;

                    break;
                case 10: //level 10

                    currentGuillotineSpeed = 0.2420587f;
                    betweenChopCyclePauseSeconds = 1.191303f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7f;

                    break;
                case 11: //level 11

                    currentGuillotineSpeed = 0.2178856f;
                    betweenChopCyclePauseSeconds = 2.185101f;
                    chopsPerCycle = 4;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.8f;

                    break;
                case 12: //level 12

                    currentGuillotineSpeed = 0.279978f;
                    betweenChopCyclePauseSeconds = 1.14165f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7f;

                    break;
                case 13: //level 13

                    currentGuillotineSpeed = 0.2490449f;
                    betweenChopCyclePauseSeconds = 1.055202f;
                    chopsPerCycle = 7;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7f;

                    break;
                case 14: //level 14

                    currentGuillotineSpeed = 0.2271598f;
                    betweenChopCyclePauseSeconds = 1.183391f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7f;

                    break;
                case 15: //level 15

                    // Round 15 of the first block: about 0.39 s per stroke, eleven strokes, then a
                    // 1.26 s pause.
                    currentGuillotineSpeed = 0.1964162f;
                    betweenChopCyclePauseSeconds = 1.257088f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.65f;

                    break;
                // Any round outside 1–15 for levels up to 15 falls back to 0.3 s legs, nine
                // strokes and a 3 s pause.
                default:
                    currentGuillotineSpeed = 0.3f;
                    betweenChopCyclePauseSeconds = 3;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.8f;
                    break;

            }
        }
        #endregion
        #region Level 15 - 30
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 30)
        {
            // Levels 16–30, where rounds run 1–15 again (level 16 is round 1). Legs take about
            // 0.170–0.196 s, and short-gap maxima vary by row instead of using the round numbers
            // of the first table.
            switch (level)
            {

                case 1:

                    // Round 1 here: 14 strokes × 2 × 0.1705 s is about 4.77 s of travel before a
                    // 1.57 s pause.
                    currentGuillotineSpeed = 0.1705211f;
                    betweenChopCyclePauseSeconds = 1.572676f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7673939f;

                    break;
                case 2:

                    currentGuillotineSpeed = 0.1961289f;
                    betweenChopCyclePauseSeconds = 2.465319f;
                    chopsPerCycle = 10;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.710004f;


                    break;
                case 3:

                    currentGuillotineSpeed = 0.1921502f;
                    betweenChopCyclePauseSeconds = 0.9980013f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7774284f;

                    break;
                case 4:

                    currentGuillotineSpeed = 0.1823914f;
                    betweenChopCyclePauseSeconds = 1.321289f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7808428f;

                    break;
                case 5:

                    currentGuillotineSpeed = 0.1774564f;
                    betweenChopCyclePauseSeconds = 1.48064f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6954223f;

                    break;
                case 6:

                    currentGuillotineSpeed = 0.1826996f;
                    betweenChopCyclePauseSeconds = 1.567113f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7585818f;

                    break;
                case 7:

                    currentGuillotineSpeed = 0.1941064f;
                    betweenChopCyclePauseSeconds = 2.474813f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6561539f;

                    break;
                case 8:

                    currentGuillotineSpeed = 0.1964077f;
                    betweenChopCyclePauseSeconds = 1.475071f;
                    chopsPerCycle = 7;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7014469f;
                    break;
                case 9:

                    currentGuillotineSpeed = 0.1891816f;
                    betweenChopCyclePauseSeconds = 1.441499f;
                    // Round 9 here: 19 strokes × 2 × 0.1892 s is about 7.19 s of travel per cycle.
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7599528f;

                    break;
                case 10:

                    currentGuillotineSpeed = 0.1951964f;
                    betweenChopCyclePauseSeconds = 1.210172f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6565967f;

                    break;
                case 11:

                    currentGuillotineSpeed = 0.1915997f;
                    betweenChopCyclePauseSeconds = 1.505064f;
                    chopsPerCycle = 6;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6556385f;

                    break;
                case 12:

                    currentGuillotineSpeed = 0.1896975f;
                    betweenChopCyclePauseSeconds = 0.9650862f;
                    chopsPerCycle = 7;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7754816f;

                    break;
                case 13:

                    currentGuillotineSpeed = 0.179412f;
                    betweenChopCyclePauseSeconds = 1.293993f;
                    chopsPerCycle = 7;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7882291f;

                    break;
                case 14:

                    currentGuillotineSpeed = 0.1720229f;
                    betweenChopCyclePauseSeconds = 1.07899f;
                    // Round 14 here: 19 strokes × 2 × 0.1720 s is about 6.54 s of travel before a
                    // 1.08 s pause.
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6959879f;

                    break;
                case 15:

                    currentGuillotineSpeed = 0.1705456f;
                    betweenChopCyclePauseSeconds = 1.422133f;
                    chopsPerCycle = 10;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7750709f;

                    break;
                // Same fallback role as the first table's default, with 0.2 s legs and a 2.5 s
                // pause.
                default:
                    currentGuillotineSpeed = 0.2f;
                    betweenChopCyclePauseSeconds = 2.5;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.8f;
                    break;
            }

        }
        #endregion
        #region Level 30 - 45
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 45)
        {
            // Levels 31–45. Legs take about 0.130–0.154 s, and short-gap maxima sit between about
            // 0.61 and 0.68 s.
            switch (level)
            {
                case 1:

                    currentGuillotineSpeed = 0.1417714f;
                    betweenChopCyclePauseSeconds = 2.094598f;
                    chopsPerCycle = 17;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6798555f;

                    break;
                case 2:

                    currentGuillotineSpeed = 0.1402275f;
                    betweenChopCyclePauseSeconds = 1.183105f;
                    chopsPerCycle = 10;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6561013f;

                    break;
                case 3:

                    currentGuillotineSpeed = 0.1463597f;
                    betweenChopCyclePauseSeconds = 1.245037f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6529564f;

                    break;
                case 4:

                    currentGuillotineSpeed = 0.1400132f;
                    betweenChopCyclePauseSeconds = 1.356015f;
                    // Round 4 here: 18 strokes × 2 × 0.14 s is about 5.04 s of travel before a
                    // 1.36 s pause.
                    chopsPerCycle = 18;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6499993f;

                    break;
                case 5:

                    currentGuillotineSpeed = 0.1485514f;
                    betweenChopCyclePauseSeconds = 1.517342f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6259949f;

                    break;
                case 6:

                    currentGuillotineSpeed = 0.1527827f;
                    betweenChopCyclePauseSeconds = 1.123405f;
                    chopsPerCycle = 7;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6682239f;

                    break;
                case 7:

                    currentGuillotineSpeed = 0.1532907f;
                    betweenChopCyclePauseSeconds = 2.006833f;
                    chopsPerCycle = 18;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.662801f;

                    break;
                case 8:

                    currentGuillotineSpeed = 0.1464835f;
                    betweenChopCyclePauseSeconds = 1.425646f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6590075f;
                    break;
                case 9:

                    currentGuillotineSpeed = 0.1381113f;
                    betweenChopCyclePauseSeconds = 0.9375021f;
                    chopsPerCycle = 10;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6792027f;

                    break;
                case 10:

                    currentGuillotineSpeed = 0.1542779f;
                    betweenChopCyclePauseSeconds = 1.790033f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6172767f;

                    break;
                case 11:

                    currentGuillotineSpeed = 0.1301683f;
                    betweenChopCyclePauseSeconds = 1.075774f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6078103f;

                    break;
                case 12:

                    currentGuillotineSpeed = 0.1345285f;
                    betweenChopCyclePauseSeconds = 1.824494f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.678205f;

                    break;
                case 13:

                    currentGuillotineSpeed = 0.1445118f;
                    betweenChopCyclePauseSeconds = 1.01192f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6297857f;

                    break;
                case 14:

                    currentGuillotineSpeed = 0.137598f;
                    betweenChopCyclePauseSeconds = 1.61042f;
                    chopsPerCycle = 15;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6177309f;

                    break;
                case 15:

                    currentGuillotineSpeed = 0.1484391f;
                    betweenChopCyclePauseSeconds = 1.031909f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6541088f;

                    break;
                default:
                    currentGuillotineSpeed = 0.16f;
                    betweenChopCyclePauseSeconds = 2.1f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.7f;
                    break;
            }

        }
        #endregion
        #region Level 45 - 60
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 60)
        {
            // Levels 46–60. Legs take about 0.101–0.130 s, and short-gap maxima drop to about
            // 0.42–0.59 s.
            switch (level)
            {
                case 1:

                    currentGuillotineSpeed = 0.1084548f;
                    betweenChopCyclePauseSeconds = 1.125185f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4432137f;

                    break;
                case 2:

                    currentGuillotineSpeed = 0.1145575f;
                    betweenChopCyclePauseSeconds = 0.8558396f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4340757f;

                    break;
                case 3:

                    currentGuillotineSpeed = 0.1009203f;
                    betweenChopCyclePauseSeconds = 0.9403181f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4627831f;

                    break;
                case 4:

                    currentGuillotineSpeed = 0.1114574f;
                    betweenChopCyclePauseSeconds = 1.342706f;
                    chopsPerCycle = 15;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.5943491f;

                    break;
                case 5:

                    currentGuillotineSpeed = 0.1277421f;
                    betweenChopCyclePauseSeconds = 1.026142f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4221431f;

                    break;
                case 6:

                    currentGuillotineSpeed = 0.1134949f;
                    betweenChopCyclePauseSeconds = 1.5136f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4608877f;

                    break;
                case 7:

                    currentGuillotineSpeed = 0.1179547f;
                    betweenChopCyclePauseSeconds = 1.282747f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.5673823f;

                    break;
                case 8:

                    currentGuillotineSpeed = 0.1217696f;
                    betweenChopCyclePauseSeconds = 1.147128f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.5499773f;
                    break;
                case 9:

                    currentGuillotineSpeed = 0.1205613f;
                    betweenChopCyclePauseSeconds = 1.142522f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4180419f;

                    break;
                case 10:

                    currentGuillotineSpeed = 0.1298983f;
                    betweenChopCyclePauseSeconds = 1.125826f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4305337f;

                    break;
                case 11:

                    currentGuillotineSpeed = 0.1030424f;
                    betweenChopCyclePauseSeconds = 1.541076f;
                    chopsPerCycle = 10;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4707943f;

                    break;
                case 12:

                    currentGuillotineSpeed = 0.1279719f;
                    betweenChopCyclePauseSeconds = 1.320973f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.5400823f;

                    break;
                case 13:

                    currentGuillotineSpeed = 0.121399f;
                    betweenChopCyclePauseSeconds = 1.27944f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4891583f;

                    break;
                case 14:

                    currentGuillotineSpeed = 0.1289718f;
                    betweenChopCyclePauseSeconds = 1.353559f;
                    chopsPerCycle = 15;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.5080543f;

                    break;
                case 15:

                    currentGuillotineSpeed = 0.1026867f;
                    betweenChopCyclePauseSeconds = 1.235099f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4312603f;

                    break;
                default:
                    currentGuillotineSpeed = 0.13f;
                    betweenChopCyclePauseSeconds = 1.8f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.6f;
                    break;
            }

        }
        #endregion
        #region Level 60 - 75
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 75)
        {
            // Levels 61–75. Legs take about 0.092–0.116 s, and long pauses shorten to about
            // 0.73–1.17 s.
            switch (level)
            {
                case 1:

                    currentGuillotineSpeed = 0.1135716f;
                    betweenChopCyclePauseSeconds = 0.917091f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4346906f;

                    break;
                case 2:

                    currentGuillotineSpeed = 0.0985958f;
                    betweenChopCyclePauseSeconds = 0.849081f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3547435f;

                    break;
                case 3:

                    currentGuillotineSpeed = 0.1008443f;
                    betweenChopCyclePauseSeconds = 0.8932029f;
                    chopsPerCycle = 15;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3856173f;

                    break;
                case 4:

                    currentGuillotineSpeed = 0.1015704f;
                    betweenChopCyclePauseSeconds = 0.7335692f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4284848f;

                    break;
                case 5:

                    // Round 5 here: 19 strokes × 2 × 0.0957 s is about 3.64 s of travel before a
                    // 0.73 s pause.
                    currentGuillotineSpeed = 0.09574615f;
                    betweenChopCyclePauseSeconds = 0.7292117f;
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3969682f;

                    break;
                case 6:

                    currentGuillotineSpeed = 0.09765565f;
                    betweenChopCyclePauseSeconds = 1.055786f;
                    chopsPerCycle = 17;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.350513f;

                    break;
                case 7:

                    currentGuillotineSpeed = 0.1067952f;
                    betweenChopCyclePauseSeconds = 0.8689927f;
                    chopsPerCycle = 17;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3692582f;

                    break;
                case 8:

                    currentGuillotineSpeed = 0.09189396f;
                    betweenChopCyclePauseSeconds = 1.014327f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.429661f;
                    break;
                case 9:

                    currentGuillotineSpeed = 0.1134265f;
                    betweenChopCyclePauseSeconds = 0.9545132f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3559773f;

                    break;
                case 10:

                    currentGuillotineSpeed = 0.1007368f;
                    betweenChopCyclePauseSeconds = 1.056764f;
                    chopsPerCycle = 15;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3615624f;

                    break;
                case 11:

                    currentGuillotineSpeed = 0.1159432f;
                    betweenChopCyclePauseSeconds = 1.065696f;
                    chopsPerCycle = 15;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4369819f;

                    break;
                case 12:

                    currentGuillotineSpeed = 0.1061233f;
                    betweenChopCyclePauseSeconds = 1.020234f;
                    chopsPerCycle = 10;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3693187f;

                    break;
                case 13:

                    currentGuillotineSpeed = 0.09502033f;
                    betweenChopCyclePauseSeconds = 1.076825f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3815566f;

                    break;
                case 14:

                    currentGuillotineSpeed = 0.1115825f;
                    betweenChopCyclePauseSeconds = 0.888001f;
                    chopsPerCycle = 17;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3720963f;

                    break;
                case 15:

                    currentGuillotineSpeed = 0.1109693f;
                    betweenChopCyclePauseSeconds = 1.170719f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4472328f;

                    break;
                default:
                    currentGuillotineSpeed = 0.12f;
                    betweenChopCyclePauseSeconds = 1.3f;
                    chopsPerCycle = 7;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.5f;
                    break;
            }

        }
        #endregion
        #region Level 75 - 90
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 90)
        {
            // Levels 76–90. Leg times spread widely, from about 0.081 to 0.163 s depending on the
            // round.
            switch (level)
            {
                case 1:

                    currentGuillotineSpeed = 0.1624008f;
                    betweenChopCyclePauseSeconds = 0.8314493f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3705025f;

                    break;
                case 2:

                    // Round 2 here: about 0.165 s per stroke, eight strokes, then a 0.65 s pause.
                    currentGuillotineSpeed = 0.08252437f;
                    betweenChopCyclePauseSeconds = 0.6484973f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3963128f;

                    break;
                case 3:

                    currentGuillotineSpeed = 0.1390605f;
                    betweenChopCyclePauseSeconds = 0.9975805f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3655129f;

                    break;
                case 4:

                    currentGuillotineSpeed = 0.1633317f;
                    betweenChopCyclePauseSeconds = 0.6812729f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3289652f;

                    break;
                case 5:

                    currentGuillotineSpeed = 0.1230758f;
                    betweenChopCyclePauseSeconds = 0.7081985f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4429359f;

                    break;
                case 6:

                    currentGuillotineSpeed = 0.1615474f;
                    betweenChopCyclePauseSeconds = 0.8078195f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.448597f;

                    break;
                case 7:

                    currentGuillotineSpeed = 0.1294676f;
                    betweenChopCyclePauseSeconds = 0.7183242f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3879243f;

                    break;
                case 8:

                    currentGuillotineSpeed = 0.1035104f;
                    betweenChopCyclePauseSeconds = 0.9147581f;
                    chopsPerCycle = 15;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3636532f;
                    break;
                case 9:

                    currentGuillotineSpeed = 0.152954f;
                    betweenChopCyclePauseSeconds = 0.6703808f;
                    chopsPerCycle = 10;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4166628f;

                    break;
                case 10:

                    currentGuillotineSpeed = 0.14442f;
                    betweenChopCyclePauseSeconds = 0.8368585f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4311056f;

                    break;
                case 11:

                    currentGuillotineSpeed = 0.1089875f;
                    betweenChopCyclePauseSeconds = 0.9453509f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3399171f;

                    break;
                case 12:

                    currentGuillotineSpeed = 0.1388958f;
                    betweenChopCyclePauseSeconds = 0.819178f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4434642f;

                    break;
                case 13:

                    currentGuillotineSpeed = 0.1177958f;
                    betweenChopCyclePauseSeconds = 1.078604f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4079858f;

                    break;
                case 14:

                    currentGuillotineSpeed = 0.1244613f;
                    betweenChopCyclePauseSeconds = 1.078525f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4242123f;

                    break;
                case 15:

                    currentGuillotineSpeed = 0.08079959f;
                    betweenChopCyclePauseSeconds = 1.034431f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4411634f;

                    break;
                default:
                    currentGuillotineSpeed = 0.12f;
                    betweenChopCyclePauseSeconds = 1.1f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.45f;
                    break;
            }

        }
        #endregion
        #region Level 90 - 105
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 105)
        {
            // Levels 91–105. Strokes per cycle reach up to 22.
            switch (level)
            {
                case 1:

                    currentGuillotineSpeed = 0.1268105f;
                    betweenChopCyclePauseSeconds = 0.6827319f;
                    // Round 1 here: 22 strokes × 2 × 0.1268 s is about 5.58 s of travel before a
                    // 0.68 s pause.
                    chopsPerCycle = 22;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3777054f;

                    break;
                case 2:

                    currentGuillotineSpeed = 0.1274221f;
                    betweenChopCyclePauseSeconds = 0.8794562f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3459035f;

                    break;
                case 3:

                    currentGuillotineSpeed = 0.1356377f;
                    betweenChopCyclePauseSeconds = 0.9300187f;
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3774385f;

                    break;
                case 4:

                    currentGuillotineSpeed = 0.1121621f;
                    betweenChopCyclePauseSeconds = 0.6995416f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3631954f;

                    break;
                case 5:

                    currentGuillotineSpeed = 0.1142839f;
                    betweenChopCyclePauseSeconds = 0.9837617f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2574603f;

                    break;
                case 6:

                    currentGuillotineSpeed = 0.09649363f;
                    betweenChopCyclePauseSeconds = 0.6583194f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3698025f;

                    break;
                case 7:

                    currentGuillotineSpeed = 0.1351044f;
                    betweenChopCyclePauseSeconds = 0.868466f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.381727f;

                    break;
                case 8:

                    currentGuillotineSpeed = 0.07568751f;
                    betweenChopCyclePauseSeconds = 0.9944977f;
                    chopsPerCycle = 21;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.410079f;
                    break;
                case 9:

                    currentGuillotineSpeed = 0.1286668f;
                    betweenChopCyclePauseSeconds = 0.9925656f;
                    chopsPerCycle = 17;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2798007f;

                    break;
                case 10:

                    currentGuillotineSpeed = 0.1140222f;
                    betweenChopCyclePauseSeconds = 0.6755677f;
                    chopsPerCycle = 21;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.35636f;

                    break;
                case 11:

                    currentGuillotineSpeed = 0.1399979f;
                    betweenChopCyclePauseSeconds = 0.7850431f;
                    chopsPerCycle = 20;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.29663f;

                    break;
                case 12:

                    currentGuillotineSpeed = 0.120705f;
                    betweenChopCyclePauseSeconds = 0.7195808f;
                    chopsPerCycle = 17;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3111179f;

                    break;
                case 13:

                    currentGuillotineSpeed = 0.08107577f;
                    betweenChopCyclePauseSeconds = 0.7751765f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3609768f;

                    break;
                case 14:

                    currentGuillotineSpeed = 0.1000409f;
                    betweenChopCyclePauseSeconds = 0.76238f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.4159762f;

                    break;
                case 15:

                    currentGuillotineSpeed = 0.08606025f;
                    betweenChopCyclePauseSeconds = 0.6657031f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.395452f;

                    break;
                default:
                    currentGuillotineSpeed = 0.13f;
                    betweenChopCyclePauseSeconds = 1;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.43f;
                    break;
            }

        }
        #endregion
        #region Level 105 - 120
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 120)
        {
            // Levels 106–120. Round 1 here reaches 23 strokes per cycle.
            switch (level)
            {
                case 1:

                    currentGuillotineSpeed = 0.09982311f;
                    betweenChopCyclePauseSeconds = 0.8057277f;
                    chopsPerCycle = 23;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.373329f;

                    break;
                case 2:

                    currentGuillotineSpeed = 0.147036f;
                    betweenChopCyclePauseSeconds = 0.6058297f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2609789f;

                    break;
                case 3:

                    currentGuillotineSpeed = 0.09061846f;
                    betweenChopCyclePauseSeconds = 0.8773582f;
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3129967f;

                    break;
                case 4:

                    currentGuillotineSpeed = 0.1127997f;
                    betweenChopCyclePauseSeconds = 0.909568f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3867354f;

                    break;
                case 5:

                    currentGuillotineSpeed = 0.148056f;
                    betweenChopCyclePauseSeconds = 0.7094748f;
                    chopsPerCycle = 21;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3052692f;

                    break;
                case 6:

                    currentGuillotineSpeed = 0.1354252f;
                    betweenChopCyclePauseSeconds = 0.6785197f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2514405f;

                    break;
                case 7:

                    currentGuillotineSpeed = 0.1077905f;
                    betweenChopCyclePauseSeconds = 0.6888517f;
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3726088f;

                    break;
                case 8:

                    currentGuillotineSpeed = 0.09234831f;
                    betweenChopCyclePauseSeconds = 0.6035454f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3654414f;
                    break;
                case 9:

                    // Round 9 here: about 0.146 s per stroke, so sixteen strokes take about 2.34 s
                    // of travel.
                    currentGuillotineSpeed = 0.07319925f;
                    betweenChopCyclePauseSeconds = 0.7558224f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3603341f;

                    break;
                case 10:

                    currentGuillotineSpeed = 0.07366652f;
                    betweenChopCyclePauseSeconds = 0.9455184f;
                    chopsPerCycle = 11;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3317827f;

                    break;
                case 11:

                    currentGuillotineSpeed = 0.07056492f;
                    betweenChopCyclePauseSeconds = 0.8965442f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3878259f;

                    break;
                case 12:

                    currentGuillotineSpeed = 0.07496025f;
                    betweenChopCyclePauseSeconds = 0.9213892f;
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2525431f;

                    break;
                case 13:

                    currentGuillotineSpeed = 0.1209057f;
                    betweenChopCyclePauseSeconds = 0.8422998f;
                    chopsPerCycle = 17;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3907122f;

                    break;
                case 14:

                    currentGuillotineSpeed = 0.1178365f;
                    betweenChopCyclePauseSeconds = 0.9830452f;
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3851481f;

                    break;
                case 15:

                    currentGuillotineSpeed = 0.1060145f;
                    betweenChopCyclePauseSeconds = 0.6065887f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3102226f;

                    break;
                default:
                    currentGuillotineSpeed = 0.13f;
                    betweenChopCyclePauseSeconds = 1;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.43f;
                    break;
            }

        }
        #endregion
        #region Level 120 - 135
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 135)
        {
            // Levels 121–135. Long pauses stay under 1 s in every row.
            switch (level)
            {
                case 1:

                    currentGuillotineSpeed = 0.1045808f;
                    betweenChopCyclePauseSeconds = 0.660069f;
                    chopsPerCycle = 21;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3562608f;

                    break;
                case 2:

                    currentGuillotineSpeed = 0.1103992f;
                    betweenChopCyclePauseSeconds = 0.8079065f;
                    chopsPerCycle = 21;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2563801f;

                    break;
                case 3:

                    currentGuillotineSpeed = 0.1231933f;
                    betweenChopCyclePauseSeconds = 0.9214928f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2944244f;

                    break;
                case 4:

                    currentGuillotineSpeed = 0.1313744f;
                    betweenChopCyclePauseSeconds = 0.7167437f;
                    chopsPerCycle = 20;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3372605f;

                    break;
                case 5:

                    currentGuillotineSpeed = 0.1158513f;
                    betweenChopCyclePauseSeconds = 0.7398621f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2938581f;

                    break;
                case 6:

                    currentGuillotineSpeed = 0.1189465f;
                    betweenChopCyclePauseSeconds = 0.7082855f;
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3261835f;

                    break;
                case 7:

                    currentGuillotineSpeed = 0.1034133f;
                    betweenChopCyclePauseSeconds = 0.8241345f;
                    chopsPerCycle = 22;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2853367f;

                    break;
                case 8:

                    currentGuillotineSpeed = 0.1100586f;
                    betweenChopCyclePauseSeconds = 0.9029121f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3449069f;
                    break;
                case 9:

                    currentGuillotineSpeed = 0.07311022f;
                    betweenChopCyclePauseSeconds = 0.9998981f;
                    chopsPerCycle = 23;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3476305f;

                    break;
                case 10:

                    currentGuillotineSpeed = 0.117366f;
                    betweenChopCyclePauseSeconds = 0.986845f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2611268f;

                    break;
                case 11:

                    currentGuillotineSpeed = 0.09743129f;
                    betweenChopCyclePauseSeconds = 0.8989909f;
                    chopsPerCycle = 18;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3377678f;

                    break;
                case 12:

                    currentGuillotineSpeed = 0.1458993f;
                    betweenChopCyclePauseSeconds = 0.8057784f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3135828f;

                    break;
                case 13:

                    currentGuillotineSpeed = 0.08473802f;
                    betweenChopCyclePauseSeconds = 0.6662989f;
                    chopsPerCycle = 10;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3194908f;

                    break;
                case 14:

                    currentGuillotineSpeed = 0.1401899f;
                    betweenChopCyclePauseSeconds = 0.7602684f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3583066f;

                    break;
                case 15:

                    currentGuillotineSpeed = 0.0965156f;
                    betweenChopCyclePauseSeconds = 0.8945792f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3067781f;

                    break;
                default:
                    currentGuillotineSpeed = 0.13f;
                    betweenChopCyclePauseSeconds = 1;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.43f;
                    break;
            }

        }
        #endregion
        #region Level 135 - 150
        else
        {
            // Every saved level above 135 lands here. Levels past 150 keep reusing this table with
            // rounds cycling 1–15.
            switch (level)
            {
                case 1:

                    currentGuillotineSpeed = 0.07424917f;
                    betweenChopCyclePauseSeconds = 0.6597308f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3829638f;

                    break;
                case 2:

                    currentGuillotineSpeed = 0.1328211f;
                    betweenChopCyclePauseSeconds = 0.6617279f;
                    chopsPerCycle = 15;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3999739f;

                    break;
                case 3:

                    currentGuillotineSpeed = 0.08464118f;
                    betweenChopCyclePauseSeconds = 0.760168f;
                    chopsPerCycle = 21;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3126936f;

                    break;
                case 4:

                    currentGuillotineSpeed = 0.1020057f;
                    betweenChopCyclePauseSeconds = 0.9638593f;
                    chopsPerCycle = 8;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2858094f;

                    break;
                case 5:

                    currentGuillotineSpeed = 0.1361988f;
                    betweenChopCyclePauseSeconds = 0.8056701f;
                    chopsPerCycle = 15;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3239842f;

                    break;
                case 6:

                    currentGuillotineSpeed = 0.1292387f;
                    betweenChopCyclePauseSeconds = 0.7006804f;
                    chopsPerCycle = 19;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3308759f;

                    break;
                case 7:

                    currentGuillotineSpeed = 0.1487843f;
                    betweenChopCyclePauseSeconds = 0.9514393f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2700743f;

                    break;
                case 8:

                    currentGuillotineSpeed = 0.1484615f;
                    betweenChopCyclePauseSeconds = 0.7984759f;
                    chopsPerCycle = 14;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3979528f;
                    break;
                case 9:

                    currentGuillotineSpeed = 0.1028302f;
                    betweenChopCyclePauseSeconds = 0.9536054f;
                    chopsPerCycle = 10;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2850276f;

                    break;
                case 10:

                    currentGuillotineSpeed = 0.08967067f;
                    betweenChopCyclePauseSeconds = 0.6619731f;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3909322f;

                    break;
                case 11:

                    // Round 11 here: 23 strokes × 2 × 0.0721 s is about 3.32 s of travel before a
                    // 0.71 s pause.
                    currentGuillotineSpeed = 0.07214238f;
                    betweenChopCyclePauseSeconds = 0.7129736f;
                    chopsPerCycle = 23;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3175568f;

                    break;
                case 12:

                    currentGuillotineSpeed = 0.08201438f;
                    betweenChopCyclePauseSeconds = 0.9166714f;
                    chopsPerCycle = 20;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.427141f;

                    break;
                case 13:

                    currentGuillotineSpeed = 0.1494652f;
                    betweenChopCyclePauseSeconds = 0.7781665f;
                    chopsPerCycle = 13;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.308989f;

                    break;
                case 14:

                    currentGuillotineSpeed = 0.1288733f;
                    betweenChopCyclePauseSeconds = 0.9397756f;
                    chopsPerCycle = 9;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.2802724f;

                    break;
                case 15:

                    currentGuillotineSpeed = 0.09246223f;
                    betweenChopCyclePauseSeconds = 0.9146037f;
                    chopsPerCycle = 12;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.3391989f;

                    break;
                // Every fallback row from levels 91 onward uses these same values.
                default:
                    currentGuillotineSpeed = 0.13f;
                    betweenChopCyclePauseSeconds = 1;
                    chopsPerCycle = 16;
                    minSecondsBetweenChops = 0f;
                    maxSecondsBetweenChops = 0.43f;
                    break;
            }
        }
        #endregion
        
    }


    /// <summary>
    /// Returns the prize for rung level (1–15) of the block the saved level is in, using the same
    /// 15-level thresholds as SetChopSpeed. Anything outside 1–15 returns 0. Start calls it for
    /// every rung, StartLevel for the displayed prize and SuccessfullyCompletedGrab for the amount
    /// banked. The largest value, 3,900,000, fits in int, and AddMoneyToTotalScore widens it to
    /// Int64.
    /// </summary>
    private int GetDollarForLevel(int level)
    {
        #region Level 1 - 15
        if (ApplicationSettings.currentGameScoreLevel.Value <= 15)
        {
            switch (level)
            {
                case 1:
                    // Winning all fifteen rounds of this block banks
                    // 1+2+5+10+20+50+100+500+1,000+5,000+10,000+50,000+100,000+500,000+1,000,000 =
                    // 1,666,688.
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 5;
                case 4:
                    return 10;
                case 5:
                    return 20;
                case 6:
                    return 50;
                case 7:
                    return 100;
                case 8:
                    return 500;
                case 9:
                    return 1000;
                case 10:
                    return 5000;
                case 11:
                    return 10000;
                case 12:
                    return 50000;
                case 13:
                    return 100000;
                case 14:
                    return 500000;
                case 15:
                    return 1000000;
                // Reached only for a rung outside 1–15. A zero prize leaves the total unchanged.
                default:
                    return 0;
            }
        }
        #endregion
        #region Level 15 - 30
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 30)
        {
            // Each prize here is exactly double the matching round of the first table, from 2 up
            // to 2,000,000.
            switch (level)
            {
                case 1:
                    return 2;
                case 2:
                    return 4;
                case 3:
                    return 10;
                case 4:
                    return 20;
                case 5:
                    return 40;
                case 6:
                    return 100;
                case 7:
                    return 200;
                case 8:
                    return 1000;
                case 9:
                    return 2000;
                case 10:
                    return 10000;
                case 11:
                    return 20000;
                case 12:
                    return 100000;
                case 13:
                    return 200000;
                case 14:
                    return 1000000;
                case 15:
                    return 2000000;
                default:
                    return 0;
            }
        }
        #endregion
        #region Level 30 - 45
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 45)
        {
            // Levels 31–45: prizes from 3 up to 2,300,000 at round 15.
            switch (level)
            {
                case 1:
                    return 3;
                case 2:
                    return 6;
                case 3:
                    return 12;
                case 4:
                    return 30;
                case 5:
                    return 55;
                case 6:
                    return 80;
                case 7:
                    return 250;
                case 8:
                    return 1500;
                case 9:
                    return 3000;
                case 10:
                    return 15000;
                case 11:
                    return 40000;
                case 12:
                    return 200000;
                case 13:
                    return 300000;
                case 14:
                    return 1200000;
                case 15:
                    return 2300000;
                default:
                    return 0;
            }
        }
        #endregion
        #region Level 45 - 60
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 60)
        {
            // Levels 46–60: prizes from 4 up to 2,525,000 at round 15.
            switch (level)
            {
                case 1:
                    return 4;
                case 2:
                    return 7;
                case 3:
                    return 15;
                case 4:
                    return 38;
                case 5:
                    return 69;
                case 6:
                    return 99;
                case 7:
                    return 300;
                case 8:
                    return 2500;
                case 9:
                    return 4100;
                case 10:
                    return 19050;
                case 11:
                    return 48500;
                case 12:
                    return 250000;
                case 13:
                    return 400000;
                case 14:
                    return 1500000;
                case 15:
                    return 2525000;
                default:
                    return 0;
            }
        }
        #endregion
        #region Level 60 - 75
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 75)
        {
            // Levels 61–75: prizes from 5 up to 2,700,000.
            switch (level)
            {
                case 1:
                    return 5;
                case 2:
                    return 9;
                case 3:
                    return 21;
                case 4:
                    return 45;
                case 5:
                    return 80;
                case 6:
                    return 120;
                case 7:
                    return 425;
                case 8:
                    return 3100;
                case 9:
                    return 5000;
                case 10:
                    return 22000;
                case 11:
                    return 55000;
                case 12:
                    return 300000;
                case 13:
                    return 485000;
                case 14:
                    return 1900000;
                case 15:
                    return 2700000;
                default:
                    return 0;
            }
        }
        #endregion
        #region Level 75 - 90
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 90)
        {
            // Levels 76–90: round 1 again pays 5, and round 15 pays 2,900,000.
            switch (level)
            {
                case 1:
                    return 5;
                case 2:
                    return 15;
                case 3:
                    return 30;
                case 4:
                    return 50;
                case 5:
                    return 99;
                case 6:
                    return 190;
                case 7:
                    return 500;
                case 8:
                    return 3600;
                case 9:
                    return 6000;
                case 10:
                    return 25000;
                case 11:
                    return 57500;
                case 12:
                    return 321000;
                case 13:
                    return 500000;
                case 14:
                    return 2000000;
                case 15:
                    return 2900000;
                default:
                    return 0;
            }
        }
        #endregion
        #region Level 90 - 105
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 105)
        {
            // Levels 91–105: prizes from 10 up to 3,005,002.
            switch (level)
            {
                case 1:
                    return 10;
                case 2:
                    return 20;
                case 3:
                    return 44;
                case 4:
                    return 60;
                case 5:
                    return 120;
                case 6:
                    return 250;
                case 7:
                    return 750;
                case 8:
                    return 4000;
                case 9:
                    return 7500;
                case 10:
                    return 30000;
                case 11:
                    return 62500;
                case 12:
                    return 375000;
                case 13:
                    return 580000;
                case 14:
                    return 2150000;
                case 15:
                    return 3005002;
                default:
                    return 0;
            }
        }
        #endregion
        #region Level 105 - 120
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 120)
        {
            // Levels 106–120: prizes from 15 up to 3,300,000.
            switch (level)
            {
                case 1:
                    return 15;
                case 2:
                    return 30;
                case 3:
                    return 75;
                case 4:
                    return 100;
                case 5:
                    return 213;
                case 6:
                    return 420;
                case 7:
                    return 950;
                case 8:
                    return 4900;
                case 9:
                    return 8500;
                case 10:
                    return 35000;
                case 11:
                    return 70000;
                case 12:
                    return 425000;
                case 13:
                    return 620000;
                case 14:
                    return 2500000;
                case 15:
                    return 3300000;
                default:
                    return 0;
            }
        }
        #endregion
        #region Level 120 - 135
        else if (ApplicationSettings.currentGameScoreLevel.Value <= 135)
        {
            // Levels 121–135: prizes from 20 up to 3,703,003.
            switch (level)
            {
                case 1:
                    return 20;
                case 2:
                    return 50;
                case 3:
                    return 100;
                case 4:
                    return 300;
                case 5:
                    return 500;
                case 6:
                    return 800;
                case 7:
                    return 1150;
                case 8:
                    return 5500;
                case 9:
                    return 9500;
                case 10:
                    return 40000;
                case 11:
                    return 85000;
                case 12:
                    return 485000;
                case 13:
                    return 700000;
                case 14:
                    return 2950050;
                case 15:
                    return 3703003;
                default:
                    return 0;
            }
        }
        #endregion
        #region Level 135 - 150
        else
        {
            // Every level above 135: prizes from 25 up to 3,900,000.
            switch (level)
            {
                case 1:
                    return 25;
                case 2:
                    return 75;
                case 3:
                    return 200;
                case 4:
                    return 500;
                case 5:
                    return 900;
                case 6:
                    return 1500;
                case 7:
                    return 2005;
                case 8:
                    return 7500;
                case 9:
                    return 10000;
                case 10:
                    return 50000;
                case 11:
                    return 95000;
                case 12:
                    return 500000;
                case 13:
                    return 750000;
                case 14:
                    return 3000000;
                case 15:
                    return 3900000;
                default:
                    return 0;
            }
        }
        #endregion
    }

    /// <summary>
    /// First phase of the timeline, started at the end of Start. After 0.75 s the ladder is
    /// reactivated and grown from scale 0 to 1 over 0.25 s, and only then does FlashScoreRank
    /// begin. firstUpdate is set and StartLevel is started right away, not after the scale tween,
    /// so the knife starts cycling at about 0.75 s.
    /// </summary>
    IEnumerator StartUpRoundStuff()
    {
        yield return new WaitForSeconds(0.75f);
        scoreRank.SetActive(true);
        scoreRank.transform.localScale = new Vector3(0f, 0f, 0f);
        scoreRank.transform.DOScale(1f, 0.25f).OnComplete(() =>
        {
            // The flash waits another 0.5 s inside FlashScoreRank, so the yellow rung lights about
            // 1.5 s after Start.
            StartCoroutine(FlashScoreRank(false, true, 0.5f));
        });
        // From the next Update on, the knife cycle and click handling run.
        firstUpdate = true;
        StartCoroutine(StartLevel());
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs until StartUpRoundStuff sets firstUpdate, and everything stops once
        // playerChopped is true, including strokes, clicks and hand sprite changes.
        if (!firstUpdate || playerChopped == true)
        {
            return;
        }

        // A pause is cleared once the clock passes it, so the check below can start the next
        // stroke in the same frame.
        if (pauseUntil != null)
        {
            if (System.DateTime.Now >= pauseUntil)
            {
                pauseUntil = null;
            }
        }

        // Starts one stroke. The counter rises first, so with chopsPerCycle 5 the long pause
        // follows the fifth stroke. The chain runs down-tween, RetractGuillotine, up-tween,
        // EndChop, and guillotineChopping stays true across the whole chain.
        if (!guillotineChopping && pauseUntil == null)
        {
            currentChopsInThisCycle += 1;
            guillotineChopping = true;
            // Linear easing keeps the knife at constant speed, so each leg takes exactly
            // currentGuillotineSpeed seconds.
            knife.transform.DOLocalMove(guillotineEndLocation, currentGuillotineSpeed).SetEase(Ease.Linear).OnComplete(RetractGuillotine);
        }

        // A grab counts only on the frame the left button goes down, only after the money has
        // arrived, and only once per round since playerGrabbing stays set.
        if (!playerGrabbing && playerCanGrab && Input.GetMouseButtonDown(0))
        {
            Vector3 screenPos = Input.mousePosition;
            // ScreenToWorldPoint's result is narrowed to a Vector2, dropping z.
            // Physics2D.OverlapPoint returns a 2D collider at that point or null, and only an
            // object named exactly DollarBill counts.
            Vector2 v = Camera.main.ScreenToWorldPoint(screenPos);
            var hit = Physics2D.OverlapPoint(v);

            if (hit != null && hit.gameObject.name == "DollarBill")
            {
                if (idleHandTweener != null)
                {
                    // Kill(false) stops the bob without completing it, so its OnComplete never
                    // calls IdleArm again.
                    idleHandTweener.Kill(false);
                }

                playerGrabbing = true;
                // The first-click flag is set once, and the hint is hidden at the same moment.
                if (!ApplicationSettings.hasClickedMoney)
                {
                    ApplicationSettings.SetHasClickedMoney();
                    instructions.SetActive(false);
                }

                var tween = DOTween.Sequence();
                tween.SetEase(Ease.Linear);

                // Reaches to 2 units right of the bill's x, calls GrabBill at the turn, then
                // returns to the hand's x as read while the sequence is built. Each leg takes
                // playerGrabSpeed seconds. Example: bill at x 1 and hand at x -4 moves to 3 and
                // back to -4. SuccessfullyCompletedGrab runs only when the whole sequence
                // completes.
                tween.Append(player.transform.DOMoveX(dollarBill.transform.position.x + 2, playerGrabSpeed))
                    .AppendCallback(GrabBill)
                    .Append(player.transform.DOMoveX(player.transform.position.x, playerGrabSpeed))
                    .OnComplete(SuccessfullyCompletedGrab);
                handGrabSequence = tween;
            }
        }

        // Once GrabBill sets the timer to 0, this adds one to graphicLevel each frame while it is
        // at most 2. The hand goes through stages 0, 1, 2 and 3 on successive frames and stays at
        // 3.
        if (grabGraphicTimer >= 0 && graphicLevel <= 2)
        {
            if (grabGraphicTimer >= 0)
            {
                graphicLevel += 1;
                grabGraphicTimer = 0;
            }
            else
            {
                grabGraphicTimer += 1;
            }
        }

        // Called every frame. SetPlayerImages returns early when the level is unchanged, so
        // sprites are set only on a change.
        SetPlayerImages(graphicLevel);

        // Checked every frame, so the hint appears on the first frame past 18 s for players who
        // have never clicked the money.
        if (!ApplicationSettings.hasClickedMoney && Time.timeSinceLevelLoad > 18)
        {
            instructions.SetActive(true);
        }
    }

    /// <summary>
    /// Applies the look for graphicLevel to the hand chosen by rightHanded. The parameter shadows
    /// the field of the same name. -1 hides both grabbed arms and shows the intact arm on the
    /// active side. Any other value swaps the intact arm for the grabbed arm, and 0–3 also set the
    /// bottom hand, held money and top hand sprites. Values above 3 swap arms but keep the existing
    /// sprites.
    /// </summary>
    private void SetPlayerImages(int graphicLevel)
    {
        if (lastGraphicLevel == graphicLevel)
        {
            return;
        }

        // In this branch the inactive side's intact arm is switched off explicitly, so only one
        // intact arm shows.
        if (graphicLevel == -1) //chopped
        {
            rightGrabbedArm.SetActive(false);
            leftGrabbedArm.SetActive(false);

            if (rightHanded)
            {
                rightArm.SetActive(true);
                leftArm.SetActive(false);
            }
            else
            {
                rightArm.SetActive(false);
                leftArm.SetActive(true);
            }
        }
        else
        {
            // This branch leaves the opposite side's objects as they are and only switches the
            // active side.
            if (rightHanded)
            {
                rightArm.SetActive(false);
                rightGrabbedArm.SetActive(true);
            }
            else
            {
                leftArm.SetActive(false);
                leftGrabbedArm.SetActive(true);
            }

            if (rightHanded)
            {
                // The held money sprite is the same at every stage; only the hand sprites change
                // from stage to stage.
                if (graphicLevel == 0)
                {
                    player_RightBottomHand.GetComponent<SpriteRenderer>().sprite = rightBottomHand0;
                    player_RightMoney.GetComponent<SpriteRenderer>().sprite = GetMoneySprite(true);
                    player_RightTopHand.GetComponent<SpriteRenderer>().sprite = rightTopHand0;
                }
                else if (graphicLevel == 1)
                {
                    player_RightBottomHand.GetComponent<SpriteRenderer>().sprite = rightBottomHand1;
                    player_RightMoney.GetComponent<SpriteRenderer>().sprite = GetMoneySprite(true);
                    player_RightTopHand.GetComponent<SpriteRenderer>().sprite = rightTopHand1;
                }
                else if (graphicLevel == 2)
                {
                    player_RightBottomHand.GetComponent<SpriteRenderer>().sprite = rightBottomHand2;
                    player_RightMoney.GetComponent<SpriteRenderer>().sprite = GetMoneySprite(true);
                    player_RightTopHand.GetComponent<SpriteRenderer>().sprite = rightTopHand2;
                }
                else if (graphicLevel == 3)
                {
                    player_RightBottomHand.GetComponent<SpriteRenderer>().sprite = rightBottomHand3;
                    player_RightMoney.GetComponent<SpriteRenderer>().sprite = GetMoneySprite(true);
                    player_RightTopHand.GetComponent<SpriteRenderer>().sprite = rightTopHand3;
                }
            }
            else
            {
                if (graphicLevel == 0)
                {
                    player_LeftBottomHand.GetComponent<SpriteRenderer>().sprite = leftBottomHand0;
                    player_LeftMoney.GetComponent<SpriteRenderer>().sprite = GetMoneySprite(true);
                    player_LeftTopHand.GetComponent<SpriteRenderer>().sprite = leftTopHand0;
                }
                else if (graphicLevel == 1)
                {
                    player_LeftBottomHand.GetComponent<SpriteRenderer>().sprite = leftBottomHand1;
                    player_LeftMoney.GetComponent<SpriteRenderer>().sprite = GetMoneySprite(true);
                    player_LeftTopHand.GetComponent<SpriteRenderer>().sprite = leftTopHand1;
                }
                else if (graphicLevel == 2)
                {
                    player_LeftBottomHand.GetComponent<SpriteRenderer>().sprite = leftBottomHand2;
                    player_LeftMoney.GetComponent<SpriteRenderer>().sprite = GetMoneySprite(true);
                    player_LeftTopHand.GetComponent<SpriteRenderer>().sprite = leftTopHand2;
                }
                else if (graphicLevel == 3)
                {
                    player_LeftBottomHand.GetComponent<SpriteRenderer>().sprite = leftBottomHand3;
                    player_LeftMoney.GetComponent<SpriteRenderer>().sprite = GetMoneySprite(true);
                    player_LeftTopHand.GetComponent<SpriteRenderer>().sprite = leftTopHand3;
                }
            }
        }

        // Stored last so the same level passed again is skipped at the top.
        lastGraphicLevel = graphicLevel;
    }

    /// <summary>
    /// Picks this round's money sprite. During levels 1–15 the index is currentRound itself (1–15),
    /// not currentRound - 1. From level 16 on, index 0 is used for every round. grabbed selects the
    /// held version for the hand; otherwise it returns the whole version for the bill.
    /// </summary>
    Sprite GetMoneySprite(bool grabbed)
    {
        if (grabbed)
        {
            return moneyGrabbedSprites[ApplicationSettings.currentGameScoreLevel.Value > 15 ? 0 : currentRound];

        }
        else
        {
            return moneyWholeSprites[ApplicationSettings.currentGameScoreLevel.Value > 15 ? 0 : currentRound];
        }
    }

    /// <summary>
    /// Runs at the turning point of the grab sequence. It hides the bill, sends the money stack up,
    /// resets the hand to stage 0 and starts the per-frame stepping in Update. Calling
    /// SetPlayerImages here shows stage 0 at once instead of waiting for the next Update.
    /// </summary>
    private void GrabBill()
    {
        graphicLevel = 0;
        grabGraphicTimer = 0;
        dollarBill.SetActive(false);
        RetractMoney();
        SetPlayerImages(graphicLevel);
    }

    /// <summary>
    /// Moves the money to world y 15 over 3.25 s, leaving x and z unchanged. A nonzero delay holds
    /// off the start by that many seconds. GrabBill calls it with the default of 0.
    /// </summary>
    public void RetractMoney(float delay = 0f)
    {
        if (delay == 0f)
            money.transform.DOMoveY(15f, 3.25f);
        else
            money.transform.DOMoveY(15f, 3.25f).SetDelay(delay);
    }

    /// <summary>
    /// Bobs the hand around playerStartPosition.y. Each call flips handIdlingUp and tweens local y
    /// to the start y minus (flag true) or plus a random 0.4–0.55 over 1.95–2.2 s with cubic
    /// easing, then calls itself on completion. Example: start y 0 with a draw of 0.5 gives -0.5,
    /// then +0.5 on the next call. The loop ends once a grab sets playerGrabbing and kills the
    /// tween.
    /// </summary>
    private void IdleArm()
    {
        if (!playerGrabbing)
        {
            handIdlingUp = !handIdlingUp;
            var v = playerStartPosition.y + UnityEngine.Random.Range(0.4f, 0.55f) * (handIdlingUp ? -1f : 1f);
            idleHandTweener = player.transform
                .DOLocalMoveY(v, UnityEngine.Random.Range(1.95f, 2.2f))
                .SetEase(Ease.InOutCubic).OnComplete(() =>
                {
                    IdleArm();
                });
        }

    }

    /// <summary>
    /// Replays the DOTweenPath on the player whose id matches GRABBEDMONEY in any letter case.
    /// Single throws if the player has none or more than one such path.
    /// </summary>
    private void WinArm()
    {
        var path = player.GetComponents<DOTweenPath>().Single(x => x.id.ToUpper() == "GRABBEDMONEY");
        path.DORestart();
    }

    /// <summary>
    /// Saves the next level before the 5 s wait. Round 15 ends a block: play time is recorded and
    /// Initiate.Fade is given "Win". Any other round gives "Game", whose Start then reads the new
    /// level. Example: level 15 saves 16 and goes to Win; level 16 saves 17 and loads Game as round
    /// 2.
    /// </summary>
    IEnumerator LoadNextLevel()
    {
        ApplicationSettings.currentGameScoreLevel = ApplicationSettings.currentGameScoreLevel + 1;
        ApplicationSettings.SaveGameLevel();
        yield return new WaitForSeconds(5f);
        allowMusic = false;
        // currentRound still holds the round just won, because only the saved level changed above.
        if (currentRound >= 15)
        {
            ApplicationSettings.AddPlayTime();
            Initiate.Fade("Win", Color.black, 3f);
        }
        else
        {
            Initiate.Fade("Game", Color.black, 3f);
        }

    }

    /// <summary>
    /// Runs when the knife reaches the bottom. Unless the round is won, it plays the bang and
    /// shakes the guillotine frame for 0.08 s at strength 0.035 with 10 vibrato and fade-out, then
    /// sends the knife back up. The knife keeps cycling after a win; only sound and shake stop.
    /// </summary>
    private void RetractGuillotine()
    {
        if (ApplicationSettings.soundOn && !stopChopSound && allowMusic)
            EazySoundManager.PlaySound(guillotineBangClip, 0.75f);

        if (!stopChopSound)
            guillotine.transform.DOShakePosition(0.08f, 0.035f, 10, 90, false, true);

        // The return leg uses the same duration as the downward one, and EndChop runs only when it
        // finishes.
        knife.transform.DOLocalMove(guillotineStartLocation, currentGuillotineSpeed).SetEase(Ease.Linear).OnComplete(EndChop);
    }

    /// <summary>
    /// Completion handler of the grab sequence. It mutes further bangs and shakes, spawns the
    /// confetti, starts clapping with no delay, banks this round's prize, replays the win path and
    /// starts LoadNextLevel. If WinArm throws, the LoadNextLevel call after it does not run.
    /// </summary>
    private void SuccessfullyCompletedGrab()
    {
        stopChopSound = true;
        // Instantiate makes a copy of the particle prefab at its own stored position.
        Instantiate(confettiParticle);
        StartCoroutine(PlayRandomClappingAfterSeconds(0));
        AddMoneyToTotalScore(GetDollarForLevel(currentRound));
        WinArm();

        StartCoroutine(LoadNextLevel());
    }

    /// <summary>
    /// Waits time seconds, then plays one clapping clip at random. The int Random.Range excludes
    /// its upper bound, so indexes 0 to Count - 1 come up. It is skipped when sound is off or
    /// LoadNextLevel has cleared allowMusic.
    /// </summary>
    IEnumerator PlayRandomClappingAfterSeconds(float time)
    {
        yield return new WaitForSeconds(time);
        if (ApplicationSettings.soundOn && allowMusic)
            EazySoundManager.PlaySound(audienceClapping[UnityEngine.Random.Range(0, audienceClapping.Count)]);
    }

    /// <summary>
    /// Runs after the knife is back up and schedules the next stroke. Clearing guillotineChopping
    /// last lets Update start it once pauseUntil passes. Example: round 1 with five strokes per
    /// cycle gives four random 0–1 s gaps, then a 3 s gap, then the count starts over.
    /// </summary>
    private void EndChop()
    {
        if (currentChopsInThisCycle >= chopsPerCycle)
        {
            // The cycle pause is a double added as seconds to the current wall-clock time.
            pauseUntil = System.DateTime.Now.AddSeconds(betweenChopCyclePauseSeconds);
            currentChopsInThisCycle = 0;
        }
        else
        {
            pauseUntil = System.DateTime.Now.AddSeconds(UnityEngine.Random.Range(minSecondsBetweenChops, maxSecondsBetweenChops));
        }

        // Until this flag is cleared, Update cannot start another stroke even when no pause is
        // pending.
        guillotineChopping = false;
    }

    /// <summary>
    /// Adds the prize to the saved total, saves it, rewrites the total label with the same format
    /// Start uses, and pops the label. The int prize from GetDollarForLevel widens to this Int64
    /// parameter. The label is looked up by name on each call.
    /// </summary>
    private void AddMoneyToTotalScore(System.Int64 moneyAmount)
    {
        GameObject currentScoreObject = GameObject.Find("CurrentScoreDollarAmount");
        ApplicationSettings.currentScoreDollarAmount += moneyAmount;
        ApplicationSettings.SaveScore();
        currentScoreObject.GetComponent<TextMeshProUGUI>().text = ApplicationSettings.currentScoreDollarAmount.ToString("$###,###,###,###,###,##0");

        // Jumps the label to 1.5 scale and tweens it back to 1 over 0.5 s.
        currentScoreObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        currentScoreObject.transform.DOScale(1f, 0.5f);
    }
}
