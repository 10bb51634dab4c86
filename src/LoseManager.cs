/*
 * Runs the screen shown after losing a hand. A life count of 1 takes the continue path with
 * oneHandMessage; any other count takes the game-over path with the cash won and a restart button.
 * After a short delay, a speech bubble grows in with DOTween and then reveals and shakes its
 * buttons. Each button fades to a scene, either directly or after an interstitial ad. The
 * continueClicked flag tells the ad-completion handler which scene to load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EasyMobile;
using TMPro;

public class LoseManager : MonoBehaviour {
    public GameObject player1;
    public GameObject player2;
    public GameObject speechBubble;
    public GameObject continueHolder;
    public GameObject shareButton;
    public GameObject restartHolder;
    public GameObject speechBubble_GameOver;
    public GameObject gameOverObject;
    public GameObject highScore;
    public Text playerScoreTextBox;
    public string oneHandMessage;
    bool continueClicked = false;

    void Start () {
        player1.SetActive(ApplicationSettings.currentLifeCount == 1);
        player2.SetActive(ApplicationSettings.currentLifeCount != 1);
        speechBubble.transform.localScale = new Vector3(0,0,0);
        speechBubble.SetActive(false);
        continueHolder.SetActive(false);
        restartHolder.SetActive(false);
        shareButton.SetActive(false);
        speechBubble_GameOver.SetActive(false);
        // The high score is saved when the current winnings beat the stored amount or when
        // isHighScore is already set.
        if (ApplicationSettings.highScoreDollarAmount < ApplicationSettings.currentScoreDollarAmount
        || ApplicationSettings.isHighScore)
        {
            ApplicationSettings.SaveHighScore();
            highScore.SetActive(true);
        }
        else
        {
            
            highScore.SetActive(false);
        }

        if (ApplicationSettings.currentLifeCount == 1)
        {
            speechBubble.GetComponentInChildren<Text>(true).text = oneHandMessage;
            StartCoroutine(StartSpeechBubble());
        }
        else
        {
            // The format adds grouping separators and always shows at least one digit, so 1234567
            // becomes "$1,234,567" and 0 becomes "$0".
            playerScoreTextBox.text = "Cash Won: " + ApplicationSettings.currentScoreDollarAmount.ToString("$###,###,###,###,###,##0");
            StartCoroutine(StartSpeechBubble2());            
        }
        
    }

    IEnumerator StartSpeechBubble()
    {
        yield return new WaitForSeconds(0.75f);
        this.speechBubble.SetActive(true);
        // The scale is reset to zero so that DOScale grows the bubble from nothing to full size
        // over 0.5 seconds.
        speechBubble.transform.localScale = new Vector3(0,0,0);
        // The buttons appear and shake only after the bubble has finished growing.
        speechBubble.transform.DOScale(1, 0.5f).OnComplete(() =>{
            this.continueHolder.SetActive(true);
            continueHolder.transform.DOShakeScale(1, 1, 10, 90, true);
            this.shareButton.SetActive(true);
            shareButton.transform.DOShakeScale(1, 1, 10, 90, true);
        });
    }

    IEnumerator StartSpeechBubble2()
    {
        yield return new WaitForSeconds(0.75f);
        this.speechBubble_GameOver.SetActive(true);
        speechBubble_GameOver.transform.localScale = new Vector3(0,0,0);
        speechBubble_GameOver.transform.DOScale(1, 0.5f).OnComplete(() =>{
            this.restartHolder.SetActive(true);
            restartHolder.transform.DOShakeScale(1, 1, 10, 90, true);
            // The game-over banner is also jolted sideways while the restart button appears.
            gameOverObject.transform.DOShakePosition(0.5f, 15, 6, 90, true, true);
            shareButton.SetActive(true);
            shareButton.transform.DOShakeScale(1, 1, 10, 90, true);
        });
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void ContinueButtonClickEvent()
    {
        if(Advertising.IsInterstitialAdReady())
        {
            // Setting the flag makes any later ad-completion callback send the player back to Game
            // instead of MainMenu.
            continueClicked = true;
            Initiate.Fade("Game", Color.black, 3);
        }
        else
        {
            Initiate.Fade("Game", Color.black, 3);
        }
    }

    public void RestartButtonClickEvent()
    {
        if(Advertising.IsInterstitialAdReady())
        {
            // An ad is shown when playTimes is 2 or a multiple of 3, for example 2, 3, 6 or 9. On
            // these plays the scene change waits for InterstitialAdCompletedHandler.
            if(ApplicationSettings.playTimes == 2 || ApplicationSettings.playTimes % 3 == 0)
            {
                continueClicked = false;
                Advertising.ShowInterstitialAd();
            }
            else
            {
                Initiate.Fade("MainMenu", Color.black, 3);
            }
        }
        else
        {
            Initiate.Fade("MainMenu", Color.black, 3);
        }
    }

    /// <summary>
    /// The handler is subscribed only while this object is enabled, so a completed ad is handled
    /// only while this screen is active.
    /// </summary>
    void OnEnable()
    {
        // Hook into the InterstitialAdCompleted event
        Advertising.InterstitialAdCompleted += InterstitialAdCompletedHandler;
    }

    void InterstitialAdCompletedHandler(InterstitialAdNetwork network, AdLocation location)
    {
        // The destination depends on the last button that set continueClicked.
        if(continueClicked)
        {
            Initiate.Fade("Game", Color.black, 3);
        }
        else
        {
            Initiate.Fade("MainMenu", Color.black, 3);
        }
    }

    void OnDisable()
    {
        // Unhook from the InterstitialAdCompleted event
        Advertising.InterstitialAdCompleted -= InterstitialAdCompletedHandler;
    }

    public void ShareButtonClickEvent()
    {
        // The shared message reports the current winnings, formatted the same way as the score
        // label.
        Sharing.ShareText("I just lost a hand in Handless Millionaire 3.  So far i've won " + ApplicationSettings.currentScoreDollarAmount.ToString("$###,###,###,###,###,##0") + "!  https://tinyurl.com/y49puzmt", "Handless Millionaire 3");
    }
}
