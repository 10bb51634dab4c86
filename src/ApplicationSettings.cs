/*
 * Keeps sound, score, lives, play-count, rating and no-ads flags as static fields, which the
 * static constructor loads from PlayerPrefs the first time the class is used. Each setter and Save
 * method updates a field and writes its PlayerPrefs key, so the two stay in step. Long amounts are
 * stored as strings and parsed back, since PlayerPrefs has no long type. A game's progress (lives,
 * level, score) is restored only when a positive life count was saved.
 */
using System;
using UnityEngine;

public static class ApplicationSettings
{
    private static bool _soundOn = true;

    public static bool soundOn
    {
        get
        {
            return _soundOn;
        }

        set
        {
            // Writes the preference before the field; the static constructor assigns through this
            // setter, so loading also rewrites the stored value.
            PlayerPrefs.SetInt("Settings-SoundOn", value == true ? 1 : 0);
            _soundOn = value;
        }
    }

    public static int? backgroundMusicPlayID = null;

    public static int? currentGameScoreLevel = null;
    public static long currentScoreDollarAmount = 0;
    public static int currentLifeCount = 2;

    public static long highScoreDollarAmount = 0;
    public static bool isHighScore = false;

    public static bool isNoAds = false;
    public static bool hasRated = false;
    public static int playTimes = 0;
    public static bool hasClickedMoney = false;

    public static bool comingFromMainMenu = false;
    public static DateTime startDate = DateTime.Now;



    static ApplicationSettings()
    {
        playTimes = PlayerPrefs.GetInt("Metrics-PlayTimes", 0);
        soundOn = PlayerPrefs.GetInt("Settings-SoundOn", 1) == 1 ? true : false;


        highScoreDollarAmount = long.Parse(PlayerPrefs.GetString("HighScore", "0"));

        // This local shadows the static field, hence the class-qualified names below. With nothing
        // saved it reads 0, so the field keeps its default of 2.
        int currentLifeCount = PlayerPrefs.GetInt("Current-LifeCount", 0);
        if (currentLifeCount > 0)
        {
            ApplicationSettings.currentLifeCount = currentLifeCount;
            ApplicationSettings.currentGameScoreLevel = PlayerPrefs.GetInt("Current-GameLevel", 0);
            ApplicationSettings.currentScoreDollarAmount = long.Parse(PlayerPrefs.GetString("Current-Score", "0"));
            ApplicationSettings.isHighScore = false;
        }


        ApplicationSettings.hasClickedMoney = bool.Parse(
            PlayerPrefs.GetString(
                "HasClickedMoney",
                "false"
            )
        );

        ApplicationSettings.isNoAds = PlayerPrefs.GetInt("Purchase-NoAds", 0) == 1 ? true : false;
        ApplicationSettings.hasRated = PlayerPrefs.GetInt("HasRated", 0) == 1 ? true : false;
    }


    public static void SetHasRated()
    {
        ApplicationSettings.hasRated = true;
        PlayerPrefs.SetInt("HasRated", 1);
        
    }

    public static void SetNoAds()
    {
        ApplicationSettings.isNoAds = true;
        PlayerPrefs.SetInt("Purchase-NoAds", 1);
    }

    public static void SetHasClickedMoney()
    {
        // Writes the key only on the first change from false.
        if (ApplicationSettings.hasClickedMoney == false)
        {
            PlayerPrefs.SetString("HasClickedMoney", "true");
            ApplicationSettings.hasClickedMoney = true;
        }
    }

    public static void AddPlayTime()
    {
        playTimes = playTimes + 1;
        PlayerPrefs.SetInt("Metrics-PlayTimes", playTimes);
    }





    /// <summary>
    /// Saves the current score and updates the high score if it was beaten
    /// </summary>
    public static void SaveScore()
    {
        PlayerPrefs.SetString("Current-Score", currentScoreDollarAmount.ToString());
        SaveHighScore();
    }

    public static void SaveHighScore()
    {
        // The comparison is strictly greater: with current 500 and high 500 nothing changes and
        // isHighScore keeps its previous value.
        if (currentScoreDollarAmount > highScoreDollarAmount)
        {
            ApplicationSettings.isHighScore = true;
            ApplicationSettings.highScoreDollarAmount = currentScoreDollarAmount;
            PlayerPrefs.SetString("HighScore", highScoreDollarAmount.ToString());
        }
    }

    public static void SaveCurrentLifeCount()
    {
        PlayerPrefs.SetInt("Current-LifeCount", ApplicationSettings.currentLifeCount);
    }

    public static void SaveGameLevel()
    {
        // A null level writes nothing, leaving the previously stored level in place.
        if (currentGameScoreLevel != null)
            PlayerPrefs.SetInt("Current-GameLevel", currentGameScoreLevel.Value);
    }

}
