/*
 * Runs the in-game panel of the word game: buying and timing four power-ups (piranha, ice, time
 * stopper, glow guide), the coin count, the game-over screen and paid continue, pause, the store
 * and achievement popups. Button presses arrive as notifications whose names match methods here.
 * Each power method checks that no other power is active, pays through isPowerUpBought, starts its
 * effect and schedules its own end with Invoke. State is shared with other scripts through static
 * fields of GlobalConstant, GamePlay and WaterLevel. Coins live in GlobalConstant.earnCoins and
 * are copied back to saved progress after each change.
 */
#region NameSpace
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics;
using ZalraVio.Gaming.Engine.Ads;
#endregion

/// <summary>
/// The static mirrors (coins, sachievementPopUp, sAchievementName, smatAchievementIcon,
/// sachievementIcon) are filled in Start from the inspector fields. The static methods
/// CorrectAnsCoins, AchievementCoins and AchievementPopUp therefore need Start to have run first,
/// or they reach null.
/// </summary>
public class PowerUps : MonoBehaviour
{

    #region Public Variable

    public GameObject              piranha;
    public GameObject              waterFreeze;
    public GameObject              waterFreezeIce;
    public exSpriteFont            Coins;
    public GameObject              coinsAlertBox;
    public GameObject              gameOverPop;
    public GameObject              gameOverContinuePopUp;
    public exSpriteFont            GameOverPlayScore;

    public GameObject              goPowerUp;
    /// <summary>
    /// Drag given to the blast object while the time stopper runs, twice the drag it had before.
    /// ResetTimeStopper sets the drag to half of this value, so nothing may change it between the
    /// two calls.
    /// </summary>
    public static float            goDrag = 0f;
    public GameObject              disabled;
    /// <summary>
    /// CheckEnablePowerUps matches these buttons by GameObject name ("glowguide", "piranha", "ice",
    /// "timestopper"). The power methods also grey them by index, taking 0 as glow guide, 1 as
    /// piranha, 2 as ice and 3 as time stopper, so the list order must follow that.
    /// </summary>
    public List<GameObject>        PowerList;
    public GameObject              powerChildList;
    /// <summary>
    /// Toggle that opens and closes the power list; its IsSelected flag tells ShowPowerUp which way
    /// to go.
    /// </summary>
    public Button                  ShowPowers;
    public GameObject              PowerRemaining;
    public GameObject              PowerInUsedIcon;
    /// <summary>
    /// Bar moved from a local y of 6 back to its place over the running power's duration, by
    /// CalculateRemainmimgTime.
    /// </summary>
    public GameObject              PowerProgressMask;



    #endregion

    #region Private Variable

    /// <summary>
    /// Duration in seconds of the power just started. Each power method sets it before
    /// CalculateRemainmimgTime reads it.
    /// </summary>
    private float                  calculateTime = 0f;
    public  GameObject             pirahnaObjectBreak;
    /// <summary>
    /// Broken copies the piranha makes of objects in the water, keyed by word name plus the entry
    /// count at insertion. Start replaces it with an empty dictionary on each load.
    /// </summary>
    public static Dictionary<string,GameObject>reInstantiateObject;
    public  exSpriteFont           coinsForContinue;
    /// <summary>
    /// Seconds for the power list's slide and scale, and for the wait before its buttons change
    /// layer.
    /// </summary>
    private float                  delaytimePower = 0.3f;
    /// <summary>
    /// Value written to the water material's _CutOff. 1.01 is its rest value; Update lowers it
    /// while frozen and raises it back afterwards.
    /// </summary>
    private float                  freezCutOff = 1.01f;
    /// <summary>
    /// True from FreezWater until ResetFreezEffect, and decides which way Update moves freezCutOff.
    /// </summary>
    private bool                   isFreezEffectOn = false;
    public GameObject              gameOverContinueGlow;
	public Color                   timerEffectColor;
	public Color                   freezEffectColor;
	public Color                   pirahnaEffectColor;
	public Color                   glowGuideEffectColor;
	public GameObject              powerUpLeftEffect;
	public GameObject              powerUpRightEffect;
	/// <summary>
	/// Start positions of the two side effects, saved in Start. PowerUpEffectFinish moves the
	/// effects off to x ±11.5, so PowerUpEffectInit must put them back first.
	/// </summary>
	private Vector3[]              powerEffectPos   = new Vector3[2];
    public GameObject              PausePopUp;
    public static exSpriteFont     coins            = null;
    public GameObject              achievementPopUp;
    public static GameObject       sachievementPopUp;
    public exSpriteFont            AchievementName;
    public static exSpriteFont     sAchievementName;
    public Material                matAchievementIcon;
    public static Material         smatAchievementIcon;
    /// <summary>
    /// Scratch pair used in ResetGameCondition: [0] takes the texture of an object's first child,
    /// [1] the object's own texture.
    /// </summary>
    private Texture2D[]            matResetGameCondition = new Texture2D[2];
    public Texture2D[]             achievementIcon;
    /// <summary>
    /// Achievement icons keyed by texture name. Each icon's name must equal the achievement id that
    /// AchievementPopUp is given, and two icons with one name make Start throw on Add.
    /// </summary>
    public static Dictionary<string,Texture2D>sachievementIcon;
    /// <summary>
    /// Set when a paid continue starts; Start and GameOverEnd clear it.
    /// </summary>
    public static bool             isGameOverContinueAnim = false;
    /// <summary>
    /// Static, so it outlives the scene reload that a continue does. It measures the play time that
    /// TotalGamePlayTime reports.
    /// </summary>
    public static Stopwatch        totalTime;
    /// <summary>
    /// Set by GameOverEnd and cleared by ResetContinue.
    /// </summary>
    public static bool             isGameEnd = false;
    /// <summary>
    /// Paid uses of each power, and of all powers, for this component instance. isPowerUpBought
    /// counts them, and PowerupAchievements matches them against values such as "ice_3". They start
    /// at 0 with each new instance.
    /// </summary>
    private int                    fishPowerAchievement = 0;
    private int                    icePowerAchievement = 0;
    private int                    glowguidPowerAchievement = 0;
    private int                    timestopperPowerAchievement = 0;
    private int                    overallusePowerAchievement = 0;

    #endregion


    /// <summary>
    /// Raised by raisePiranhaEvent when the count of objects in the water drops: when
    /// ResetGameCondition zeroes it, or when the piranha removes an object.
    /// </summary>
    public   static    event    Action      piranhaEvent;

    /// <summary>
    /// Publishes inspector references to the static fields and hides the popups. Loads saved coins
    /// into GlobalConstant.earnCoins, then subscribes to the notification names, which match the
    /// method names here.
    /// </summary>
    void Start()
    {
        coins                                               = Coins;
        smatAchievementIcon                                 = matAchievementIcon;
        sachievementPopUp                                   = achievementPopUp;
        sAchievementName                                    = AchievementName;
        // Rebuilt on each Start, because the icons come from this instance's array.
        sachievementIcon                                    = new Dictionary<string, Texture2D>();
        sachievementIcon.Clear();
        for (int i = 0; i < achievementIcon.Length;i++ )
        {
            sachievementIcon.Add(achievementIcon[i].name, achievementIcon[i]);
        }
        coinsAlertBox.SetActive(false);
		waterFreezeIce.SetActive(false);
        gameOverPop.SetActive(false);
        gameOverContinuePopUp.SetActive(false);
		powerEffectPos[0] = powerUpLeftEffect.transform.position;
		powerEffectPos[1] = powerUpRightEffect.transform.position;
        // Saved coins are the starting value. Later gains and costs go to earnCoins, and
        // SaveProgressCoins copies them back.
        GlobalConstant.earnCoins                            = IxlaVel.Gaming.Engine._PGS.PlayerProgress.Coins;
        coins.text                                          = GlobalConstant.earnCoins.ToString();

        
        // A fresh dictionary per load drops the copies from the last scene.
        reInstantiateObject = new Dictionary<string, GameObject>();
        NotificationCentre.AddObserver(this, "Pause");
        NotificationCentre.AddObserver(this, "Resume");
        NotificationCentre.AddObserver(this, "Sound");
        NotificationCentre.AddObserver(this, "PlayAgain");
        NotificationCentre.AddObserver(this, "MainMenu");
        NotificationCentre.AddObserver(this, "Share");
        NotificationCentre.AddObserver(this, "StorePlus");
        NotificationCentre.AddObserver(this, "StorePlusBack");
        NotificationCentre.AddObserver(this, "Pirahna");
        NotificationCentre.AddObserver(this, "FreezWater");
        NotificationCentre.AddObserver(this, "TimeStopper");
        NotificationCentre.AddObserver(this, "GlowGuide");
        NotificationCentre.AddObserver(this, "ShowPowerUp");
        NotificationCentre.AddObserver(this, "GameOverContinue");
        NotificationCentre.AddObserver(this, "GameOverEnd");
        NotificationCentre.AddObserver(this, "FirstTimeNumber");

        // Buttons start on the "Disable" layer while the list is closed; ShowPowerUp moves them to
        // "Base" once it has opened.
        for (int i = 0; i < PowerList.Count;i++ )
        {
            PowerList[i].GetComponent<Button>().Layer[0] = "Disable";
        }

        // Greys the powers the player cannot yet afford.
        CheckEnablePowerUps();
        if (isGameOverContinueAnim)
        {
            isGameOverContinueAnim = false;
        }
        SoundController.VolumeBg(0.25f);

        // The play-time clock runs only during play. Pause, the store and the continue offer stop
        // it, and Resume and continuing start it again.
        // A continue reloads the scene with the clock running, and its time goes on counting.
        if (totalTime == null || !totalTime.IsRunning)
            totalTime = new Stopwatch();
        if (!totalTime.IsRunning)
        {
            totalTime.Start();
        }
        // Puts the piranha at its left start, x −11.55, the same spot Pirahna starts it from.
        piranha.transform.position                          = new Vector3(-11.55f,  piranha.transform.position.y, piranha.transform.position.z);
    }

    /// <summary>
    /// Functio to Dog water remove animation stop
    /// </summary>
    void DogWaterRemoveAnimStop()
    {
        gameObject.GetComponent<SwapKeyboard>().DogWaterRemoveAnimStop();
        // Invoke's delay runs on scaled time, so it does not fire while timeScale is 0.
        Invoke("PlaySoundDogIdeal", 2.5f);
    }

    /// <summary>
    /// When player die Game Play time will bve calculated
    /// </summary>
    void TotalGamePlayTime()
    {
        // Clears the shared data before adding the one "Time" band, so no entry from an earlier
        // event is sent along.
        IxlaVel.Gaming.Engine._PGS.FuseAPIData.Clear();
        // Whole minutes played, an hour or more included.
        int minutes = (int)totalTime.Elapsed.TotalMinutes;
        // Bands by whole minutes: 12 minutes falls in the 10 to 15 band, 20 in the 15 to 20 band
        // and 21 in the 20+ band. Under one minute no "Time" entry is added, and the event is
        // registered with empty data.
        if (minutes > 20)
        {
            IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Time", "20+ minutes");
        }
        else if (minutes > 15 && minutes <= 20)
        {
            IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Time", "15 to 20 minutes");
        }
        else if (minutes > 10 && minutes <= 15)
        {
            IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Time", " 10 to 15 minutes");
        }
        else if (minutes > 5 && minutes <= 10)
        {
            IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Time", "5 to 10 minutes");
        }
        else if (minutes >= 1 && minutes <= 5)
        {
            IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Time", "1 to 5 minutes");
        }
        MyDebug.Log(minutes + " totalTime");
        FuseAPI.RegisterEvent("Play Time", IxlaVel.Gaming.Engine._PGS.FuseAPIData);

    }

    /// <summary>
    /// ticker event calling
    /// </summary>
    public   static   void   raisePiranhaEvent()
    {
        // The event is null when nothing is subscribed, and the check avoids a
        // NullReferenceException.
        if (piranhaEvent != null)
        {
            piranhaEvent();
        }
    }

    void Update()
    {
        // While frozen, the cutoff drops by 0.02 each frame from 1.01 toward 0, about 51 frames.
        // Once isFreezEffectOn is cleared, it climbs back by 0.025 each frame until it passes
        // 1.01.
        if (GlobalConstant.isWaterFreez && isFreezEffectOn)
        {
            if (freezCutOff > 0)
            {
                freezCutOff     -= 0.02f;
                waterFreeze.transform.renderer.material.SetFloat("_CutOff", freezCutOff);
            }
        }
        // From about −0.01 the climb takes 41 frames to pass 1.01. ResetWaterEffect, by setting
        // 1.01 directly, can end it sooner.
        if (!isFreezEffectOn && freezCutOff < 1.01f)
        {
            freezCutOff         += 0.025f;
            waterFreeze.transform.renderer.material.SetFloat("_CutOff", freezCutOff);
        }
        // Turns 0.3 degrees per frame, so the speed follows the frame rate and the glow keeps
        // turning while timeScale is 0.
        gameOverContinueGlow.transform.eulerAngles              = new Vector3(0, 0, gameOverContinueGlow.transform.eulerAngles.z + 0.3f);
    }

    /// <summary>
    /// Checking for bonus coins
    /// </summary>
    public   static   void    CorrectAnsCoins()
    {
        // bonusNumber maps a coin amount (key) to a bonus word (value). If an entry 30 → "cat"
        // exists and "cat" was answered, 30 coins are added; any other word earns the flat
        // coinsCorrectAns.
        if (GlobalConstant.bonusNumber.ContainsValue(GlobalConstant.correctAnsWord))
        {
            // Single throws if two amounts share one word, so each bonus word may appear only
            // once.
            int  value                                  = GlobalConstant.bonusNumber.Single(pair => pair.Value == GlobalConstant.correctAnsWord).Key;
            GlobalConstant.earnCoins                    = GlobalConstant.earnCoins + value;
		}
        else
        {
            GlobalConstant.earnCoins                    = GlobalConstant.earnCoins + GlobalConstant.coinsCorrectAns;
        }
		// Saves first, so the stored coins match what the label will show.
		SaveProgressCoins();
		coinsZoom();
    }

    /// <summary>
    /// ZooM coins count
    /// </summary>
    static    void    coinsZoom()
    {
        // Scales the label from (0.545, 1.797) back to its current scale over 0.5 s, then writes
        // the new total.
        iTween.ScaleFrom(coins.gameObject, iTween.Hash("x", .5449428f, "y", 1.796838f, "easetype", iTween.EaseType.easeInOutBack, "time", 0.5f));
        coins.text                                      = GlobalConstant.earnCoins.ToString();
    }

    /// <summary>
    /// Started when the run is lost. It offers a paid continue while noOfTimePlayed is 3 or less,
    /// at a price of coinsContinue × noOfTimePlayed: with a price of 50 the offers cost 50, 100 and
    /// 150. GameOverContinue raises the count after each paid continue, so the next loss after the
    /// third continue goes straight to GameOverEnd.
    /// </summary>
    public   IEnumerator   GameOver()
    {
        SoundController.PlayGameOver();
        if (GlobalConstant.noOfTimePlayed <= 3)
        {
            // Yields once, so the offer appears on a later frame.
            yield return new WaitForSeconds(0f);
            coinsForContinue.text                       = (GlobalConstant.coinsContinue * GlobalConstant.noOfTimePlayed).ToString();
            // Steps the drag step back by one and keeps it at 0 or above.
            GamePlay.dragStepIndex--;
            if (GamePlay.dragStepIndex < 0)
            {
                GamePlay.dragStepIndex                  = 0;
            }
            // Switches to the continue layer and flips the disabled overlay. GameOverContinue's
            // ButtonToggle("Base") flips the overlay back.
            ButtonToggle("GameOverContinue");
            PopUpContinueOut(gameOverContinuePopUp);
            // The clock stands still while the offer waits, and a paid continue starts it again.
            if (totalTime.IsRunning)
            {
                totalTime.Stop();
            }
        }
        else
        {
            GamePlay.dragStepIndex                      = 0;
            // Count back to 1 for the next run.
            GlobalConstant.noOfTimePlayed               = 1;
            GameOverEnd();
        }
        SoundController.stopAllSound();
    }

    /// <summary>
    /// Full reset, back to the Base layer, then a reload of the GamePlay scene.
    /// </summary>
    void  PlayAgain()
    {
        Reset();
        ButtonToggle("Base");
        Application.LoadLevel("GamePlay");
    }

    void  Share()
    {
        if (GlobalConstant.isGameOver)
        {
        }

    }

    void  GameOverContinue(ButtonEventArgs arg)
    {
        // With coinsContinue 50 and noOfTimePlayed 2 the continue needs 100 coins. From 120 coins,
        // 20 remain and the count becomes 3.
        if (GlobalConstant.earnCoins >= GlobalConstant.coinsContinue * GlobalConstant.noOfTimePlayed)
        {
            GlobalConstant.earnCoins                    = GlobalConstant.earnCoins - (GlobalConstant.coinsContinue * GlobalConstant.noOfTimePlayed);
            coins.text                                  = GlobalConstant.earnCoins.ToString();
            GlobalConstant.noOfTimePlayed++;
            ButtonToggle("Base");
            SaveProgressCoins();
            // PopUpContinueIn shrinks the offer to scale 0.
            PopUpContinueIn(gameOverContinuePopUp);
            isGameOverContinueAnim                      = true;
            if (!totalTime.IsRunning)
            {
                totalTime.Start();
            }
            // ResetContinue clears per-round flags but keeps the score and drag step. The
            // coroutine then clears the water and reloads the scene.
            ResetContinue();
            StartCoroutine("ResetGameCondition");
        }
        else
        {
            // Not enough coins: shows the saved coin count in the store popup, whose label is
            // ExtraGameObjects[0], then opens the store and its layer. StorePlusBack sees
            // isGameOver and returns to the continue offer.
            arg.ExtraGameObjects[0].GetComponent<exSpriteFont>().text=IxlaVel.Gaming.Engine._PGS.PlayerProgress.Coins.ToString();
            SoundController.stopDogSound();
            PopUpIn(arg.ExtraGameObject);
            GameEngine.CurrentLayer                     = "Store";
        }
    }

    /// <summary>
    /// Clears each object left in the water with a blast animation, one every 0.2 s, then reloads
    /// GamePlay 4 s after the last. With 3 objects the reload comes 4.6 s after the start. The
    /// waits use scaled time.
    /// </summary>
    IEnumerator        ResetGameCondition()
    {
        // WaterLevel's count is zeroed and subscribers told before the objects go.
        WaterLevel.timeFactor                           = 4.5f;
        WaterLevel.noOfObject                           = 0;
        raisePiranhaEvent();
        DogWaterRemoveAnimStop();
        for (int i = 0; i < GlobalConstant.underWaterObjectsDis.Count ; i++)
        {

            matResetGameCondition[0]                    = GlobalConstant.underWaterObjectsDis[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.texture;
            matResetGameCondition[1]                    = GlobalConstant.underWaterObjectsDis[i].GetComponent<SpriteRenderer>().sprite.texture;
            GlobalConstant.underWaterObjectsDis[i].SetActive(false);

            // The blast prefab comes from SwapKeyboard on this object. Each of its children gets
            // the two saved textures, in material slots 0 and 1.
            GameObject obj = Instantiate(gameObject.GetComponent<SwapKeyboard>().BlastAnimObject,
                GlobalConstant.underWaterObjectsDis[i].transform.position, Quaternion.identity) as GameObject;
            for (int j = 0; j < obj.transform.childCount; j++)
            {
                obj.transform.GetChild(j).renderer.materials[0].mainTexture = matResetGameCondition[0];
                obj.transform.GetChild(j).renderer.materials[1].mainTexture = matResetGameCondition[1];
            }
            obj.SetActive(true);
            SoundController.PlayOnCorrectAns();
            // Destroyed entries stay in the list while the loop runs, so Count does not change
            // during it.
            Destroy(GlobalConstant.underWaterObjectsDis[i]);
            yield return new WaitForSeconds(0.2f);
            
        }
        yield return new WaitForSeconds(4f);
        Application.LoadLevel("GamePlay");
    }

    /// <summary>
    /// Ends the run: shows the score popup, reports the score, saves coins, registers play time,
    /// resets the clock and shows a full-screen ad.
    /// </summary>
    void  GameOverEnd()
    {
        GameOverPlayScore.text                          = GlobalConstant.score.ToString();
        gameOverPop.transform.position                  = new Vector3(-20,0,-15);
        PopUpIn(gameOverPop);
        // Shrinks the continue offer away in case it was open.
        PopUpContinueIn(gameOverContinuePopUp);
        // Reports the same score, under the ID of the first local leaderboard, both locally and
        // through GoogleLeaderBoard.
        IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalLeaderboards.Report(IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalLeaderboards.MyLeaderboards[0].ID,IxlaVel.Gaming.Engine._PGS.CurrentProfile.FirstName,GlobalConstant.score);
        GoogleLeaderBoard.ReportScore((long)GlobalConstant.score, IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalLeaderboards.MyLeaderboards[0].ID);
        SaveProgressCoins();
        ButtonToggle("GameOver");
        isGameOverContinueAnim                         = false;
        // Must come before the Reset below, which zeroes the elapsed time.
        TotalGamePlayTime();
        // The reset only happens when the clock is running. After a declined continue offer the
        // clock is stopped and keeps its time, and Start replaces it with a new Stopwatch because
        // it is not running.
        if (totalTime.IsRunning)
        {

            totalTime.Reset();
        }
        isGameEnd = true;
        SoundController.stopDogSound();

        MyDebug.Log("GameOver == gameover:ChartBoost");
        _AdsManager.ShowAds(AdsPlaceArea.GameOver, AdsType.FullScreen);
    }

    /// <summary>
    /// Copies earnCoins into saved progress and saves preferences; every coin change in this class
    /// ends with it.
    /// </summary>
    private   static    void  SaveProgressCoins()
    {
      IxlaVel.Gaming.Engine._PGS.PlayerProgress.Coins = GlobalConstant.earnCoins;
       IxlaVel.Gaming.Engine._PGS.SavePlayerPreferences();
    }

    void MainMenu()
    {
        // Leaves only from game over or pause. It clears state, restores timeScale (which Pause
        // set to 0) and goes through the Loading scene with MainMenu as the target.
        if (GlobalConstant.isGameOver || GlobalConstant.isPause)
        {
            Reset();
            Time.timeScale                              = 1f;
            Loading.sceneName = "MainMenu";
            Application.LoadLevel("Loading");
        }
        // Runs in both cases.
        ButtonToggle("Base");
        MyDebug.Log("main menu == mainmenu:FuseBoxx");
        _AdsManager.ShowAds(AdsPlaceArea.MainMenu, AdsType.FullScreen);
    }

    void Pause(ButtonEventArgs arg)
    {
        // No pause menu over the game-over screen.
        if (GlobalConstant.isGameOver)
        {
            return;
        }
        PopUpIn(PausePopUp);
        ButtonToggle("PauseMenu");
        MyDebug.Log("Pause menu == pausemenu:RevMob");
        _AdsManager.ShowAds(AdsPlaceArea.PauseMenu, AdsType.FullScreen);
        // PopUpIn ignores timeScale, so the menu still slides in after Pause sets it to 0.
        Pause();
    }

    public  void  FirstTimeNumberPop(GameObject obj)
    {
        PopUpContinueOut(obj);
        ButtonToggle("FirstTimeNumber");
        // Kinematic holds the blast object still while the popup is shown.
        GamePlay.blastObject.rigidbody.isKinematic      = true;
    }

    void  FirstTimeNumber(ButtonEventArgs arg)
    {
        PopUpContinueIn(arg.ExtraGameObject);
        ButtonToggle("Base");
        GamePlay.blastObject.rigidbody.isKinematic      = false;
        // Turning it off and on again makes Unity run its OnDisable and OnEnable now that physics
        // is back.
        GamePlay.blastObject.SetActive(false);
        GamePlay.blastObject.SetActive(true);
        GamePlay.isFirstTimeNumber                      = false;
    }

    /// <summary>
    /// Slides in from x −20 to 0 over 0.3 s, ignoring timeScale so it works while paused.
    /// </summary>
    void  PopUpIn(GameObject obj)
    {
        obj.transform.position                          = new Vector3(-20, 0, -15);
        obj.SetActive(true);
        iTween.MoveTo(obj, iTween.Hash("x", 0, "easetype", iTween.EaseType.linear, "time", 0.3f, "ignoretimescale", true));
        SoundController.PopUpAnimSound();
    }

    /// <summary>
    /// Only slides the object out to x −20; it stays active.
    /// </summary>
    void  PopUpOut(GameObject obj)
    {
        iTween.MoveTo(obj, iTween.Hash("x", -20, "easetype", iTween.EaseType.linear, "time", 0.3f, "ignoretimescale", true));
        SoundController.PopUpAnimSound();
    }

    /// <summary>
    /// Hides by shrinking from scale 1 to 0 over 0.3 s. Unlike PopUpIn it follows timeScale.
    /// </summary>
    void  PopUpContinueIn(GameObject obj)
    {
        obj.transform.localScale                        = new Vector3(1, 1, 1);
        iTween.ScaleTo(obj, iTween.Hash("x", 0, "y", 0, "easetype", iTween.EaseType.linear, "time", 0.3f));
    }

    /// <summary>
    /// Shows by growing from scale 0 to 1, activating the object first.
    /// </summary>
    void  PopUpContinueOut(GameObject obj)
    {
		obj.transform.localScale                        = new Vector3(0, 0, 1);
        obj.SetActive(true);
        iTween.ScaleTo(obj, iTween.Hash("x", 1, "y", 1, "easetype", iTween.EaseType.linear, "time", 0.3f));
    }

    /// <summary>
    /// Freezes scaled time, mutes the timer sound and stops the play clock. Resume undoes each
    /// step.
    /// </summary>
    void Pause()
    {
        GlobalConstant.isPause                          = true;
        Time.timeScale                                  = 0f;
        SoundController.MuteTimer();
        if (totalTime.IsRunning)
        {

            totalTime.Stop();
        }
    }

    void StorePlus(ButtonEventArgs data)
    {
        // Shows saved PlayerProgress.Coins, which SaveProgressCoins keeps equal to earnCoins.
        data.ExtraGameObjects[0].GetComponent<exSpriteFont>().text = IxlaVel.Gaming.Engine._PGS.PlayerProgress.Coins.ToString();
        PopUpIn(data.ExtraGameObject);
        Pause();
        ButtonToggle("Store");
        IxlaVel.Gaming.Engine._PGS.FuseAPIData.Clear();
        IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Visit From", "Game Play");
        // Registers the store visit through FuseAPI, with where it came from.
        FuseAPI.RegisterEvent(" Store", IxlaVel.Gaming.Engine._PGS.FuseAPIData);
    }

    /// <summary>
    /// During play it returns to Base and resumes. After a game over it goes back to the continue
    /// offer's layer, set directly so the disabled overlay is not flipped. Either way the coin
    /// label is refreshed.
    /// </summary>
    void StorePlusBack(ButtonEventArgs data)
    {
        if (!GlobalConstant.isGameOver)
        {
            ButtonToggle("Base");
            Resume();
            PopUpOut(data.ExtraGameObject);
        }
        else
        {
            SoundController.PlayDogSFX("swimmingB");
            GameEngine.CurrentLayer 			= "GameOverContinue";
			PopUpOut(data.ExtraGameObject);
        }
        coins.text = GlobalConstant.earnCoins.ToString();
    }

    void Resume(ButtonEventArgs arg)
    {
        PopUpOut(arg.ExtraGameObject.gameObject);
        Resume();
        ButtonToggle("Base");
    }
    void Resume()
    {
        GlobalConstant.isPause                          = false;
        Time.timeScale                                  = 1f;
        SoundController.UnMuteTimer();
        if (!totalTime.IsRunning)
        {

            totalTime.Start();
        }
    }
    /// <summary>
    /// When IsSFX is set it mutes and marks the button selected; otherwise it unmutes. Preferences
    /// are saved after SoundController has acted.
    /// </summary>
    void Sound(ButtonEventArgs  data)
    {
        if (IxlaVel.Gaming.Engine._PGS.PlayerProgress.IsSFX)
        {
            SoundController.Mute();
            ((Button)data.Sender).IsSelected = true;
        }
        else
        {
            SoundController.UnMute();
            ((Button)data.Sender).IsSelected = false;
        }
        IxlaVel.Gaming.Engine._PGS.SavePlayerPreferences();
    }
    /// <summary>
    /// Full reset for a new run: hides the game-over popup and zeroes the score and drag indexes
    /// before the per-round reset.
    /// </summary>
    void  Reset()
    {
       gameOverPop.SetActive(false);
       GlobalConstant.score                             = 0;
       GamePlay.dragStepIndex                           = 0;
       GamePlay.first5Object                            = 0;
       ResetContinue();
    }

    /// <summary>
    /// Clears per-round and power flags, object counts and falling values (speed 1, time 0.5). The
    /// score is kept, so a continue carries it on.
    /// </summary>
    void  ResetContinue()
    {
        GlobalConstant.increaseTime                     = 0;
        GlobalConstant.isGameOver                       = false;
        GlobalConstant.isPause                          = false;
        WaterLevel.noOfObject                           = 0;
        GlobalConstant.isWaterFreez                     = false;
        GlobalConstant.underWaterObjects.Clear();
        GlobalConstant.isCorrectWord                    = false;
        GlobalConstant.isWrongWord                      = false;
        GlobalConstant.isGameOver                       = false;
        GlobalConstant.fallingSpeed                     = 1f;
        GlobalConstant.fallingTime                      = 0.5f;
        GlobalConstant.correctAnsWord                   = string.Empty;
        GlobalConstant.isWaterLevelDecrease              = false;
        GlobalConstant.isPiranha                        = false;
        GlobalConstant.isWaterFreez                     = false;
        GlobalConstant.isTimeStopper                    = false;
        GlobalConstant.isGlow                           = false;
        GlobalConstant.isGameObjectCollideWWater        = false;
        GlobalConstant.objectCount                      = 0;
        GlobalConstant.noOfObjectBlast                  = 0;
        isGameEnd                                       = false;

    }

    /// <summary>
    /// Greys out each button the player cannot afford (_EffectAmount 1) and shows the rest normally
    /// (0). The prices must stay the same as in isPowerUpBought.
    /// </summary>
    public  void  CheckEnablePowerUps()
    {
        // Stops the timer sound, since this runs when a power ends.
        SoundController.StopTimerRemaining();
        for (int i = 0; i < PowerList.Count;i++ )
        {
            // Objects named outside the four cases are left as they are.
            switch (PowerList[i].name)
            {
                case  "glowguide":
                    if (GlobalConstant.earnCoins      >= GlobalConstant.coinsGlowGuid)
                    {
                        PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 0);

                    }
                    else
                    {
                        PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 1);
                    }
                    break;

                case "piranha":
					if (GlobalConstant.earnCoins        >= GlobalConstant.coinsPiranha)
                    {
						PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 0);
                    }
                    else
                    {
						PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 1);
                    }
                    break;

                case "ice":
                    if (GlobalConstant.earnCoins        >= GlobalConstant.coinsIce)
                    {
						PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 0);
                    }
                    else
                    {
						PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 1);
                    }
                    break;

                case "timestopper":
                    if (GlobalConstant.earnCoins        >= GlobalConstant.coinsTimeStopper)
                    {
						PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 0);
                    }
                    else
                    {
						PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 1);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// True only when all four power flags are false. Each power method checks it, so only one
    /// power runs at a time.
    /// </summary>
    bool  isNoPowerInUse()
    {
        if (!GlobalConstant.isPiranha && !GlobalConstant.isWaterFreez && !GlobalConstant.isTimeStopper && !GlobalConstant.isGlow)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// If the player can afford the power, pays, greys every button while it runs, saves, counts
    /// the use, checks achievements, starts the coloured side effect, registers the use and returns
    /// true. Otherwise it changes nothing and returns false. With 120 coins and a piranha price of
    /// 100, 20 remain.
    /// </summary>
    bool  isPowerUpBought(string powerUpName)
    {
        switch (powerUpName)
        {
            case "glowguide":
                if (GlobalConstant.earnCoins      >= GlobalConstant.coinsGlowGuid)
                {
                    GlobalConstant.earnCoins        = GlobalConstant.earnCoins - GlobalConstant.coinsGlowGuid;
                    coins.text                      = GlobalConstant.earnCoins.ToString();
                    // All buttons are greyed, not only the ones the player can't afford;
                    // CheckEnablePowerUps restores them when the power ends.
                    for (int i = 0; i < PowerList.Count; i++)
                    {
                        PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 1);
                    }
                    SaveProgressCoins();
                    overallusePowerAchievement++;
                    glowguidPowerAchievement ++;
                    // The power's own count is checked before the overall count.
                    PowerupAchievements("glowguide");
                    PowerupAchievements("overalluse");
                    PowerUpEffectInit(glowGuideEffectColor);
                    IxlaVel.Gaming.Engine._PGS.FuseAPIData.Clear();
                    IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Use", "Guide");
                    FuseAPI.RegisterEvent("PowerUps Usage", IxlaVel.Gaming.Engine._PGS.FuseAPIData);
                    return true;
                }
                break;

            case "piranha":
                if (GlobalConstant.earnCoins        >= GlobalConstant.coinsPiranha)
                {
                    GlobalConstant.earnCoins        = GlobalConstant.earnCoins - GlobalConstant.coinsPiranha;
                    coins.text                      = GlobalConstant.earnCoins.ToString();
                    for (int i = 0; i < PowerList.Count; i++)
                    {
                        PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 1);
                    }
                    SaveProgressCoins();
                    fishPowerAchievement ++;
                    overallusePowerAchievement++;
                    PowerupAchievements("piranha");
                    PowerupAchievements("overalluse");
                    PowerUpEffectInit(pirahnaEffectColor);
                    IxlaVel.Gaming.Engine._PGS.FuseAPIData.Clear();
                    IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Use", "Piranha");
                    FuseAPI.RegisterEvent("PowerUps Usage", IxlaVel.Gaming.Engine._PGS.FuseAPIData);
                    return true;
                }
                break;

            case "ice":
                if (GlobalConstant.earnCoins        >= GlobalConstant.coinsIce)
                {
                    GlobalConstant.earnCoins        = GlobalConstant.earnCoins - GlobalConstant.coinsIce;
                    coins.text                      = GlobalConstant.earnCoins.ToString();
                    for (int i = 0; i < PowerList.Count; i++)
                    {
                        PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 1);
                    }
                    SaveProgressCoins();
                    overallusePowerAchievement++;
                    icePowerAchievement ++;
                    PowerupAchievements("ice");
                    PowerupAchievements("overalluse");
                    PowerUpEffectInit(freezEffectColor);
                    IxlaVel.Gaming.Engine._PGS.FuseAPIData.Clear();
                    IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Use", "Ice");
                    FuseAPI.RegisterEvent("PowerUps Usage", IxlaVel.Gaming.Engine._PGS.FuseAPIData);
                    return true;
                }
                break;

            case "timestopper":
                if (GlobalConstant.earnCoins        >= GlobalConstant.coinsTimeStopper)
                {
                    GlobalConstant.earnCoins        = GlobalConstant.earnCoins - GlobalConstant.coinsTimeStopper;
                    coins.text                      = GlobalConstant.earnCoins.ToString();
                    for (int i = 0; i < PowerList.Count; i++)
                    {
                        PowerList[i].transform.renderer.material.SetFloat("_EffectAmount", 1);
                    }
                    SaveProgressCoins();
                    overallusePowerAchievement++;
                    timestopperPowerAchievement ++;
                    PowerupAchievements("timestopper");
                    PowerupAchievements("overalluse");
                    PowerUpEffectInit(timerEffectColor);
                    IxlaVel.Gaming.Engine._PGS.FuseAPIData.Clear();
                    IxlaVel.Gaming.Engine._PGS.FuseAPIData.Add("Use", "Timer");
                    FuseAPI.RegisterEvent("PowerUps Usage", IxlaVel.Gaming.Engine._PGS.FuseAPIData);
                    return true;
                }
                break;

        }
        return false;
    }

    /// <summary>
    /// 0 on the outward pass of the piranha, 1 once its return pass has begun.
    /// </summary>
    int            PirahnaMoveCount          = 0;
        
    void Pirahna()
    {
        if (GlobalConstant.isGameOver)
        {
            return;
        }
        // Reset so each use starts with the outward pass.
        PirahnaMoveCount                                 = 0;
        // The piranha runs only while fewer than 7 objects are in the water, so the count is
        // checked before isPowerUpBought spends the coins.
        if (isNoPowerInUse() && WaterLevel.noOfObject < 7 && isPowerUpBought("piranha"))
        {
            if (WaterLevel.noOfObject < 7)
            {
                GlobalConstant.isPiranha                = true;
                // The flag is set first, because ResetObjectPiranha and InstantiateReObject return
                // early without it.
                ResetObjectPiranha();
                piranha.transform.position               = new Vector3(-11.55f,
                       piranha.transform.position.y, piranha.transform.position.z);
                // Turned 180 degrees about y to face right for the outward pass.
                piranha.transform.eulerAngles            = new Vector3(0, 180, 0);
                iTween.MoveTo(piranha, iTween.Hash("x", 11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", GlobalConstant.PirahnaTime));
                GlobalConstant.isWaterLevelDecrease      = true;
                // PirahnaTimeUp comes when the outward move ends; GetGameObjectAfterPirahna runs 2
                // s in.
                calculateTime                           = GlobalConstant.PirahnaTime;
                Invoke("PirahnaTimeUp", GlobalConstant.PirahnaTime);
                Invoke("GetGameObjectAfterPirahna", 2f);
				GamePlay.pirahnaPowerInUsed				= true;
            }
        }
        else if (isNoPowerInUse())
        {
            // If the power was not bought or 7 or more objects are in the water while no power
            // runs, the piranha button is greyed.
            PowerList[1].transform.renderer.material.SetFloat("_EffectAmount", 1);
        }
        // Closes the list whatever the outcome.
        StartCoroutine(HidePowerUps());
        SoundController.PowerUpActiveSound();
    }

    float    objectXAfterPirahna                        = 0;
    void  GetGameObjectAfterPirahna()
    {
        // Unity's null check, false when there is no blast object or it was destroyed.
        if (GamePlay.blastObject)
        {
            objectXAfterPirahna                         = GamePlay.blastObject.transform.position.x;
        }
    }

    /// <summary>
    /// Turns every object in the water into a broken copy at the start of a piranha run.
    /// </summary>
    void  ResetObjectPiranha()
    {
        if (!GlobalConstant.isPiranha)
        {
            return;
        }
        foreach (GameObject objects in reInstantiateObject.Values)
        {
            // Colliders of earlier copies are off while the piranha passes;
            // PirahnaCheckObjectInWater turns them back on.
            objects.GetComponent<BoxCollider>().enabled = false;
        }
        if (GlobalConstant.underWaterObjectsDis.Count > 0)
        {
            int  count = GlobalConstant.underWaterObjectsDis.Count;
            // Takes index 0 each time because InstantiateReObject removes that object from the
            // list: with 3 objects the list goes 3, 2, 1, 0.
            for (int i = 0; i < count; i++)
            {
                InstantiateReObject(GlobalConstant.underWaterObjectsDis[0],false);
            }
        }
    }

    /// <summary>
    /// Replaces an object with a broken copy. It goes on while the piranha runs, or when the object
    /// is already a copy.
    /// </summary>
    public   void InstantiateReObject(GameObject objects,bool  isCheck)
    {
        if (!GlobalConstant.isPiranha && !reInstantiateObject.ContainsValue(objects))
        {
            return ;
        }
        // The child sprite's name must be a number or int.Parse throws. It indexes
        // texBlastAnimObjectBg.
        int    index = int.Parse(objects.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        // Placed at the object's x and y with the prefab's z; the object's x and z angles are
        // negated.
        GameObject obj                                  = Instantiate(pirahnaObjectBreak, new Vector3(objects.transform.position.x, objects.transform.position.y, pirahnaObjectBreak.transform.position.z),
            Quaternion.Euler(-objects.transform.eulerAngles.x, pirahnaObjectBreak.transform.eulerAngles.y, -objects.transform.eulerAngles.z)) as GameObject;

        // Drag is copied so the copy falls like the original.
        obj.rigidbody.drag                              = objects.rigidbody.drag;
		obj.GetComponent<BoxCollider>().enabled			= false;
        // Off and on again so Unity re-runs OnDisable and OnEnable with the settings above.
        obj.SetActive(false);
        obj.SetActive(true);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).renderer.materials[0].mainTexture    = gameObject.GetComponent<SwapKeyboard>().texBlastAnimObjectBg[index];
            // Slot 1 loads a texture from Resources named like the object's sprite; Resources.Load
            // returns null if none exists.
            obj.transform.GetChild(i).renderer.materials[1].mainTexture    = Resources.Load<Texture2D>(objects.GetComponent<SpriteRenderer>().sprite.name);
        }
        obj.name = obj.transform.GetChild(0).renderer.materials[1].mainTexture.name;
        // The copy's name is the word; the key also takes the count, so copies of one word are all kept.
        reInstantiateObject.Add(obj.name + "_" + reInstantiateObject.Count,obj);
        // Only originals in underWaterObjectsDis are removed and destroyed; a copy passed in is
        // kept.
        if (GlobalConstant.underWaterObjectsDis.Contains(objects))
        {
            GlobalConstant.underWaterObjectsDis.Remove(objects);
            GlobalConstant.underWaterObjects.Remove(objects);
            WaterLevel.noOfObject--;
            raisePiranhaEvent();
            Destroy(objects);
        }
    }

    /// <summary>
    /// First called when the outward pass ends. If copies exist it turns back and reschedules
    /// itself; the second call, or a first with no copies, ends the power. With PirahnaTime 3 a run
    /// lasts 6 s with copies and 3 s without. Copies from earlier uses since Start also count.
    /// </summary>
    void  PirahnaTimeUp()
    {
        if (!GlobalConstant.isPiranha)
        {
            return;
        }
        if (reInstantiateObject.Count > 0 && PirahnaMoveCount == 0)
        {
            PirahnaMoveCount                            = 1;
            // A time of 0 turns the piranha at once.
            iTween.RotateTo(piranha, iTween.Hash("y",0,"easetype",iTween.EaseType.linear,
              "isLocal",true,"time",0));
            iTween.MoveTo(piranha, iTween.Hash("x", -11.55f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", GlobalConstant.PirahnaTime));
            Invoke("PirahnaTimeUp", GlobalConstant.PirahnaTime);
            
        }
        else
        {
            SoundController.PowerUpDeactiveSound();
            // The end goes through PirahnaCheckObjectInWater by Invoke.
            Invoke("PirahnaCheckObjectInWater", 0f);
        }
    }

    /// <summary>
    /// Ends the piranha: buttons by coins, side effect away, flag cleared, colliders of all copies
    /// back on.
    /// </summary>
    void   PirahnaCheckObjectInWater()
    {
        if (GlobalConstant.underWaterObjectsDis.Count == 0 && GamePlay.genratePos.Count == 1)
        {

        }
        CheckEnablePowerUps();
        PowerUpEffectFinish();
        GlobalConstant.isPiranha                        = false;
        foreach (GameObject objects in reInstantiateObject.Values)
        {
            objects.GetComponent<BoxCollider>().enabled = true;
        }
        // Restarts object generation through GamePlay unless isGanreateObjectPirahna is set.
        if (!GlobalConstant.isGanreateObjectPirahna)
        {
            gameObject.GetComponent<GamePlay>().ReInvokeGenrateObject();
        }
    }

    /// <summary>
    /// Freezes the water and each object in it, fades in the ice, and schedules the unfreeze and
    /// the effect reset.
    /// </summary>
    void FreezWater()
    {
        if (GlobalConstant.isGameOver)
        {
            return;
        }
        if (isNoPowerInUse() && isPowerUpBought("ice"))
        {
            // The Water2D component is off while frozen; UnFreezWater turns it on again.
            waterFreeze.GetComponent<Water2D>().enabled = false;
            GlobalConstant.isWaterFreez                 = true;
            // Destroyed entries compare equal to null. Removing one and stepping i back keeps the
            // next entry from being skipped.
            for (int i = 0; i < GlobalConstant.underWaterObjects.Count; i++)
            {
                if (GlobalConstant.underWaterObjects[i])
                {
                    GlobalConstant.underWaterObjects[i].rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
                }
                else
                {
                    GlobalConstant.underWaterObjects.Remove(GlobalConstant.underWaterObjects[i]);
                    i--;
                }
            }

			isFreezEffectOn = true;

			waterFreezeIce.SetActive(true);
            waterFreeze.transform.renderer.material.SetColor("_Color", new Color(0.745f, 0.922f, 1f, 0.709f));
			waterFreezeIce.transform.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
			// The ice overlay fades from alpha 0 to 1 over 0.5 s.
			iTween.ColorTo(waterFreezeIce,iTween.Hash("a",1,"easetype",iTween.EaseType.linear,
				"delay",0f,"time",0.5f));
            // UnFreezWater runs after WaterFreezTime, ResetFreezEffect after a fixed 9 s. With
            // WaterFreezTime 10, the ice fades out from 10 s to 10.5 s, because ResetFreezEffect
            // adds a 1 s delay.
            Invoke("UnFreezWater", GlobalConstant.WaterFreezTime);
            Invoke("ResetFreezEffect", 9);
            calculateTime                               = GlobalConstant.WaterFreezTime;
            CalculateRemainmimgTime("ice");
            SoundController.PlayIceEffect();
            SoundController.MuteWaterSound();
            // The dog animation pauses only when exactly 5 objects are in the water.
            if (WaterLevel.noOfObject                   == 5)
            {
                gameObject.GetComponent<SwapKeyboard>().DogAnimPause();
            }
        }
        else if (isNoPowerInUse())
        {
            PowerList[2].transform.renderer.material.SetFloat("_EffectAmount", 1);
        }
        StartCoroutine(HidePowerUps());
        SoundController.PowerUpActiveSound();
        // Stops the ice sound after 0.8 s with no objects, after 0.8, 1.6 or 2.4 s with 1, 2 or 3;
        // with 4 or more no stop is scheduled here.
        if (WaterLevel.noOfObject == 0)
        {
            Invoke("StopIceEffect", 0.8f);
        }
        else if (WaterLevel.noOfObject == 1 || WaterLevel.noOfObject == 2 || WaterLevel.noOfObject == 3)
        {
            Invoke("StopIceEffect", 0.8f * WaterLevel.noOfObject);
        }
    }

    /// <summary>
    /// Stops the clip SoundController is playing.
    /// </summary>
    void  StopIceEffect()
    {
        SoundController.SetAudioClipStop();
    }

    /// <summary>
    /// Clearing the flag makes Update raise the cutoff. The ice is made opaque, then fades to 0
    /// over 0.5 s after a 1 s delay.
    /// </summary>
    void  ResetFreezEffect()
    {
		isFreezEffectOn = false;
		waterFreezeIce.transform.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
		iTween.ColorTo(waterFreezeIce,iTween.Hash("a",0,"easetype",iTween.EaseType.linear,
		                                            "delay",1,"time",0.5f));
        SoundController.PlayIceEffect();
    }
    /// <summary>
    /// Frees the objects and the blast object, turns the water back on, clears the flag and
    /// restores buttons and the dog.
    /// </summary>
    void UnFreezWater()
    {
        for (int i = 0; i < GlobalConstant.underWaterObjects.Count; i++)
        {
            if (GlobalConstant.underWaterObjects[i])
            {
                GlobalConstant.underWaterObjects[i].rigidbody.constraints = RigidbodyConstraints.None;
                // Leaves movement in the x-y plane and rotation about z.
                GlobalConstant.underWaterObjects[i].rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX
                    | RigidbodyConstraints.FreezeRotationY;
            }
            else
            {
                GlobalConstant.underWaterObjects.Remove(GlobalConstant.underWaterObjects[i]);
                i--;
            }
        }
        // The blast object gets gravity back only if it had hit the water and fewer than 7 objects
        // are in it.
        if (GlobalConstant.isGameObjectCollideWWater && GamePlay.blastObject && WaterLevel.noOfObject < 7)
        {
            GamePlay.blastObject.rigidbody.isKinematic  = false;
            GamePlay.blastObject.rigidbody.useGravity   = true;
            GamePlay.blastObject.rigidbody.constraints  = RigidbodyConstraints.None;
            GamePlay.blastObject.rigidbody.constraints  = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX |
                RigidbodyConstraints.FreezeRotationY;
        }
        PowerRemaining.SetActive(false);
        waterFreeze.GetComponent<Water2D>().enabled     = true;
        GlobalConstant.isWaterFreez                     = false;
        PowerUpEffectFinish();
        CheckEnablePowerUps();
        gameObject.GetComponent<SwapKeyboard>().DogAnimPlay();
		waterFreeze.transform.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0.87059f));
        // The cutoff goes back to 1.01 after 0.5 s.
        Invoke("ResetWaterEffect", 0.5f);
        SoundController.PowerUpDeactiveSound();
        SoundController.UnMuteWaterSound();
        if (WaterLevel.noOfObject == 0)
        {
            Invoke("StopIceEffect", 0.8f);
        }
        else if (WaterLevel.noOfObject == 1 || WaterLevel.noOfObject == 2 || WaterLevel.noOfObject == 3)
        {
            Invoke("StopIceEffect", 0.8f * WaterLevel.noOfObject);
        }
    }
    void ResetWaterEffect()
    {
        waterFreeze.transform.renderer.material.SetFloat("_CutOff", 1.01f);
    }

    /// <summary>
    /// Slows the falling blast object by doubling its drag for timeStopper seconds.
    /// </summary>
    void TimeStopper()
    {
        if (GlobalConstant.isGameOver)
        {
            return;
        }
        if (isNoPowerInUse() && isPowerUpBought("timestopper"))
        {
            // Needs GamePlay.blastObject to exist. A drag of 2 becomes 4.
            goDrag                                         = GamePlay.blastObject.rigidbody.drag * 2;
            GamePlay.blastObject.rigidbody.drag            = goDrag;
            Invoke("ResetTimeStopper", GlobalConstant.timeStopper);
            GlobalConstant.isTimeStopper                   = true;
            calculateTime                                  = GlobalConstant.timeStopper;
            CalculateRemainmimgTime("timestopper");
        }
        else if (isNoPowerInUse())
        {
            PowerList[3].transform.renderer.material.SetFloat("_EffectAmount", 1);
        }
        StartCoroutine(HidePowerUps());
        SoundController.PowerUpActiveSound();
    }

    void ResetTimeStopper()
    {
        PowerUpEffectFinish();
        PowerRemaining.SetActive(false);
        // Halves goDrag (4 back to 2) and gives it to whichever blast object is current.
        GamePlay.blastObject.rigidbody.drag            = goDrag / 2;
        GlobalConstant.isTimeStopper                   = false;
        CheckEnablePowerUps();
        SoundController.PowerUpDeactiveSound();
    }

    /// <summary>
    /// Starts the glow guide through GamePlay.GlowAlphabet and shows its remaining time.
    /// </summary>
    void GlowGuide()
    {
        if (GlobalConstant.isGameOver)
        {
            return;
        }
        if (isNoPowerInUse() && isPowerUpBought("glowguide"))
        {
            gameObject.GetComponent<GamePlay>().GlowAlphabet(PowerRemaining, true);
            calculateTime                               = GlobalConstant.GlowGuidTime;
            CalculateRemainmimgTime("glowguide");
        }
        else if (isNoPowerInUse())
        {
            PowerList[0].transform.renderer.material.SetFloat("_EffectAmount", 1);
        }
        StartCoroutine(HidePowerUps());
        SoundController.GlowGuideSound();
    }

    /// <summary>
    /// Opens or closes the power list from the toggle button's state.
    /// </summary>
    IEnumerator ShowPowerUp(ButtonEventArgs data)
    {
        if (!((Button)data.Sender).IsSelected)
        {
            ((Button)data.Sender).IsSelected                    = !((Button)data.Sender).IsSelected;
            // Slides the list to y 0.52 and grows the toggle to 1.7 over delaytimePower.
            iTween.MoveTo(powerChildList, iTween.Hash("x",0f ,"y", 0.52f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", delaytimePower));
            iTween.ScaleTo(data.Sender.gameObject, iTween.Hash("x",1.7f , "y", 1.7f, "z",-2f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", delaytimePower));
            // Buttons join the "Base" layer only after the slide, so taps count only once the list
            // is in place.
            yield return new WaitForSeconds(delaytimePower);
            for (int i = 0; i < PowerList.Count; i++)
            {
                PowerList[i].GetComponent<Button>().Layer[0]   = "Base";
            }
        }
        else
        {
            StartCoroutine(HidePowerUps());
        }
    }
    /// <summary>
    /// Closes the list and, after the slide, moves its buttons to the "Disable" layer.
    /// </summary>
    public  IEnumerator HidePowerUps()
    {
        // Flips the toggle instead of clearing it, so it expects the list to be open.
        ShowPowers.IsSelected                                  = !ShowPowers.IsSelected;
        iTween.MoveTo(powerChildList, iTween.Hash("x", 0f, "y", 12f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", delaytimePower));
        iTween.ScaleTo(ShowPowers.gameObject, iTween.Hash("x", 2f, "y", 2f, "z", -2f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", delaytimePower));
        yield return new WaitForSeconds(delaytimePower);
        for (int i = 0; i < PowerList.Count; i++)
        {
            PowerList[i].GetComponent<Button>().Layer[0]       = "Disable";
        }
    }
    /// <summary>
    /// Shows the remaining-time panel; with a null or empty name, no icon or timer is started.
    /// </summary>
    public void CalculateRemainmimgTime(string powerName)
    {
        PowerRemaining.SetActive(true);
        if (!string.IsNullOrEmpty(powerName))
        {
            // "ice" loads "_PowerUp/ice".
            PowerInUsedIcon.renderer.material.mainTexture       = Resources.Load("_PowerUp/" + powerName) as Texture2D;
            // The mask moves from y 6 back over calculateTime, so calculateTime must be set first.
            iTween.MoveFrom(PowerProgressMask, iTween.Hash("y", 6f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", calculateTime));
            SoundController.PlayTimerRemaining(calculateTime);
        }
    }

	/// <summary>
	/// Puts both side effects at their saved spots, tints them, and slides them in from x ∓11.5
	/// over 0.5 s.
	/// </summary>
	void  PowerUpEffectInit(Color color)
	{
		powerUpLeftEffect.transform.position = powerEffectPos[0];
		powerUpRightEffect.transform.position = powerEffectPos[1];
        powerUpLeftEffect.transform.renderer.material.SetColor("_Color",color);
		powerUpRightEffect.transform.renderer.material.SetColor("_Color",color);
		powerUpLeftEffect.SetActive(true);
		powerUpRightEffect.SetActive(true);
		iTween.MoveFrom(powerUpLeftEffect, iTween.Hash("x", -11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.5f));
		iTween.MoveFrom(powerUpRightEffect, iTween.Hash("x",  11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.5f));
	}

    /// <summary>
    /// Slides both side effects back out to x ∓11.5.
    /// </summary>
    public   void  PowerUpEffectFinish()
    {
        iTween.MoveTo(powerUpLeftEffect, iTween.Hash("x", -11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.5f));
        iTween.MoveTo(powerUpRightEffect, iTween.Hash("x", 11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.5f));
    }

    /// <summary>
    /// Sets the button layer unless the name is null or empty, and flips the disabled overlay.
    /// </summary>
    void  ButtonToggle(string layer)
    {
		if(!string.IsNullOrEmpty(layer))
		{
        	GameEngine.CurrentLayer                         = layer;
		}
        // Each call flips the overlay, so calls must come in pairs, one to open a screen and one
        // to close it.
        disabled.SetActive(!disabled.activeSelf);
    }

    /// <summary>
    /// Builds name_count and looks it up among the achievement values; the matching key is the
    /// achievement id. On the 3rd paid ice use "ice_3" is looked up, and a match is reported only
    /// once.
    /// </summary>
    void PowerupAchievements(string powerUpName)
    {
        switch (powerUpName)
        {
            case "glowguide":
                if (GlobalConstant.PowerupAchievements.Values.Contains(powerUpName +"_"+  glowguidPowerAchievement))
                {
                // Single throws if two ids share the same value.
                string Achievement       = GlobalConstant.PowerupAchievements.Single(pair => pair.Value == powerUpName + "_" + glowguidPowerAchievement).Key;
                    // An achievement already earned gets no report, coins or popup.
                    if(!IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.IsAchieved(Achievement))
                    {
                        IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Report(Achievement, 100);
                        // When online it is posted through GoogleLeaderBoard and IsPosted is set;
                        // offline it stays unposted.
                        if (GameEngine.IsInternetConnection())
                        {
                            GoogleLeaderBoard.ReportAchievement(IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).GoogleAchievementID);
                            IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).IsPosted = true;
                        }
                        // For the glow guide the popup follows the coins whether or not there is a
                        // connection.
                        AchievementCoins();
                        AchievementPopUp(IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).Name, Achievement);
                    }
                }
                break;

            case "piranha":
                if (GlobalConstant.PowerupAchievements.Values.Contains(powerUpName +"_"+  fishPowerAchievement))
                {
                      string Achievement       = GlobalConstant.PowerupAchievements.Single(pair => pair.Value == powerUpName + "_" + fishPowerAchievement).Key;
                    if(!IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.IsAchieved(Achievement))
                    {
                         IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Report(Achievement, 100);
                        if (GameEngine.IsInternetConnection())
                        {
                            GoogleLeaderBoard.ReportAchievement(IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).GoogleAchievementID);
                            IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).IsPosted = true;   
                        }
                        else
                        {
                            // In this case the popup shows only when there is no connection.
                            AchievementPopUp(IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).Name, Achievement);   
                        }
                        AchievementCoins();

                    }
                }
                break;

            case "ice":
                if (GlobalConstant.PowerupAchievements.Values.Contains(powerUpName +"_"+  icePowerAchievement))
                {
                    string Achievement       = GlobalConstant.PowerupAchievements.Single(pair => pair.Value == powerUpName + "_" + icePowerAchievement).Key;
                     if(!IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.IsAchieved(Achievement))
                    {
                         IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Report(Achievement, 100);
                        if (GameEngine.IsInternetConnection())
                        {
                            GoogleLeaderBoard.ReportAchievement(IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).GoogleAchievementID);
                            IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).IsPosted = true;
                        }
                        else
                        {
                            AchievementPopUp(IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).Name, Achievement);
                        }
                        AchievementCoins();
                     }
                }
                break;

            case "timestopper":
            case "overalluse":
                // The overall count counts every paid use, whatever the power-up.
                int useCount = powerUpName == "timestopper" ? timestopperPowerAchievement : overallusePowerAchievement;
                // Looks up "timestopper_n" with the time stopper count or "overalluse_n" with the
                // overall count.
                if (GlobalConstant.PowerupAchievements.Values.Contains(powerUpName +"_"+  useCount))
                {
                    string Achievement       = GlobalConstant.PowerupAchievements.Single(pair => pair.Value == powerUpName + "_" + useCount).Key;
                    if (!IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.IsAchieved(Achievement))
                    {
                        IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Report(Achievement, 100);
                        if (GameEngine.IsInternetConnection())
                        {
                            GoogleLeaderBoard.ReportAchievement(IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).GoogleAchievementID);
                            IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).IsPosted = true;
                        }
                        else
                        {
                            AchievementPopUp(IxlaVel.Gaming.Engine._PGS.PlayerProgress.LocalAchievements.Get(Achievement).Name, Achievement);
                        }
                        AchievementCoins();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Adds the fixed achievement reward to earnCoins, updates the label and saves.
    /// </summary>
    public  static void AchievementCoins()
    {
         GlobalConstant.earnCoins                           = GlobalConstant.earnCoins + GlobalConstant.acheivementCoins;
         coins.text                                         = GlobalConstant.earnCoins.ToString();
         SaveProgressCoins();
    }

    /// <summary>
    /// Shows an achievement's name and icon in a popup that slides in and then out.
    /// </summary>
    public  static  void AchievementPopUp(string name,string id)
    {
        sAchievementName.text                               = name;
        // Throws KeyNotFoundException if no icon is named after id.
        smatAchievementIcon.mainTexture                     = sachievementIcon[id];
        // Slides to y 10.7 over 0.2 s; the second move, after a 1 s delay, takes it up to 13.5.
        iTween.MoveTo(sachievementPopUp, iTween.Hash("y",  10.7f,"easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.2f));
        iTween.MoveTo(sachievementPopUp, iTween.Hash("y", 13.5f, "easetype", iTween.EaseType.linear,"delay",1f ,"isLocal", true, "time", 0.2f));
    }

	/// <summary>
	/// Unity calls this when the app leaves or returns to the foreground. pauseStatus is not read,
	/// so both directions come here.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
        if (GlobalConstant.isGameOver)
        {
            return;
        }
        // While the first-time number popup is up, only its layer is restored.
        if (GamePlay.isFirstTimeNumber)
        {

            GameEngine.CurrentLayer                         = "FirstTimeNumber";
            return;
        }
		// Opens the pause menu only if play is running at timeScale 1, so an open menu is not
		// opened twice.
		if (Time.timeScale == 1) 
		{
			PopUpIn (PausePopUp);
            ButtonToggle("PauseMenu");
			Pause();
		}
	}
}
