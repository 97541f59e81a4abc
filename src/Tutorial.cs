/*
 * Runs a six-lesson tutorial for a word-swiping game: most lessons spawn a falling object, show
 * instructions and a looping hand demo, then wait for the player to swipe the object's name across
 * letter tiles or use a power-up. nextTutNo indexes the tutorial array and selects the lesson.
 * GetTutorial invokes the method named "Tutorial" plus that index, which sets up the scene and
 * schedules waitForInterection; its HighlightSequence then starts the matching hand-animation
 * coroutine by name. Update turns mouse drags into letters and, on a match, calls resteAll and
 * opens the result popup; power handlers start a timed effect whose expiry ends the lesson through
 * disable. NextTutorial then advances, retries, or leaves through the Loading scene, with isStart,
 * isAnswerGiven and each entry's isFinish and isClicked coordinating the steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using ZalraVio.Gaming.Engine.Ads;

public class Tutorial : MonoBehaviour {
    #region UnityReferance
    /// <summary>
    /// Pointer moved by the hand-animation coroutines; pause, resume and waitForInterection switch
    /// its layer between 0 and 10.
    /// </summary>
    public GameObject hand;
    /// <summary>
    /// Collects the letters swiped in the current drag; Update compares it with the lesson's
    /// blastObjectName on release and then clears it.
    /// </summary>
    public exSpriteFont texAns;
    /// <summary>
    /// Parent of the letter tiles; on release Update re-enables every child collider and swaps each
    /// tile back to its normal sprite.
    /// </summary>
    public GameObject keyBoard;
    /// <summary>
    /// Prefab copied into go by lessons 0, 1, 2 and 4 and six times by TutorialGameOver; its
    /// children 0 and 10 are toggled by Update and the power handlers.
    /// </summary>
    public GameObject blastObject;
    public Material matblastObject;
    /// <summary>
    /// Instruction text; its parent is scaled between 0 and 1 to pop the panel in and out.
    /// </summary>
    public exSpriteFont tutDetail;
    public GameObject powerChildList;
    public GameObject PowerUp;
    /// <summary>
    /// Opens the power list; every hand-animation pass disables it, and only the pass that points
    /// at it enables it again.
    /// </summary>
    public Button ShowPowers;
    /// <summary>
    /// Water object, frozen and unfrozen through its Water2D component, its _CutOff material value
    /// and a child box collider, and moved vertically in lessons 3 and 5.
    /// </summary>
    public GameObject waterFreeze;
    public GameObject waterFreezeIce;
    public GameObject pirahnaObjectBreak;
    public GameObject piranha;
    /// <summary>
    /// Countdown indicator shown by CalculateRemainmimgTime and hidden by resteAll.
    /// </summary>
    public GameObject PowerRemaining;
    public GameObject PowerInUsedIcon;
    /// <summary>
    /// Slides in from local y 6 over the power duration; resteAll stops the tween and puts it back
    /// at y 2.42.
    /// </summary>
    public GameObject PowerProgressMask;
    public GameObject NextTutPopup;
    public exSpriteFont tutorialEndText;
    public GameObject disableHighlight;
    public GameObject pausePopUp;
    /// <summary>
    /// Success message set by each lesson method and shown by NextTutorialPopUp when that lesson is
    /// answered.
    /// </summary>
    string tutorialText;
    public exSpriteFont exTutorialText1;
    public exSpriteFont exTutorialText2;
    public ParticleEmitter sparkleEffect;
    public GameObject powerUpLeftEffect, powerUpRightEffect;
    public Color timerEffectColor, freezEffectColor, pirahnaEffectColor, glowGuideEffectColor;
    /// <summary>
    /// Start positions of the two power effect objects, captured in Start; PowerUpEffectFinish
    /// slides them off-screen, so PowerUpEffectInit restores these before sliding them back in.
    /// </summary>
    Vector3[] powerEffectPos = new Vector3[2];

    // Private var
    float calculateTime = 10;
    /// <summary>
    /// Seconds used by the power-list slide and scale tweens; the list coroutines wait this long
    /// before switching button layers.
    /// </summary>
    float delaytimePower = 0.3f;
    /// <summary>
    /// Popup button label chosen by NextTutorialPopUp: Okay, Try Again, Main Menu or Play.
    /// </summary>
    string btnText = "Okay";
    /// <summary>
    /// Current _CutOff of the water material; freez lowers it and unfreez raises it in steps of
    /// 0.02 every 0.02 s.
    /// </summary>
    float freezCutOff = 1.01f;
    /// <summary>
    /// Spawn points of the two pieces created by Tutorial3.
    /// </summary>
    Vector2[] pos = new Vector2[] { new Vector2(-2.5f, -3.8f), new Vector2(2.5f, -3.8f) };
    /// <summary>
    /// x position of each of the six objects spawned by TutorialGameOver, one per iteration.
    /// </summary>
    float[] posGameOver = new float[] { -4, 0.3f, 4.4f, -4, 0.3f, 4.4f };
    /// <summary>
    /// Water y reached after each of the six objects in TutorialGameOver, rising from -8.54 to
    /// 1.65.
    /// </summary>
    float[] waterPos = new float[] { -8.54f, -6.85f, -5.15f, -2.55f, -0.04f, 1.65f };
    public GameObject TutZoomIn;
    #endregion

    /// <summary>
    /// Power buttons. Lesson n, from 1 to 4, uses PowerList[n - 1], so lesson 1 uses the first
    /// button and lesson 4 the fourth.
    /// </summary>
    public List<GameObject> PowerList;
    Ray ray;
    RaycastHit hit;
    public GameObject PauseButton;

    /// <summary>
    /// Per-lesson data indexed by nextTutNo: texts, hand path points, keyboard tiles with their
    /// sprites, the target word and the isFinish and isClicked flags. Tutorial3 also reads the
    /// textures of entries 0 and 1.
    /// </summary>
    public TutorialInfo[] tutorial;
    /// <summary>
    /// Object of the current lesson that Update, the power handlers and resteAll act on; in lesson
    /// 5 it holds only the latest of the six spawned objects.
    /// </summary>
    GameObject go;
    /// <summary>
    /// isStart lets Update read swipes and switches the hand demos of lessons 1, 2 and 4 from
    /// pointing at buttons to tracing the swipe path; alternateSpawn flips on each spawn in lessons
    /// 0, 1, 2 and 4.
    /// </summary>
    bool isStart = false, alternateSpawn = false;
    /// <summary>
    /// Current lesson, 0 to 5; NextTutorial raises it only after a success and leaves the scene
    /// once it is above 4.
    /// </summary>
    int nextTutNo = 0;
    /// <summary>
    /// Set by a correct swipe, by each pass of Tutorial3HandAnimation and at the end of
    /// TutorialGameOver; NextTutorialPopUp and NextTutorial read it to choose between success and
    /// retry.
    /// </summary>
    bool isAnswerGiven = false;
    /// <summary>
    /// "GamePlay" makes Start hide the pause button and leave the first lesson to StartTutorial; at
    /// the end, "MainMenu" returns to the main menu and any other value loads GamePlay.
    /// </summary>
    public static string afterTutorialSceneName;
    /// <summary>
    /// Pitch passed to the swipe sound; it grows by 0.375 per letter in one drag, so the fourth
    /// letter plays at 1.5, and returns to 0 on release.
    /// </summary>
    float pitch = 0;

    /// <summary>
    /// Tiles swap between the glow and normal sets by looking up the current sprite's name, so each
    /// normal sprite needs a glow sprite of the same name and the reverse.
    /// </summary>
    Sprite[] glowAlphabet;
    string[] glowAphbetNames;
    Sprite[] nrmlAlphabet;
    string[] nrmlAphbetNames;

    public Animator dog;
    public Animator dogTail;
    public GameObject dogEyeBlink;
    /// <summary>
    /// Indexed by TutorialGameOver's iteration, so at least six textures are needed.
    /// </summary>
    public Texture2D[] texBlastObj;

    #region Start
    /// <summary>
    /// Loads the letter sprites, registers for notifications, hides the power UI and, unless the
    /// return scene is GamePlay, starts the first lesson at once.
    /// </summary>
    void Start() {
        glowAlphabet = Resources.LoadAll<Sprite>("_GlowAlphabet");
        nrmlAlphabet = Resources.LoadAll<Sprite>("_NormalAlphabet");
        // The loop counts glowAlphabet for both name arrays, so both resource folders are expected
        // to hold the same number of sprites.
        nrmlAphbetNames = new string[nrmlAlphabet.Length];
        glowAphbetNames = new string[glowAlphabet.Length];

        for (int i = 0; i < glowAlphabet.Length; i++) {
            nrmlAphbetNames[i] = nrmlAlphabet[i].name;
            glowAphbetNames[i] = glowAlphabet[i].name;
        }

        // Each of these ten names matches a method of this class that handles that step.
        NotificationCentre.AddObserver(this, "TutorialShowPowerUp");
        NotificationCentre.AddObserver(this, "TutorialTimeStopper");
        NotificationCentre.AddObserver(this, "TutorialFreezWater");
        NotificationCentre.AddObserver(this, "TutorialPirahna");
        NotificationCentre.AddObserver(this, "TutorialGlowGuide");
        NotificationCentre.AddObserver(this, "NextTutorial");
        NotificationCentre.AddObserver(this, "TutorialPause");
        NotificationCentre.AddObserver(this, "TutorialResume");
        NotificationCentre.AddObserver(this, "TutorialMainMenu");
        NotificationCentre.AddObserver(this, "StartTutorial");
        powerEffectPos[0] = powerUpLeftEffect.transform.position;
        powerEffectPos[1] = powerUpRightEffect.transform.position;
        PowerUp.SetActive(false);
        disableHighlight.SetActive(false);
        texAns.text = string.Empty;
        // Coming from GamePlay the zoom-in intro stays up and StartTutorial begins the lesson
        // later; otherwise the intro is hidden and lesson 0 starts now.
        if (afterTutorialSceneName == "GamePlay") {
            PauseButton.SetActive(false);
        }
        else {
            TutZoomIn.SetActive(false);
            GetTutorial();
        }

        // Power buttons start hidden with their first layer set to Disable; TutorialShowPowerUp
        // reveals one and sets the layers to Base.
        for (int i = 0; i < PowerList.Count; i++) {
            PowerList[i].GetComponent<Button>().Layer[0] = "Disable";
            PowerList[i].SetActive(false);
        }

        _AdsManager.DestroyBannerAds();
        // The instruction panel starts at zero scale; HighlightSequence or Tutorial5 grows it.
        tutDetail.transform.parent.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleFrom(TutZoomIn, iTween.Hash("x", 0, "y", 0, "easetype", iTween.EaseType.easeOutBack, "delay", 0, "time", .5f));
    }
    #endregion

    #region Update
    /// <summary>
    /// Input is read only while isStart is set and the current lesson is not finished: holding the
    /// mouse collects letters, releasing it checks the word.
    /// </summary>
    void Update() {
        if (isStart && !tutorial[nextTutNo].isFinish) {
            if (Input.GetMouseButton(0)) {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // The ray only hits layer 8 within 1000 units and skips colliders whose name
                // contains btn; disabling the hit collider stops the same tile from being added
                // twice in one drag.
                if (Physics.Raycast(ray, out hit, 1000, 1 << 8) && hit.collider != null && !hit.collider.name.Contains("btn")) {
                    texAns.text += hit.collider.GetComponent<SpriteRenderer>().sprite.name.ToUpper();
                    hit.collider.enabled = false;
                    pitch += 0.375f;
                    SoundController.PlaySwipingLetter(pitch);
                    // Looks up the glow sprite by the tile's current name; a name missing from the
                    // glow set would give index -1.
                    hit.collider.GetComponent<SpriteRenderer>().sprite = glowAlphabet[System.Array.IndexOf(glowAphbetNames, hit.collider.GetComponent<SpriteRenderer>().sprite.name)];
                }
            }
            if (Input.GetMouseButtonUp(0)) {
                // Release: every disabled tile gets its collider back and its normal sprite, found
                // by name the same way.
                pitch = 0;
                for (int i = 0; i < keyBoard.transform.childCount; i++) {
                    if (!keyBoard.transform.GetChild(i).collider.enabled) {
                        keyBoard.transform.GetChild(i).collider.enabled = true;
                        keyBoard.transform.GetChild(i).collider.GetComponent<SpriteRenderer>().sprite = nrmlAlphabet[System.Array.IndexOf(nrmlAphbetNames, keyBoard.transform.GetChild(i).collider.GetComponent<SpriteRenderer>().sprite.name)];
                    }
                }
                // Puts back the lesson's own sprites on its tiles, undoing the glow swaps.
                for (int k = 0; k < tutorial[nextTutNo].keyBoard.Length; k++) {
                    tutorial[nextTutNo].keyBoard[k].sprite = tutorial[nextTutNo].alphabet[k];
                }
                // The match ignores case: swiping C, A and T gives CAT, which equals a
                // blastObjectName of cat.
                if (texAns.text.ToLower() == tutorial[nextTutNo].blastObjectName.ToLower()) {
                    // On success children 0 and 10 are hidden, the rotation reset and the
                    // animation played; resteAll destroys the object after 1.2 s and the popup
                    // follows at 1.3 s.
                    go.transform.GetChild(0).gameObject.SetActive(false);
                    go.transform.GetChild(10).gameObject.SetActive(false);
                    go.transform.eulerAngles = new Vector3(0, 0, 0);
                    go.animation.Play();
                    sparkleEffect.transform.position = go.transform.position;
                    sparkleEffect.emit = true;
                    isAnswerGiven = true;
                    Invoke("NextTutorialPopUp", 1.3f);
                    resteAll();
                    SoundController.PlayOnCorrectAns();
                    SoundController.StopSwipingLetter();
                }
                // The collected letters are cleared on every release, whether they matched or not.
                texAns.text = string.Empty;
            }
        }
    }
    #endregion

    #region reset all data
    /// <summary>
    /// Ends the current lesson: marks it finished, stops input, the hand demo, timers, the progress
    /// bar and any freeze, and lowers the tiles. Called after a correct answer and by disable when
    /// a power runs out.
    /// </summary>
    void resteAll() {
        // Cancels every pending disable call, so a running power timer cannot end the lesson a
        // second time.
        CancelInvoke("disable");
        tutorial[nextTutNo].isFinish = true;
        isStart = false;
        // Works because each hand demo is started and restarted by its string name.
        StopCoroutine("Tutorial" + nextTutNo + "HandAnimation");
        hand.SetActive(false);
        Destroy(go, 1.2f);
        SoundController.StopPlayTimerRemaining();
        SoundController.PowerUpDeactiveSound();
        iTween.Stop(PowerProgressMask);
        iTween.Stop(hand);
        PowerProgressMask.transform.localPosition = new Vector3(0, 2.42f, PowerProgressMask.transform.localPosition.z);
        PowerRemaining.SetActive(false);
        // Runs even when no freeze was used; with freezCutOff still at 1.01, the first unfreez
        // step reaches 1.03 and stops.
        TutorialUnFreezWater();


        // Reverses HighlightKeyboard: tiles return to z 8 and both ends of each line are set to
        // the same point, leaving a zero-length line.
        for (int i = 0; i < tutorial[nextTutNo].keyBoard.Length; i++) {
            tutorial[nextTutNo].keyBoard[i].transform.localPosition = new Vector3(tutorial[nextTutNo].keyBoard[i].transform.localPosition.x, tutorial[nextTutNo].keyBoard[i].transform.localPosition.y, 8);
            if (i < tutorial[nextTutNo].keyBoard.Length - 1) {
                tutorial[nextTutNo].keyBoard[i].transform.GetComponent<LineRenderer>().SetPosition(0, new Vector3(tutorial[nextTutNo].keyBoard[i].transform.localPosition.x, tutorial[nextTutNo].keyBoard[i].transform.localPosition.y, 8));
                tutorial[nextTutNo].keyBoard[i].transform.GetComponent<LineRenderer>().SetPosition(1, new Vector3(tutorial[nextTutNo].keyBoard[i].transform.localPosition.x, tutorial[nextTutNo].keyBoard[i].transform.localPosition.y, 8));
            }
            tutorial[nextTutNo].keyBoard[i].sprite = tutorial[nextTutNo].alphabet[i];
        }
    }
    #endregion

    /// <summary>
    /// Starts the first lesson in the GamePlay case, where Start did not.
    /// </summary>
    void StartTutorial() {
        GetTutorial();
        TutZoomIn.SetActive(false);
    }
    /// <summary>
    /// Freezes game time; PopUpIn sets ignoretimescale, so the popup still slides in while
    /// timeScale is 0.
    /// </summary>
    void TutorialPause() {
        Time.timeScale = 0.0f;
        hand.layer = 0;
        GameEngine.CurrentLayer = "PauseMenu";
        PopUpIn(pausePopUp);
    }
    /// <summary>
    /// timeScale is global and survives scene loads, so it is reset to 1 before leaving through the
    /// Loading scene.
    /// </summary>
    void TutorialMainMenu() {
        Time.timeScale = 1;
        Loading.sceneName = "MainMenu";
        Application.LoadLevel("Loading");
        GameEngine.CurrentLayer = "Base";
        PopUpOut(pausePopUp);
        _AdsManager.ShowAds(AdsPlaceArea.MainMenu, AdsType.FullScreen);
    }
    /// <summary>
    /// Restores time, the hand's layer 10 and the Base input layer, then slides the pause popup
    /// out.
    /// </summary>
    void TutorialResume() {
        Time.timeScale = 1;
        hand.layer = 10;
        GameEngine.CurrentLayer = "Base";
        PopUpOut(pausePopUp);
    }
    /// <summary>
    /// Runs the lesson method named Tutorial plus the index, so nextTutNo 2 runs Tutorial2; any
    /// pending waitForInterection from an earlier start is cancelled first.
    /// </summary>
    void GetTutorial() {
        CancelInvoke("waitForInterection");
        Invoke("Tutorial" + nextTutNo, 0f);
    }
    /// <summary>
    /// Places the popup off-screen at x -20, z -15, activates it and slides it to x 0 in 0.3 s.
    /// </summary>
    void PopUpIn(GameObject obj) {
        obj.transform.position = new Vector3(-20, 0, -15);
        obj.SetActive(true);
        iTween.MoveTo(obj, iTween.Hash("x", 0, "easetype", iTween.EaseType.linear, "time", 0.3f, "ignoretimescale", true));
        SoundController.PopUpAnimSound();
    }
    /// <summary>
    /// Slides the popup back to x -20 in 0.3 s without deactivating it.
    /// </summary>
    void PopUpOut(GameObject obj) {
        iTween.MoveTo(obj, iTween.Hash("x", -20, "easetype", iTween.EaseType.linear, "time", 0.3f, "ignoretimescale", true));
        SoundController.PopUpAnimSound();
    }

    /// <summary>
    /// After a success it starts the next lesson or, after the last one, loads the next scene;
    /// without a success it restarts the current lesson.
    /// </summary>
    IEnumerator NextTutorial() {
        ShowPowers.IsDisabled = true;
        if (isAnswerGiven) {
            isAnswerGiven = false;
            // Above 4 means lesson 5, the last, is done; a non-menu return sets IsFirstTimePlay
            // and saves before loading GamePlay through the Loading scene.
            if (nextTutNo > 4) {
                if (afterTutorialSceneName == "MainMenu") {
                    Loading.sceneName = afterTutorialSceneName;
                    Application.LoadLevel("Loading");
                }
                else {
                    _PGS.PlayerProgress.IsFirstTimePlay = true;
                    _PGS.SavePlayerPreferences();
                    Loading.sceneName = "GamePlay";
                    Application.LoadLevel("Loading");
                }
            }
            else {
                nextTutNo += 1;
                GetTutorial();
                // The popup stays up for 0.5 s while the next lesson sets itself up.
                yield return new WaitForSeconds(0.5f);
            }
        }
        else {
            GetTutorial();
            yield return new WaitForSeconds(0.5f);
        }
        // In the scene-loading branch nothing yields, so these lines run at once.
        NextTutPopup.SetActive(false);
        GameEngine.CurrentLayer = "Base";
        disableHighlight.SetActive(false);
    }

    /// <summary>
    /// Shows the result popup; CurrentLayer TutorialNext is set first and restored to Base by
    /// NextTutorial.
    /// </summary>
    void NextTutorialPopUp() {
        GameEngine.CurrentLayer = "TutorialNext";
        PowerUpEffectFinish();
        // Success before the last lesson shows tutorialText; success at lesson 5 shows the closing
        // text and the scene button; failure offers a retry.
        if (isAnswerGiven) {
            if (nextTutNo <= 4) {
                exTutorialText1.text = "Well Done!";
                exTutorialText2.text = tutorialText;
                // Parks the hand beside the ShowPowers button, ready for the next lesson's demo.
                hand.transform.position = new Vector3(ShowPowers.gameObject.transform.position.x - 2, tutorial[nextTutNo].handPath[0].y, hand.transform.position.z);
                btnText = "Okay";
            }
            else {
                if (afterTutorialSceneName == "MainMenu") {
                    btnText = "Main Menu";
                }
                else {
                    btnText = "Play";
                }
                exTutorialText1.text = "Well Done champ!";
                exTutorialText2.text = "You are good to go\nIt's time to Help Hogie!!!";
                exTutorialText2.lineSpacing = 50;
            }
        }
        else {
            // Clearing isClicked and isFinish lets the retried lesson start again from pointing at
            // ShowPowers.
            tutorial[nextTutNo].isClicked = false;
            tutorial[nextTutNo].isFinish = false;
            exTutorialText1.text = "Relaaaxxx!!!";
            exTutorialText2.text = "You can still do it\nNo worries";
            btnText = "Try Again";
        }
        texAns.text = string.Empty;
        sparkleEffect.emit = false;
        // The detail panel is snapped to full size and shrunk to 0 over 0.2 s.
        tutDetail.transform.parent.transform.localScale = new Vector3(1, 1, 1);
        iTween.ScaleTo(tutDetail.transform.parent.gameObject, iTween.Hash("x", .0f, "y", .0f, "z", 0, "easetype", iTween.EaseType.linear, "isLocal", true, "delay", 0, "time", 0.2f));
        tutorialEndText.text = btnText;
        NextTutPopup.SetActive(true);
    }

    /// <summary>
    /// Runs 1.3 s after a lesson spawns its object, 0.6 s in lesson 3. The if (go) check is false
    /// for a destroyed object, so lesson 3, which spawns none, skips the kinematic step.
    /// </summary>
    void waitForInterection() {
        if (go)
            go.rigidbody.isKinematic = true;
        // Only lesson 0 allows swiping at once; later lessons keep isStart false until a power is
        // used.
        if (nextTutNo < 1) {
            isStart = true;
            hand.layer = 0;
        }
        else {
            hand.transform.position = new Vector3(ShowPowers.gameObject.transform.position.x - 2, tutorial[nextTutNo].handPath[0].y, hand.transform.position.z);
            hand.layer = 10;
        }
        StartCoroutine("HighlightSequence");
    }
    /// <summary>
    /// Lesson 0: after 0.5 s the panel grows over 0.5 s, at 1.0 s the tiles are raised, and at 1.5
    /// s the hand demo starts. Later lessons show the panel and the power area instead, with the
    /// demo also starting at 1.5 s.
    /// </summary>
    IEnumerator HighlightSequence() {
        if (nextTutNo < 1) {
            yield return new WaitForSeconds(0.5f);
            tutDetail.transform.parent.transform.localScale = new Vector3(0, 0, 0);
            SoundController.TutorialDetailPopUpOut();
            iTween.ScaleTo(tutDetail.transform.parent.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1, "easetype", iTween.EaseType.easeOutBack, "isLocal", true, "delay", 0, "time", 0.5f));
            yield return new WaitForSeconds(.5f);
            HighlightKeyboard();
            yield return new WaitForSeconds(.5f);
            StartCoroutine("Tutorial" + nextTutNo + "HandAnimation");
        }
        else {
            yield return new WaitForSeconds(0.5f);
            SoundController.TutorialDetailPopUpOut();
            tutDetail.transform.parent.transform.localScale = new Vector3(0, 0, 0);
            iTween.ScaleTo(tutDetail.transform.parent.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1, "easetype", iTween.EaseType.easeOutBack, "isLocal", true, "delay", 0, "time", 0.5f));
            yield return new WaitForSeconds(.5f);
            // Lesson 1 is the first to show the ShowPowers button, so it scales in from zero.
            if (nextTutNo == 1) {
                if (ShowPowers.gameObject) {
                    iTween.ScaleFrom(ShowPowers.gameObject, iTween.Hash("x", 0f, "y", 0, "easetype", iTween.EaseType.easeOutBack, "time", .5));
                }
            }
            PowerUp.SetActive(true);
            hand.layer = 10;
            yield return new WaitForSeconds(.5f);
            StartCoroutine("Tutorial" + nextTutNo + "HandAnimation");
        }
    }

    /// <summary>
    /// Raises the lesson's tiles to z -11 and draws a line from each tile to the next at z -13;
    /// with four tiles three lines are drawn and the last tile gets none.
    /// </summary>
    void HighlightKeyboard() {

        for (int i = 0; i < tutorial[nextTutNo].keyBoard.Length; i++) {
            tutorial[nextTutNo].keyBoard[i].transform.localPosition = new Vector3(tutorial[nextTutNo].keyBoard[i].transform.localPosition.x, tutorial[nextTutNo].keyBoard[i].transform.localPosition.y, -11);
            if (i < tutorial[nextTutNo].keyBoard.Length - 1) {
                tutorial[nextTutNo].keyBoard[i].transform.GetComponent<LineRenderer>().SetPosition(0, new Vector3(tutorial[nextTutNo].keyBoard[i].transform.localPosition.x, tutorial[nextTutNo].keyBoard[i].transform.localPosition.y, -13));
                tutorial[nextTutNo].keyBoard[i].transform.GetComponent<LineRenderer>().SetPosition(1, new Vector3(tutorial[nextTutNo].keyBoard[i + 1].transform.localPosition.x, tutorial[nextTutNo].keyBoard[i + 1].transform.localPosition.y, -13));
            }
            tutorial[nextTutNo].keyBoard[i].sprite = tutorial[nextTutNo].alphabet[i];
        }
    }

    /// <summary>
    /// Skipped for lesson 5, which TutorialGameOver ends without any swipe.
    /// </summary>
    void SetKeyBoard() {
        if (nextTutNo != 5) {
            for (int i = 0; i < tutorial[nextTutNo].keyBoard.Length; i++) {
                tutorial[nextTutNo].keyBoard[i].sprite = tutorial[nextTutNo].alphabet[i];
            }
        }
    }

    #region Tutorial0
    /// <summary>
    /// Lesson 0: spawns the object at x -1, puts the lesson's texture in material slot 1 of every
    /// child named Plane, and schedules waitForInterection.
    /// </summary>
    void Tutorial0() {
        tutDetail.text = tutorial[nextTutNo].text[0] + "\n" + tutorial[nextTutNo].text[1];
        go = Instantiate(blastObject) as GameObject;
        // alternateSpawn is flipped every time a lesson spawns. Only Tutorial4 reads it, to decide where
        // to place the object.
        if (!alternateSpawn) {
            alternateSpawn = true;
        } else {
            alternateSpawn = false;
        }
        go.transform.position = new Vector3(-1, go.transform.position.y, go.transform.position.z);
        for (int i = 0; i < go.transform.childCount; i++) {
            if (go.transform.GetChild(i).gameObject.name.Contains("Plane")) {
                go.transform.GetChild(i).renderer.materials[1].mainTexture = tutorial[nextTutNo].texBlastObject;
            }
        }

        tutDetail.transform.parent.transform.localScale = new Vector3(0, 0, 0);
        SetKeyBoard();
        Invoke("waitForInterection", 1.3f);
        tutorialText = "You are now the champ!";
        // Keeps Update from reading swipes in the 1.5 s between waitForInterection setting isStart
        // and Tutorial0HandAnimation clearing this flag.
        tutorial[nextTutNo].isFinish = true;
    }
    /// <summary>
    /// Moves the hand from handPath[0] through each later point, one second per leg, queued with
    /// growing delays, then restarts itself by name after 3.01 s; a four-point path fills that time
    /// exactly.
    /// </summary>
    IEnumerator Tutorial0HandAnimation() {
        hand.SetActive(true);
        hand.transform.position = tutorial[nextTutNo].handPath[0];
        for (int i = 1; i < tutorial[nextTutNo].handPath.Length; i++) {
            iTween.MoveTo(hand, iTween.Hash("Name", "tutorial1", "x", tutorial[nextTutNo].handPath[i].x, "y", tutorial[nextTutNo].handPath[i].y, "easetype", iTween.EaseType.linear, "delay", (i - 1) * 1.0f, "time", 1.0f));
        }

        tutorial[nextTutNo].isFinish = false;
        yield return new WaitForSeconds(3.01f);
        StartCoroutine("Tutorial0HandAnimation");
    }
    #endregion

    #region Tutorial1
    /// <summary>
    /// Same spawn steps as Tutorial0 but without marking the lesson finished; swiping waits until
    /// the time power is used.
    /// </summary>
    void Tutorial1() {
        tutDetail.text = tutorial[nextTutNo].text[0] + "\n" + tutorial[nextTutNo].text[1];
        go = Instantiate(blastObject) as GameObject;
        if (!alternateSpawn) {
            alternateSpawn = true;
        } else {
            alternateSpawn = false;
        }
        go.transform.position = new Vector3(-1, go.transform.position.y, go.transform.position.z);
        for (int i = 0; i < go.transform.childCount; i++) {
            if (go.transform.GetChild(i).gameObject.name.Contains("Plane")) {
                go.transform.GetChild(i).renderer.materials[1].mainTexture = tutorial[nextTutNo].texBlastObject;
            }
        }
        tutDetail.transform.parent.transform.localScale = new Vector3(0, 0, 0);
        SetKeyBoard();
        Invoke("waitForInterection", 1.3f);
        tutorialText = "You are now the champ\nof Timer Power!";
    }
    /// <summary>
    /// Restarts itself each pass. After the power is used it traces handPath[4] to [7]; before the
    /// list opens it bobs beside ShowPowers at the heights of handPath[1] and [0]; once opened it
    /// bobs beside the first power button using handPath[3] and [2].
    /// </summary>
    IEnumerator Tutorial1HandAnimation() {
        ShowPowers.IsDisabled = true;
        hand.SetActive(true);
        if (isStart) {
            hand.SetActive(true);
            hand.transform.position = tutorial[nextTutNo].handPath[4];
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[4].x, "y", tutorial[nextTutNo].handPath[4].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 1));
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[5].x, "y", tutorial[nextTutNo].handPath[5].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 1));
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[6].x, "y", tutorial[nextTutNo].handPath[6].y, "easetype", iTween.EaseType.linear, "delay", 2, "time", 1));
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[7].x, "y", tutorial[nextTutNo].handPath[7].y, "easetype", iTween.EaseType.linear, "delay", 3, "time", 1));
            yield return new WaitForSeconds(4.1f);
        }
        else if (!tutorial[nextTutNo].isClicked) {
            // The only mode that enables ShowPowers, since every pass starts by disabling it.
            ShowPowers.IsDisabled = false;
            iTween.MoveTo(hand, iTween.Hash("x", ShowPowers.gameObject.transform.position.x - 1.1f, "y", tutorial[nextTutNo].handPath[1].y, "isLocal", true, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.8f));
            iTween.MoveTo(hand, iTween.Hash("x", ShowPowers.gameObject.transform.position.x - 2, "y", tutorial[nextTutNo].handPath[0].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 0.8f));
            yield return new WaitForSeconds(1.5f);
        }
        else if (tutorial[nextTutNo].isClicked) {
            // Clears the _EffectAmount value of 1 that opening the list set on this lesson's power
            // button.
            PowerList[nextTutNo - 1].transform.renderer.material.SetFloat("_EffectAmount", 0);
            iTween.MoveTo(hand, iTween.Hash("x", PowerList[0].transform.position.x - 1.1f, "y", tutorial[nextTutNo].handPath[3].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.8f));
            iTween.MoveTo(hand, iTween.Hash("x", PowerList[0].transform.position.x - 2, "y", tutorial[nextTutNo].handPath[2].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 0.8f));
            yield return new WaitForSeconds(1.5f);
        }
        StartCoroutine("Tutorial1HandAnimation");
    }

    /// <summary>
    /// Stopping and restarting the demo with isStart set switches it to the swipe path at once.
    /// </summary>
    void TutorialTimeStopper(ButtonEventArgs data) {
        StopCoroutine("Tutorial1HandAnimation");
        isStart = true;
        iTween.Stop(hand);
        StartCoroutine("Tutorial1HandAnimation");

        data.Container.GetComponent<Button>().IsDisabled = true;
        data.Container.transform.renderer.material.SetFloat("_EffectAmount", 1);
        // The object moves to z 13, loses child 0 and, with drag 10 and physics on, falls slowly;
        // deactivating and reactivating it runs its components' OnDisable and OnEnable.
        go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, 13);
        go.transform.GetChild(0).gameObject.SetActive(false);
        go.rigidbody.drag = 10;
        go.rigidbody.isKinematic = false;
        go.SetActive(false); go.SetActive(true);
        StartCoroutine(HidePowerUps());
        HighlightKeyboard();
        // Starts the ten-second countdown whose expiry ends the lesson through disable.
        CalculateRemainmimgTime("timestopper");
        SoundController.PowerUpActiveSound();
        PowerUpEffectInit(timerEffectColor);
    }
    #endregion

    #region Tutorial2
    /// <summary>
    /// Same spawn steps as Tutorial1, for the ice power.
    /// </summary>
    void Tutorial2() {
        tutDetail.text = tutorial[nextTutNo].text[0] + "\n" + tutorial[nextTutNo].text[1];
        go = Instantiate(blastObject) as GameObject;
        if (!alternateSpawn) {
            alternateSpawn = true;
        } else {
            alternateSpawn = false;
        }
        go.transform.position = new Vector3(-1, go.transform.position.y, go.transform.position.z);
        for (int i = 0; i < go.transform.childCount; i++) {
            if (go.transform.GetChild(i).gameObject.name.Contains("Plane")) {
                go.transform.GetChild(i).renderer.materials[1].mainTexture = tutorial[nextTutNo].texBlastObject;
            }
        }
        tutDetail.transform.parent.transform.localScale = new Vector3(0, 0, 0);
        SetKeyBoard();
        Invoke("waitForInterection", 1.3f);
        tutorialText = "You are now the champ\nof Ice Power!";
    }
    /// <summary>
    /// Like Tutorial1HandAnimation but uses the second power button and a three-leg swipe path,
    /// handPath[4] to [6], repeated every 3.01 s.
    /// </summary>
    IEnumerator Tutorial2HandAnimation() {
        ShowPowers.IsDisabled = true;
        hand.SetActive(true);
        if (isStart) {
            hand.SetActive(true);
            hand.transform.position = tutorial[nextTutNo].handPath[4];
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[4].x, "y", tutorial[nextTutNo].handPath[4].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 1));
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[5].x, "y", tutorial[nextTutNo].handPath[5].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 1));
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[6].x, "y", tutorial[nextTutNo].handPath[6].y, "easetype", iTween.EaseType.linear, "delay", 2, "time", 1));
            yield return new WaitForSeconds(3.01f);
        }
        else if (!tutorial[nextTutNo].isClicked) {
            ShowPowers.IsDisabled = false;
            iTween.MoveTo(hand, iTween.Hash("x", ShowPowers.gameObject.transform.position.x - 1.1f, "y", tutorial[nextTutNo].handPath[1].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.8f));
            iTween.MoveTo(hand, iTween.Hash("x", ShowPowers.gameObject.transform.position.x - 2, "y", tutorial[nextTutNo].handPath[0].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 0.8f));
            yield return new WaitForSeconds(1.5f);
        }
        else if (tutorial[nextTutNo].isClicked) {
            PowerList[nextTutNo - 1].transform.renderer.material.SetFloat("_EffectAmount", 0);
            iTween.MoveTo(hand, iTween.Hash("x", PowerList[1].transform.position.x - 1.1f, "y", tutorial[nextTutNo].handPath[3].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.8f));
            iTween.MoveTo(hand, iTween.Hash("x", PowerList[1].transform.position.x - 2, "y", tutorial[nextTutNo].handPath[2].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 0.8f));
            yield return new WaitForSeconds(1.5f);
        }
        StartCoroutine("Tutorial2HandAnimation");
    }
    /// <summary>
    /// Ice power: the object falls onto frozen water and stays there while the player swipes.
    /// </summary>
    void TutorialFreezWater(ButtonEventArgs data) {
        StopCoroutine("Tutorial2HandAnimation");
        isStart = true;
        iTween.Stop(hand);
        StartCoroutine("Tutorial2HandAnimation");

        data.Container.GetComponent<Button>().IsDisabled = true;
        data.Container.transform.renderer.material.SetFloat("_EffectAmount", 1);
        go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, 13);
        go.transform.GetChild(0).gameObject.SetActive(false);
        go.rigidbody.isKinematic = false;
        go.SetActive(false); go.SetActive(true);
        // Disabling Water2D and making the child box collider solid lets the object rest on the
        // ice; TutorialUnFreezWater reverses both.
        waterFreeze.GetComponent<Water2D>().enabled = false;
        waterFreeze.transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>().isTrigger = false;
        // disable is scheduled here and again in CalculateRemainmimgTime; the first to fire calls
        // resteAll, which cancels the other.
        Invoke("TutorialUnFreezWater", calculateTime);
        CalculateRemainmimgTime("ice");
        Invoke("disable", calculateTime);
        StartCoroutine(HidePowerUps());
        HighlightKeyboard();
        // The _CutOff ramp and the 0.5 s fade-in of the ice overlay run together.
        InvokeRepeating("freez", 0, 0.02f);
        waterFreeze.transform.renderer.material.SetColor("_Color", new Color(190f / 255f, 235f / 255f, 255f / 255f, 181f / 255f));
        waterFreezeIce.SetActive(true);
        waterFreezeIce.transform.renderer.material.SetColor("_Color", new Color(1, 1, 1, 0));
        iTween.ColorTo(waterFreezeIce, iTween.Hash("a", 1, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.5f));

        SoundController.PowerUpActiveSound();
        SoundController.PlayIceEffect();
        PowerUpEffectInit(freezEffectColor);
    }
    /// <summary>
    /// Also called by resteAll after every lesson; it restores the water, makes the object
    /// kinematic if it still exists, and ramps _CutOff back up.
    /// </summary>
    void TutorialUnFreezWater() {
        waterFreeze.transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>().isTrigger = true;
        waterFreeze.GetComponent<Water2D>().enabled = true;
        if (go)
            go.rigidbody.isKinematic = true;
        InvokeRepeating("unfreez", 0, 0.02f);
        waterFreeze.transform.renderer.material.SetColor("_Color", new Color(1, 1, 1, 222f / 255f));

        waterFreezeIce.transform.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));
        iTween.ColorTo(waterFreezeIce, iTween.Hash("a", 0, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.5f));
    }
    void freez() {
        freezCutOff -= 0.02f;
        waterFreeze.transform.renderer.material.SetFloat("_CutOff", freezCutOff);
        // Stops once below 0; starting from 1.01 that takes 51 steps and ends at about -0.01.
        if (freezCutOff < 0) {
            CancelInvoke("freez");
        }
    }
    void unfreez() {
        freezCutOff += 0.02f;
        waterFreeze.transform.renderer.material.SetFloat("_CutOff", freezCutOff);
        // The ice sound plays only on the last step while the overlay is still active; from about
        // -0.01 that is after about 52 steps.
        if (waterFreezeIce.activeSelf && freezCutOff > 1.01f) {
            SoundController.PlayIceEffect();
        }
        if (freezCutOff > 1.01f) {
            waterFreezeIce.SetActive(false);
            CancelInvoke("unfreez");
        }
    }
    #endregion

    #region Tutorial3
    /// <summary>
    /// Piranha lesson: nothing goes into go. The water moves to y -6 and two breakable pieces with
    /// colliders off appear at pos, textured with lesson 0 and lesson 1 textures.
    /// </summary>
    void Tutorial3() {
        tutDetail.text = tutorial[nextTutNo].text[0] + "\n" + tutorial[nextTutNo].text[1];
        waterFreeze.transform.position = new Vector3(waterFreeze.transform.position.x, -6, 9);
        for (int i = 0; i < 2; i++) {
            GameObject temp = Instantiate(pirahnaObjectBreak, new Vector3(pos[i].x, pos[i].y, pirahnaObjectBreak.transform.position.z), Quaternion.identity) as GameObject;
            temp.SetActive(true);
            temp.GetComponent<BoxCollider>().enabled = false;
            for (int j = 0; j < temp.transform.childCount; j++) {
                temp.transform.GetChild(j).renderer.materials[1].mainTexture = tutorial[i].texBlastObject;
            }
        }
        tutDetail.transform.parent.transform.localScale = new Vector3(0, 0, 0);
        SetKeyBoard();
        Invoke("waitForInterection", 0.6f);
        tutorialText = "You are now the champ\nof Piranha Power!";
    }
    /// <summary>
    /// Sets isAnswerGiven on every pass, so the popup after the piranha run reports success; there
    /// is no swipe mode because TutorialPirahna stops this demo and hides the hand.
    /// </summary>
    IEnumerator Tutorial3HandAnimation() {
        ShowPowers.IsDisabled = true;
        isAnswerGiven = true;
        hand.SetActive(true);

        if (!tutorial[nextTutNo].isClicked) {
            ShowPowers.IsDisabled = false;
            iTween.MoveTo(hand, iTween.Hash("x", ShowPowers.gameObject.transform.position.x - 1.1f, "y", tutorial[nextTutNo].handPath[1].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.8f));
            iTween.MoveTo(hand, iTween.Hash("x", ShowPowers.gameObject.transform.position.x - 2, "y", tutorial[nextTutNo].handPath[0].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 0.8f));
            yield return new WaitForSeconds(1.5f);
        }
        else if (tutorial[nextTutNo].isClicked) {
            PowerList[nextTutNo - 1].transform.renderer.material.SetFloat("_EffectAmount", 0);
            iTween.MoveTo(hand, iTween.Hash("x", PowerList[2].transform.position.x - 1.1f, "y", tutorial[nextTutNo].handPath[3].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.8f));
            iTween.MoveTo(hand, iTween.Hash("x", PowerList[2].transform.position.x - 2, "y", tutorial[nextTutNo].handPath[2].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 0.8f));
            yield return new WaitForSeconds(1.5f);
        }

        StartCoroutine("Tutorial3HandAnimation");
    }

    /// <summary>
    /// Sends the piranha from x -11.55, turned 180 degrees, to local x 11.5 while the water drops
    /// to y -10.25, both over GlobalConstant.PirahnaTime; stopAnim then opens the popup, with no
    /// countdown.
    /// </summary>
    void TutorialPirahna(ButtonEventArgs data) {
        data.Container.GetComponent<Button>().IsDisabled = true;
        data.Container.transform.renderer.material.SetFloat("_EffectAmount", 1);
        piranha.transform.position = new Vector3(-11.55f, piranha.transform.position.y, piranha.transform.position.z);
        piranha.transform.eulerAngles = new Vector3(0, 180f, 0);
        iTween.MoveTo(piranha, iTween.Hash("x", 11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", GlobalConstant.PirahnaTime));
        StartCoroutine(HidePowerUps());
        iTween.MoveTo(waterFreeze, iTween.Hash("y", -10.25f, "easetype", iTween.EaseType.linear, "time", GlobalConstant.PirahnaTime));
        Invoke("stopAnim", GlobalConstant.PirahnaTime);
        StopCoroutine("Tutorial3HandAnimation");
        iTween.Stop(hand);
        hand.SetActive(false);

        SoundController.PowerUpActiveSound();
        PowerUpEffectInit(pirahnaEffectColor);
    }
    #endregion

    #region Tutorial4
    /// <summary>
    /// Guide lesson. On every other spawn, tracked by alternateSpawn, the object is centred at x 0. On the
    /// other spawns it keeps its prefab position.
    /// </summary>
    void Tutorial4() {
        tutDetail.text = tutorial[nextTutNo].text[0] + "\n" + tutorial[nextTutNo].text[1];
        go = Instantiate(blastObject) as GameObject;
        // Lessons 0, 1 and 2 each flip alternateSpawn, so if each ran once it is true here and the
        // object keeps its prefab x; a retry of this lesson flips it again and centres it.
        if (!alternateSpawn) {
            alternateSpawn = true;
            go.transform.position = new Vector3(0, go.transform.position.y, go.transform.position.z);
        } else {
            alternateSpawn = false;
        }
        for (int i = 0; i < go.transform.childCount; i++) {
            if (go.transform.GetChild(i).gameObject.name.Contains("Plane")) {
                go.transform.GetChild(i).renderer.materials[1].mainTexture = tutorial[nextTutNo].texBlastObject;
            }
        }
        tutDetail.transform.parent.transform.localScale = new Vector3(0, 0, 0);
        SetKeyBoard();
        Invoke("waitForInterection", 1.3f);
        tutorialText = "You are now the champ\nof Guide Power!";
    }
    /// <summary>
    /// Like Tutorial1HandAnimation but points at the fourth power button and traces a five-leg
    /// path, handPath[4] to [8], repeated after 5.2 s.
    /// </summary>
    IEnumerator Tutorial4HandAnimation() {
        ShowPowers.IsDisabled = true;
        hand.SetActive(true);
        if (isStart) {
            hand.SetActive(true);
            hand.transform.position = tutorial[nextTutNo].handPath[4];
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[4].x, "y", tutorial[nextTutNo].handPath[4].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 1));
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[5].x, "y", tutorial[nextTutNo].handPath[5].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 1));
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[6].x, "y", tutorial[nextTutNo].handPath[6].y, "easetype", iTween.EaseType.linear, "delay", 2, "time", 1));
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[7].x, "y", tutorial[nextTutNo].handPath[7].y, "easetype", iTween.EaseType.linear, "delay", 3, "time", 1));
            iTween.MoveTo(hand, iTween.Hash("x", tutorial[nextTutNo].handPath[8].x, "y", tutorial[nextTutNo].handPath[8].y, "easetype", iTween.EaseType.linear, "delay", 4, "time", 1));
            yield return new WaitForSeconds(5.2f);
        }
        else if (!tutorial[nextTutNo].isClicked) {
            ShowPowers.IsDisabled = false;
            iTween.MoveTo(hand, iTween.Hash("x", ShowPowers.gameObject.transform.position.x - 1.1f, "y", tutorial[nextTutNo].handPath[1].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.8f));
            iTween.MoveTo(hand, iTween.Hash("x", ShowPowers.gameObject.transform.position.x - 2, "y", tutorial[nextTutNo].handPath[0].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 0.8f));
            yield return new WaitForSeconds(1.5f);
        }
        else if (tutorial[nextTutNo].isClicked) {
            PowerList[nextTutNo - 1].transform.renderer.material.SetFloat("_EffectAmount", 0);
            iTween.MoveTo(hand, iTween.Hash("x", PowerList[3].transform.position.x - 1.1f, "y", tutorial[nextTutNo].handPath[3].y, "easetype", iTween.EaseType.linear, "delay", 0, "time", 0.8f));
            iTween.MoveTo(hand, iTween.Hash("x", PowerList[3].transform.position.x - 2, "y", tutorial[nextTutNo].handPath[2].y, "easetype", iTween.EaseType.linear, "delay", 1, "time", 0.8f));
            yield return new WaitForSeconds(1.5f);
        }
        StartCoroutine("Tutorial4HandAnimation");
    }
    /// <summary>
    /// Guide power: turns on child 10 of the object, which Update turns off again on a correct
    /// answer, and drops the object slowly as the time power does.
    /// </summary>
    void TutorialGlowGuide(ButtonEventArgs data) {
        StopCoroutine("Tutorial4HandAnimation");
        isStart = true;
        iTween.Stop(hand);
        StartCoroutine("Tutorial4HandAnimation");

        data.Container.GetComponent<Button>().IsDisabled = true;
        data.Container.transform.renderer.material.SetFloat("_EffectAmount", 1);
        go.transform.GetChild(10).gameObject.SetActive(true);
        go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, 13);
        go.transform.GetChild(0).gameObject.SetActive(false);
        go.rigidbody.isKinematic = false;
        go.rigidbody.drag = 10;
        go.SetActive(false);
        go.SetActive(true);
        StartCoroutine(HidePowerUps());

        CalculateRemainmimgTime("glowguide");
        HighlightKeyboard();
        SoundController.GlowGuideSound();
        PowerUpEffectInit(glowGuideEffectColor);
    }
    #endregion

    #region Tutorial5
    /// <summary>
    /// Final lesson: fixed text, the panel grows after a 0.25 s delay, and TutorialGameOver plays
    /// out with no player input.
    /// </summary>
    void Tutorial5() {
        tutDetail.text = "Spell before the objects fall\nin water, or water level will\nrise and game will be over";
        StartCoroutine("TutorialGameOver");
        tutDetail.transform.parent.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(tutDetail.transform.parent.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1, "easetype", iTween.EaseType.easeInOutBack, "isLocal", true, "delay", .25f, "time", 0.5f));
        SetKeyBoard();
    }

    /// <summary>
    /// Each of six iterations spawns an object with no drag, waits 1.5 s, raises the water to the
    /// next waterPos over 1 s and waits 0.1 s; the last adds 3 s of dog animation, so the popup
    /// opens after about 12.6 s.
    /// </summary>
    IEnumerator TutorialGameOver() {
        for (int i = 0; i < 6; i++) {
            go = Instantiate(blastObject) as GameObject;
            go.transform.position = new Vector3(posGameOver[i], go.transform.position.y, 9.5f);
            go.transform.GetChild(0).gameObject.SetActive(false);
            go.rigidbody.drag = 0;
            for (int j = 0; j < go.transform.childCount; j++) {
                if (go.transform.GetChild(j).gameObject.name.Contains("Plane")) {
                    go.transform.GetChild(j).renderer.materials[1].mainTexture = texBlastObj[i];
                }
            }
            yield return new WaitForSeconds(1.5f);
            // Animator integer noOfObject is set to 5 before the last water rise and to 6 as the
            // dog sinks to local y -0.43, after which it swings along x in a ping-pong loop.
            if (i == 5) {
                dogTail.gameObject.SetActive(false);
                dog.SetInteger("noOfObject", 5);
            }
            iTween.MoveTo(waterFreeze, iTween.Hash("y", waterPos[i], "easetype", iTween.EaseType.linear, "time", 1));
            yield return new WaitForSeconds(.1f);
            if (i == 5) {
                yield return new WaitForSeconds(1);
                iTween.MoveTo(dog.gameObject, iTween.Hash("y", -0.43f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", 2));
                dog.SetInteger("noOfObject", 6);
                yield return new WaitForSeconds(2);
                iTween.MoveTo(dog.gameObject, iTween.Hash("x", 1, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "isLocal", true, "time", 2));
            }
        }
        // Marking success makes the popup show the closing text and the Main Menu or Play button.
        isAnswerGiven = true;
        Invoke("NextTutorialPopUp", .0f);
    }
    #endregion

    #region TutorialShowPowerUp
    bool isSelected;

    /// <summary>
    /// Toggles the power list. Opening swaps the panel to text[2] and text[3], reveals this
    /// lesson's power button, sets isClicked so the hand moves to that button, and after
    /// delaytimePower sets every power button's first layer to Base; a call while open hides the
    /// list.
    /// </summary>
    IEnumerator TutorialShowPowerUp(ButtonEventArgs data) {
        if (!isSelected) {
            iTween.ScaleTo(tutDetail.transform.parent.gameObject, iTween.Hash("x", .0f, "y", .0f, "z", .0f, "easetype", iTween.EaseType.linear, "isLocal", true, "delay", 0, "time", 0.2f));
            tutDetail.text = tutorial[nextTutNo].text[2] + "\n" + tutorial[nextTutNo].text[3];
            Invoke("ShowDetailPopUpSound", 0.4f);
            iTween.ScaleTo(tutDetail.transform.parent.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "easetype", iTween.EaseType.easeInOutBack, "isLocal", true, "delay", .25f, "time", 0.5f));
            data.Container.GetComponent<Button>().IsDisabled = true;
            PowerList[nextTutNo - 1].SetActive(true);
            PowerList[nextTutNo - 1].GetComponent<Button>().IsDisabled = false;
            PowerList[nextTutNo - 1].transform.renderer.material.SetFloat("_EffectAmount", 1);
            isSelected = true;
            tutorial[nextTutNo].isClicked = true;
            ((Button)data.Sender).IsSelected = isSelected;
            iTween.MoveTo(powerChildList, iTween.Hash("x", 0f, "y", 0.68f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", delaytimePower));
            iTween.ScaleTo(data.Sender.gameObject, iTween.Hash("x", 1.7f, "y", 1.7f, "z", -2f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", delaytimePower));
            // The power button grows to 1.7 only after a 3 s delay.
            iTween.ScaleTo(PowerList[nextTutNo - 1].gameObject, iTween.Hash("x", 1.7f, "y", 1.7f, "z", -2f, "easetype", iTween.EaseType.easeInOutBack, "delay", 3f, "isLocal", true, "time", delaytimePower));
            yield return new WaitForSeconds(delaytimePower);
            for (int i = 0; i < PowerList.Count; i++) {
                PowerList[i].GetComponent<Button>().Layer[0] = "Base";
            }
        }
        else {
            StartCoroutine(HidePowerUps());
        }
    }

    void ShowDetailPopUpSound() {
        SoundController.TutorialDetailPopUpOut();
    }

    // Hide power up
    public IEnumerator HidePowerUps() {
        // Closes the list: clears the selection, slides the list up to y 8, returns ShowPowers to
        // scale 2, and after delaytimePower sets every power button's first layer back to Disable.
        // The ShowPowers toggle and the power handlers start it.
        isSelected = false;
        ShowPowers.IsSelected = isSelected;
        iTween.MoveTo(powerChildList, iTween.Hash("x", 0f, "y", 8f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", delaytimePower));
        iTween.ScaleTo(ShowPowers.gameObject, iTween.Hash("x", 2f, "y", 2f, "z", -2f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", delaytimePower));
        yield return new WaitForSeconds(delaytimePower);
        for (int i = 0; i < PowerList.Count; i++) {
            PowerList[i].GetComponent<Button>().Layer[0] = "Disable";
        }
    }
    #endregion

    /// <summary>
    /// With a name, loads the icon from _PowerUp/ plus that name, slides the progress mask in from
    /// y 6 over calculateTime, which is 10 s, schedules disable and starts the timer sound; with a
    /// null or empty name only the indicator is shown.
    /// </summary>
    void CalculateRemainmimgTime(string powerName) {
        PowerRemaining.SetActive(true);
        if (!string.IsNullOrEmpty(powerName)) {
            PowerInUsedIcon.renderer.material.mainTexture = Resources.Load("_PowerUp/" + powerName) as Texture2D;

            iTween.MoveFrom(PowerProgressMask, iTween.Hash("y", 6, "easetype", iTween.EaseType.linear, "isLocal", true, "time", calculateTime));
            Invoke("disable", calculateTime);
            SoundController.PlayTimerRemaining(calculateTime);
        }
    }

    /// <summary>
    /// Called when the power time runs out: ends the lesson and opens the popup, which offers Try
    /// Again unless isAnswerGiven is already set.
    /// </summary>
    void disable() {
        resteAll();
        NextTutorialPopUp();
    }

    /// <summary>
    /// Ends the piranha lesson; Tutorial3HandAnimation sets isAnswerGiven on each pass, so the
    /// popup reports success.
    /// </summary>
    void stopAnim() {
        NextTutorialPopUp();
    }

    /// <summary>
    /// Tints both effect objects, puts them back at the positions saved in Start and slides them in
    /// from x -11.5 and 11.5.
    /// </summary>
    void PowerUpEffectInit(Color color) {
        powerUpLeftEffect.transform.position = powerEffectPos[0];
        powerUpRightEffect.transform.position = powerEffectPos[1];
        powerUpLeftEffect.renderer.material.SetColor("_Color", color);
        powerUpRightEffect.renderer.material.SetColor("_Color", color);
        powerUpLeftEffect.SetActive(true);
        powerUpRightEffect.SetActive(true);
        iTween.MoveFrom(powerUpLeftEffect, iTween.Hash("x", -11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.5f));
        iTween.MoveFrom(powerUpRightEffect, iTween.Hash("x", 11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.5f));
    }
    /// <summary>
    /// Slides both effects back out to x -11.5 and 11.5 but leaves them active; NextTutorialPopUp
    /// calls it each time it opens.
    /// </summary>
    public void PowerUpEffectFinish() {
        iTween.MoveTo(powerUpLeftEffect, iTween.Hash("x", -11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.5f));
        iTween.MoveTo(powerUpRightEffect, iTween.Hash("x", 11.5f, "easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.5f));
    }
}
