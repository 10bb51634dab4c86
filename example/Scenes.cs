// The scenes, built in code as the engine's part: only the objects and inspector values that the game's
// scripts look up. Art and sounds are blank placeholders named after the field that holds them.
// The knife falls at x = 0 across the arm that reaches from x = -6 to the bill at x = 4.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// What a click on a button runs, as its OnClick list does in the scene files.
public class Button : Component
{
    /// <summary>
    /// Program.Press invokes this delegate directly, and Scenes.Button is what assigns it.
    /// </summary>
    public Action onClick;
}

public static class Scenes
{
    /// <summary>
    /// This must run before Engine.Launch, because Engine.Load looks scene names up here and only
    /// logs an error for a missing one. Win builds nothing, so loading it clears the previous scene
    /// and leaves only the objects kept across loads.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["Game"] = Game;
        Engine.Scenes["LoseHand"] = LoseHand;
        Engine.Scenes["Win"] = () => { };
    }

    static void MainMenu()
    {
        Add<Camera>("Main Camera");
        Add<AdManager>("AdManager");
        Add<PromoManager>("PromoManager");
        Make("Title", null, 0, 300);
        Make("3", null, 150, 250);
        Add<Image>("Lightning", null, 0, 100).gameObject.AddComponent<LightingFlash>();
        var play = Add<DemoScript>("Play", null, 0, -200);
        // The scene name is set here, before any click can reach GoFade.
        play.scene = "Game";
        Button(play.gameObject, play.GoFade);
        Add<MainMenuManager>("MainMenu");
    }

    static void Game()
    {
        Add<Camera>("Main Camera");
        // Guillotine sits at the origin, so the knife's local (0, 4) is also its world position.
        var knife = Make("Knife", Make("Guillotine"), 0, 4);
        // The knife's Rigidbody2D matters. Engine.Collide skips any overlapping pair where neither
        // object has one, and the bill and the arm boxes have none, so every reported hit involves
        // the knife.
        knife.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        knife.AddComponent<Rigidbody2D>();
        var money = Make("Money", null, 4, 10);
        money.AddComponent<Animator>();
        var bill = Make("DollarBill", money);
        bill.AddComponent<SpriteRenderer>();
        bill.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        var rank = Make("ScoreRank", null, -10, 2);
        // Fifteen Score images are stacked above ScoreRank at (-10, 2), with Score i at world y 2
        // + i/2, so Score4 is at (-10, 4). Each has a label one unit to its right, and all the
        // labels share one name.
        for (int i = 1; i <= 15; i++) Add<TextMeshProUGUI>("ScoreLevelDollarAmount", Add<Image>("Score" + i, rank, 0, i / 2f).gameObject, 1, 0);
        Add<TextMeshProUGUI>("CurrentScoreDollarAmount", null, 8, 6);

        var gm = Add<CurrentGameManager>("GameManager");
        // Every public Sprite and AudioClip field gets a blank named after the field. This must
        // come before Piece, which looks those sprites up by field name.
        foreach (var field in typeof(CurrentGameManager).GetFields())
            if (field.FieldType == typeof(Sprite)) field.SetValue(gm, new Sprite(field.Name));
            else if (field.FieldType == typeof(AudioClip)) field.SetValue(gm, new AudioClip(field.Name));
        gm.graphicLevel = -1;
        // Engine.Prefab keeps this object out of the engine's object list, so it is not part of
        // the scene and Show never lists it.
        gm.confettiParticle = Engine.Prefab("Confetti").AddComponent<ParticleSystem>();
        gm.continuing = Make("Continuing", null, 0, 6);
        gm.instructions = Make("Instructions", null, 4, -3);
        gm.levelScoreDollar = Make("LevelScoreDollar", null, 4, 3);
        Add<TextMeshProUGUI>("LevelScoreDollarAmount", gm.levelScoreDollar);
        // Money has no parent, so this is (4, 10), where the bill, a child at local zero, also
        // starts.
        gm.moneyStartLocation = money.transform.position;
        gm.moneyEndLocation = new Vector3(4, 0);
        gm.moneyWholeSprites = Enumerable.Range(0, 16).Select(i => new Sprite("moneyWhole" + i)).ToList();
        gm.moneyGrabbedSprites = Enumerable.Range(0, 16).Select(i => new Sprite("moneyGrabbed" + i)).ToList();
        gm.guillotineStartLocation = knife.transform.localPosition;
        gm.guillotineEndLocation = new Vector3(0, 0);
        gm.handStartLocation = new Vector3(-6, 0);
        gm.playerGrabSpeed = 0.25f;
        gm.playerScreamingClips = new List<AudioClip> { new AudioClip("scream1"), new AudioClip("scream2") };
        gm.audienceClapping = new List<AudioClip> { new AudioClip("clapping1"), new AudioClip("clapping2") };

        var choppedParent = Make("ChoppedParent");
        Path(choppedParent, "CHOPPEDPARENT", new Vector3(0, 0), new Vector3(-4, 0), new Vector3(-12, -3));
        // ChoppedParent stays at the origin until its path runs, so the player starts at world
        // (-6, 0), matching handStartLocation.
        gm.player = Make("Player", choppedParent, -6, 0);
        Path(gm.player, "GRABBEDMONEY", new Vector3(-6, 0), new Vector3(-16, 0));
        gm.player_SideBlood = Make("SideBlood", gm.player);
        gm.player_SideBlood.AddComponent<Animator>().enabled = false;
        gm.player_SideBlood.SetActive(false);
        // The trigger sits nine units left of the player, at world (-15, 0) while the player is at
        // (-6, 0).
        var trigger = Add<RightArmTrigger>("ArmTrigger", gm.player, -9, 0);
        trigger.gameManager = gm;
        trigger.player = gm.player;
        trigger.player_SideBlood = gm.player_SideBlood;
        trigger.bloodDropParticle = Engine.Prefab("BloodDrop").AddComponent<ParticleSystem>();
        foreach (var side in new[] { "Right", "Left" })
        {
            var arm = Make(side + "Arm", gm.player);
            var grabbed = Make(side + "GrabbedArm", gm.player);
            grabbed.SetActive(false);
            // Set finds fields by name, here rightArm and rightGrabbedArm. If no public field has
            // that name, GetField returns null and SetValue throws, so a renamed field fails while
            // the scene builds.
            Set(gm, side.ToLower() + "Arm", arm);
            Set(gm, side.ToLower() + "GrabbedArm", grabbed);
            Set(trigger, "player_" + side + "Grabbed", grabbed);
            Set(trigger, "player_" + side + "FullArm", Piece(arm, side + "FullArm", gm));
            foreach (var part in new[] { "PartArm", "TopHand", "BottomHand", "Money" })
            {
                // Each grabbed piece, such as RightTopHand, goes to both the manager and the
                // trigger under the same field name, player_RightTopHand.
                var piece = Piece(grabbed, side + part, gm);
                Set(gm, "player_" + side + part, piece);
                Set(trigger, "player_" + side + part, piece);
            }
        }
        // Eight boxes along the arm, on a trigger scaled 10 times; box k is cut point k (offset 0.k), the
        // hand's end at 8.
        trigger.transform.localScale = new Vector3(10, 1, 1);
        for (int k = 1; k <= 8; k++)
        {
            var box = trigger.gameObject.AddComponent<BoxCollider2D>();
            // With the trigger scaled 10 times, offset k/10 becomes k world units and each box
            // becomes 1 unit wide. Box k is centred at the player's x - 9 + k, so box 8 is at -7
            // with the player at -6. A player at 9 - k puts box k at (9 - k) - 9 + k = 0, under
            // the blade.
            box.offset = new Vector2(k / 10f, 0);
            box.size = new Vector2(0.1f, 0.5f);
            // k - 9 is box k's centre in the player's local space: the trigger's -9 plus the
            // scaled offset k.
            var cut = new Vector3(k - 9, 0);
            foreach (var side in new[] { "Right", "Left" })
            {
                Set(trigger, $"sideBlood{side}LocalPosition{k}", cut);
                Set(trigger, $"bloodDrop{side}LocalPosition{k}", new List<Vector3> { cut });
            }
            // The arm snaps back so that its cut lies under the blade.
            Set(trigger, "leftPosition" + k, new Vector3(9 - k, 0));
        }
    }

    static void LoseHand()
    {
        Add<Camera>("Main Camera");
        var lm = Add<LoseManager>("LoseManager");
        lm.player1 = Make("OneHandedPlayer", null, -4, 0);
        lm.player2 = Make("HandlessPlayer", null, -4, 0);
        lm.speechBubble = Make("SpeechBubble", null, 0, 3);
        Add<Text>("SpeechBubbleText", lm.speechBubble);
        lm.oneHandMessage = "One hand left! Go on with the other?";
        lm.continueHolder = Make("ContinueHolder", null, -2, -3);
        Button(Make("Continue", lm.continueHolder), lm.ContinueButtonClickEvent);
        lm.restartHolder = Make("RestartHolder", null, -2, -3);
        Button(Make("Restart", lm.restartHolder), lm.RestartButtonClickEvent);
        lm.shareButton = Make("Share", null, 2, -3);
        Button(lm.shareButton, lm.ShareButtonClickEvent);
        lm.speechBubble_GameOver = Make("GameOverBubble", null, 0, 3);
        lm.gameOverObject = Make("GameOver", lm.speechBubble_GameOver, 0, 1);
        lm.playerScoreTextBox = Add<Text>("CashWon", lm.speechBubble_GameOver);
        lm.highScore = Make("HighScore", null, 3, 4);
    }

    /// <summary>
    /// The position is set after parenting, so x and y are local to the parent. With no parent,
    /// SetParent gets null and they are world coordinates.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component, new() =>
        Make(name, parent, x, y).AddComponent<T>();

    static void Button(GameObject o, Action click) => o.AddComponent<Button>().onClick = click;

    /// <summary>
    /// Every path takes 1.5 seconds, and the object does not move until DORestart is called on the
    /// component.
    /// </summary>
    static void Path(GameObject o, string id, params Vector3[] wayPoints)
    {
        var path = o.AddComponent<DOTweenPath>();
        path.id = id;
        path.wayPoints = wayPoints.ToList();
        path.duration = 1.5f;
    }

    // A sprite piece of an arm, showing the manager's sprite of the same name.
    static GameObject Piece(GameObject arm, string name, CurrentGameManager gm)
    {
        var piece = Make(name, arm);
        // The field name is the piece name with its first letter lowered, so RightTopHand gives
        // rightTopHand. With no such field, the sprite stays null rather than throwing.
        var field = typeof(CurrentGameManager).GetField(char.ToLower(name[0]) + name.Substring(1));
        piece.AddComponent<SpriteRenderer>().sprite = (Sprite)field?.GetValue(gm);
        return piece;
    }

    /// <summary>
    /// An unknown field name throws here, unlike in Piece.
    /// </summary>
    static void Set(object o, string field, object value) => o.GetType().GetField(field).SetValue(o, value);
}
