/*
 * Runs the timed drawing rounds of an enemy fight. StartFight picks and shows a first symbol, sets
 * the Animator's Fighting flag and freezes the player. EnableDraw opens the canvas and starts the
 * countdown. When Update finds the time used up, it recognises the strokes and compares them with
 * the asked symbol. It then damages the enemy or the player and counts the result per symbol. Next
 * it either starts another round through Animator triggers or ends the fight. EndFightingAction
 * logs timestamps, resets UI and player health, moves the learn state on and updates the walls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Hiramon;

public class FightController : MonoBehaviour
{
    UIFightManager fightUIManager;

    // current Hiragana thats asked !! relevant and exported to questionary controller!!
    Hiragana previousRandomHiragana;
    public Hiragana currentFightHiragana;
    EnemyController enemyController;
    PlayerController playerController;



    /// <summary>
    /// Symbols handed out in the current fight; cleared in StartFight right after the first pick.
    /// </summary>
    private List<Hiragana> usedFightHiraganas = new List<Hiragana>();

    private Animator fightAnimatorController;
    /// <summary>
    /// Seconds left in the current round. It counts down only while measureTime is set and is reset
    /// to SETTINGS.DRAWTIME when a round ends.
    /// </summary>
    public float drawTimer;
    /// <summary>
    /// EnableDraw sets it through StartTimer, and it is cleared when a round's time runs out or the
    /// fight ends; Update does nothing while it is false.
    /// </summary>
    bool measureTime;
    public GameObject DrawFight;

    public GameObject DrawScript;

    public QuestionaryController questionaryController;

    public GameObject animationFailFightText;
    SceneManager sceneManager;

    // key: the hiragana that is successfully or not successfully recognized. value: count
    public Dictionary<string, uint> HiraganaCorrect, HiraganaWrong;
    /// <summary>
    /// Rounds of the running fight; logged with the result and reset to zero when a fight ends.
    /// </summary>
    uint RoundsInThisFight = 0;

    FightState fightState;
    
    // Use this for initialization
    void Start()
    {
        HiraganaCorrect = new Dictionary<string, uint>();
        HiraganaWrong = new Dictionary<string, uint>();

        RoundsInThisFight = 0;

        sceneManager = SceneManager.GetInstance();


        fightUIManager = GameObject.Find("UIFightManager").GetComponent<UIFightManager>();
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();

        drawTimer = SETTINGS.DRAWTIME;

        fightAnimatorController = GetComponent<Animator>();
    }


    // Update is called once per frame
    void Update()
    {
        if (measureTime == true)
        {
            // Unscaled time is used, so the countdown runs at real speed whatever Time.timeScale
            // is.
            drawTimer = drawTimer - Time.unscaledDeltaTime;

            if (drawTimer > 0.0f)
            {
                // While time remains, only the sliders are refreshed with the timer and both
                // health values.
                fightUIManager.SetSliderValues(drawTimer, playerController.GetPlayerHealth(), enemyController.GetEnemyHealth());
            }
            else
            {
                // Counted before the outcome, so a fight won in its first round logs one round.
                RoundsInThisFight++;
                // time
                string rundkey = string.Empty;
                // Label for the logger keys. ANYENEMY leaves it empty, so its entries would go
                // under the bare keys Result and Rounds.
                if (enemyController.enemyType == EnemyController.EnemyType.FIRSTENEMY)
                {
                    rundkey = "FirstFight";
                }
                if (enemyController.enemyType == EnemyController.EnemyType.SECONDENEMY)
                {
                    rundkey = "SecondFight";
                }
                if (enemyController.enemyType == EnemyController.EnemyType.THIRDENEMY)
                {
                    rundkey = "ThirdFight";
                }
                

                Debug.Log("time ended");
                drawTimer = SETTINGS.DRAWTIME;
                measureTime = false;

                // If the mouse button is still held when time runs out, the stroke in progress is
                // ended before recognition.
                if (Input.GetMouseButton(0))
                {
                    DrawScript.GetComponent<Draw>().CaptureStrokeEnd();
                }


                // Drawing is switched off before the strokes are recognised.
                DisableDraw();
                RecognitionResult res = SubmitDrawnHiragana();



                // A round is won only if recognition succeeded and its symbol equals the asked
                // one; a failed recognition counts as a loss.
                if (CompareRecognitionToFight(res))
                {
                    // log success fight feedback: hiragana
                    if (!HiraganaCorrect.ContainsKey(currentFightHiragana.name))
                    {
                        // The first success for a symbol adds the key with 1; later successes
                        // increment it.
                        HiraganaCorrect[currentFightHiragana.name] = 1;
                    }
                    else
                    {
                        HiraganaCorrect[currentFightHiragana.name]++;
                    }






                    Debug.Log("fightcontroller, fight won");
                    enemyController.TakeDamage();
                    fightUIManager.RemoveEnemyBambus();

                    // The base layer's state decides the follow-up: a success while defending or
                    // attacking fires the matching trigger and asks the next symbol with the
                    // FIGHTATTACK prompt, unless the enemy has just reached zero health.
                    AnimatorStateInfo stateInfo = fightAnimatorController.GetCurrentAnimatorStateInfo(0);
                    if (stateInfo.IsName("Defend") && enemyController.GetEnemyHealth() != 0)
                    {


                        fightAnimatorController.SetTrigger("SuccesfulDefend");
                        StartNextFight(SETTINGS.FIGHTATTACK);
                    }

                    // Read again after the possible trigger; a state has one name, so at most one
                    // of the two branches matches.
                    AnimatorStateInfo stateInfo2 = fightAnimatorController.GetCurrentAnimatorStateInfo(0);
                    if (stateInfo2.IsName("Attack") && enemyController.GetEnemyHealth() != 0)
                    {
                        fightAnimatorController.SetTrigger("SuccesfulAttack");
                        StartNextFight(SETTINGS.FIGHTATTACK);
                    }

                    // At zero enemy health the won sound plays and the result and round count are
                    // logged under the fight's label, for example FirstFightResult = 1 and
                    // FirstFightRounds = 3; then the fight ends.
                    if (enemyController.GetEnemyHealth() == 0)
                    {
                        SoundController.Instance.PlaySoundByIndex((int)SoundController.Sound.WON);

                        sceneManager.logger.Add(rundkey + "Result", 1.ToString());
                        sceneManager.logger.Add(rundkey + "Rounds", RoundsInThisFight.ToString());
                        RoundsInThisFight = 0;
                        FightWon();
                    }
                    else
                    {
                        SoundController.Instance.PlaySoundByIndex((int)SoundController.Sound.CORRECT);
                    }
                }
                else
                {
                    // log failure feedback: hiragana
                    if (!HiraganaWrong.ContainsKey(currentFightHiragana.name))
                    {
                        HiraganaWrong[currentFightHiragana.name] = 1;
                    }
                    else
                    {
                        HiraganaWrong[currentFightHiragana.name]++;
                    }
                    Debug.Log("fightcontroller: fight lost");
                    playerController.TakeDamage();
                    fightUIManager.RemovePlayerBambus();

                    // After a failed attack the next prompt is FIGHTDEFEND, and after a failed
                    // defence it is FIGHTATTACK; both store the study group in the Animator for
                    // the fail feedback.
                    if (fightAnimatorController.GetCurrentAnimatorStateInfo(0).IsName("Attack") && playerController.GetPlayerHealth() != 0)
                    {
                        // change to fail
                        fightAnimatorController.SetTrigger("FailAttack");
                        // set bool for feedback text in EndFight function
                        fightAnimatorController.SetInteger(SETTINGS.STATE_FEEDBACK_FAIL_GROUP, SETTINGS.STUDYGROUP);
                        StartNextFight(SETTINGS.FIGHTDEFEND);
                    }

                    if (fightAnimatorController.GetCurrentAnimatorStateInfo(0).IsName("Defend") && playerController.GetPlayerHealth() != 0)
                    {
                        // change to fail
                        fightAnimatorController.SetTrigger("FailDefend");
                        // set bool for feedback text in EndFight function
                        fightAnimatorController.SetInteger(SETTINGS.STATE_FEEDBACK_FAIL_GROUP, SETTINGS.STUDYGROUP);
                        StartNextFight(SETTINGS.FIGHTATTACK);
                    }


                    // At exactly zero player health, result 0 is logged and the fight ends as
                    // lost; otherwise only the wrong sound plays.
                    if (playerController.GetPlayerHealth() == 0)
                    {
                        SoundController.Instance.PlaySoundByIndex((int)SoundController.Sound.LOST);

                        sceneManager.logger.Add(rundkey + "Result", 0.ToString());
                        sceneManager.logger.Add(rundkey + "Rounds", RoundsInThisFight.ToString());
                        RoundsInThisFight = 0;
                        FightLost();
                    }
                    else
                    {
                        SoundController.Instance.PlaySoundByIndex((int)SoundController.Sound.WRONG);
                    }

                }
            }
        }
    }

    /// <summary>
    /// this class generates a random integer and an associated hiragana to the random integer.
    /// this allows the main game controlling specific hiraganas per enemy and per session.
    /// </summary>
    /// <returns>a random hiragana</returns>
    public Hiragana SelectRandomHiragana(Hiragana previous, List<Hiragana> availableHiraganas)
    {
        // Returns null for an empty list. With no previous symbol it takes any entry. Otherwise it
        // draws again while the pick has the previous name and another symbol is available, then
        // records the pick as previous and used.
        if (availableHiraganas.Count == 0)
        {
            return null;
        }

        if (previous == null)
        {
            // The int overload of Random.Range excludes the upper bound, so three symbols give
            // index 0, 1 or 2.
            int i = Random.Range(0, availableHiraganas.Count);
            Hiragana r = availableHiraganas[i];

            previousRandomHiragana = r;
            usedFightHiraganas.Add(r);
            return r;
        }

        Hiragana h = null;
        // random until randnum != prenum
        do
        {
            int num = Random.Range(0, availableHiraganas.Count);
            h = availableHiraganas[num];
        }
        while (h.name == previousRandomHiragana.name && availableHiraganas.Count > 1);
        
        usedFightHiraganas.Add(h);
        previousRandomHiragana = h;
        return h;
    }

    void StartTimer()
    {
        measureTime = true;
    }    

    /// <summary>
    /// function to start a game phase "fight":: enable UI components and canvases
    /// </summary>
    public void StartFight(EnemyController eC)
    {
        // Records a start timestamp for the first three enemy types only. Drawing and the
        // countdown are not started here; EnableDraw does that.
        if(eC.enemyType == EnemyController.EnemyType.FIRSTENEMY)
        {
            sceneManager.InsertTimeStamp("BeginnErsterKampf");
        }else if(eC.enemyType == EnemyController.EnemyType.SECONDENEMY)
        {
            sceneManager.InsertTimeStamp("BeginnZweiterKampf");
        }else if(eC.enemyType == EnemyController.EnemyType.THIRDENEMY)
        {
            sceneManager.InsertTimeStamp("BeginnDritterKampf");
        }

            enemyController = eC;

        // currentFightHiragana still holds the symbol from the last fight, so it is passed as the
        // previous one for the first pick.
        currentFightHiragana = SelectRandomHiragana(currentFightHiragana, enemyController.GetEnemyHiraganas());

        // set UI and game components
        fightUIManager.SetShowHiraganaText(SETTINGS.FIGHTDEFEND  + currentFightHiragana.name + " " + currentFightHiragana.symbol);
       
        fightAnimatorController.SetBool("Fighting", true);
        playerController.SetPlayerMovement(false);

        // remove residues
        ResetLineStrokes();

        Debug.Log("startfight animator state: " + fightAnimatorController.GetCurrentAnimatorStateInfo(0).IsName("Defend"));

        // Cleared after the first pick, so that pick is not counted as used for the following
        // rounds.
        usedFightHiraganas.Clear();

        fightUIManager.InitHealth();

        // crosshair
        GameObject gM = GameObject.Find("DrawSkriptContainer");
        // The container may be missing; the crosshair is enabled only when it is found.
        if (gM != null)
        {
            gM.GetComponent<UIDraw>().EnableCrossHair(true);
        }
    }

    /// <summary>
    /// reduced version of the start fight automation: UI and AnimatorController
    /// </summary>
    public void UIenable()
    {
        Debug.Log("fightcontroller UIenable");
        fightUIManager.ToggleSliders(true);

        ResetLineStrokes();

    }

    /// <summary>
    /// a repeating function (from update()) to search for new relevant enemy hiraganas
    /// </summary>
    public void StartNextFight(string s)
    {
        currentFightHiragana = SelectRandomHiragana(currentFightHiragana, enemyController.GetEnemyHiraganas());

        // The prompt s comes first in the shown text, for example SETTINGS.FIGHTATTACK followed by
        // the name A and its symbol.
        fightUIManager.SetShowHiraganaText( s + currentFightHiragana.name + " " + currentFightHiragana.symbol);

        // UI
        fightUIManager.ToggleSliders(true);

        Debug.Log("fightcontroller startnextfight with + " + currentFightHiragana.symbol + "previous: " + previousRandomHiragana.symbol);
    }

    /// <summary>
    /// start fight thread: function EnableDraw
    /// </summary>
    public void EnableDraw()
    {
        // Opens one round: it shows the draw canvas, camera and sliders, clears old strokes, and
        // sets measureTime so Update starts counting down drawTimer.
        fightUIManager.FightDrawCanvasActivate(true);
        fightUIManager.FightDrawCameraActivate(true);

        fightUIManager.ToggleSliders(true);

        ResetLineStrokes();

        StartTimer();
    }
    public void DisableDraw()
    {
        fightUIManager.FightDrawCameraActivate(false);
        fightUIManager.FightDrawCanvasActivate(false);
    }

    /// <summary>
    /// called when fight ends. save endtime in logger and all other UI action to ZERO or INACTIVE
    /// </summary>
    public void EndFightingAction()
    {
        
        // Reached from both FightWon and FightLost, so every fight of the first three enemy types
        // gets an end timestamp, won or lost.
        if (enemyController.enemyType == EnemyController.EnemyType.FIRSTENEMY)
        {
            sceneManager.InsertTimeStamp("EndeErsterKampf");
        }
        else if (enemyController.enemyType == EnemyController.EnemyType.SECONDENEMY)
        {
            sceneManager.InsertTimeStamp("EndeZweiterKampf");
        }
        else if (enemyController.enemyType == EnemyController.EnemyType.THIRDENEMY)
        {
            sceneManager.InsertTimeStamp("EndeDritterKampf");
        }

        fightUIManager.DisableButtonPanel();
        fightUIManager.ToggleSliders(false);
        fightUIManager.EmptyBambusPanels();

        // Stops the countdown so Update ignores the finished fight.
        measureTime = false;

        // dont draw in next fight
        DrawFight.SetActive(false);

        // return to movement state
        fightAnimatorController.SetBool("Fighting", false);


        // Player health is refilled for the next fight; enemy health is not, since the enemy's
        // component has already been destroyed on contact.
        playerController.playerHealth = SETTINGS.PLAYERMAXHEALTH;
        playerController.SetPlayerMovement(true);

        // Fighting the first enemy moves the next lesson to the second round, fighting the second
        // ends the lessons, and the others leave the state as it is.
        SetLearningstate(enemyController.enemyType);


        // Fights are counted for the walls whether they are won or lost.
        WallManager.Instance.fights_fought += 1;
        WallManager.Instance.UpdateWalls();
    }

    public void StartQuestionaryAfterFight()
    {
    }



    /// <summary>
    /// exported function for UIFightManager Panel
    /// </summary>
    /// <returns>a new result of the current activity of the player</returns>
    private RecognitionResult SubmitDrawnHiragana()
    {
        // Uses the same recognition call as the lessons, on the shared Draw component.
        return DrawScript.GetComponent<Draw>().RecognizeLearnStrokes();
    }

    /// <summary>
    /// a comparing function
    /// </summary>
    /// <param name="res"></param>
    /// <returns>true, if yes. false, if no.</returns>
    private bool CompareRecognitionToFight(RecognitionResult res)
    {
        // Each check returns false early, so a failed recognition or a missing asked symbol never
        // counts as correct; symbols are compared, not names.
        if (!res.Ok())
        {
            return false;
        }

        if (currentFightHiragana == null)
        {
            return false;
        }

        if (res.GetRecognition().hiragana.symbol == currentFightHiragana.symbol)
        {
            return true;
        }
        else
        {
            return false;
        }


    }

    public void FightWon()
    {
        fightAnimatorController.SetTrigger("EnemyDead");
        EndFightingAction();
    }

    public void FightLost()
    {
        fightAnimatorController.SetTrigger("PlayerDead");
        EndFightingAction();
    }

    void SetLearningstate(EnemyController.EnemyType eT)
    {
        if (eT == EnemyController.EnemyType.FIRSTENEMY)
        {
            
            GameObject.FindGameObjectWithTag("LearnController").GetComponent<LearnController>().learnStudyState = LearnController.LearnStudyState.Second;
        }
        if (eT == EnemyController.EnemyType.SECONDENEMY)
        {
            
            GameObject.FindGameObjectWithTag("LearnController").GetComponent<LearnController>().learnStudyState = LearnController.LearnStudyState.NoLearning;
        }
    }

    /// <summary>
    /// animator reset function, sometimes the animator is in a (blending) wrong state - and this fixed it.
    /// </summary>
    public void ResetAnimatorController()
    {
        // Rebind returns the Animator to its default state; it is skipped while the Animator is
        // not initialised.
        if (fightAnimatorController.isInitialized)
        {
            fightAnimatorController.Rebind();
        }
    }

    public void SetFailFeedbackTextOnly()
    {
        // The int overload excludes the maximum, so the index always falls inside FEEDBACKTEXT.
        // The two methods differ only in the Sensei prefix.
        int i = UnityEngine.Random.Range(0, SETTINGS.FEEDBACKTEXT.Length);
        animationFailFightText.GetComponent<Text>().text = "Sensei: " + SETTINGS.FEEDBACKTEXT[i];
    }
    public void SetFailFeedbackText()
    {
        int i = UnityEngine.Random.Range(0, SETTINGS.FEEDBACKTEXT.Length);
        animationFailFightText.GetComponent<Text>().text = SETTINGS.FEEDBACKTEXT[i];
    }

    public void ResetLineStrokes()
    {
        // Clears the Draw component's strokes before each fight and round, so old lines do not
        // carry over.
        DrawScript.GetComponent<Draw>().resetDraw();
    }

    private enum FightState
    {
        INTRO,
        ATTACK,
        DEFEND,
    }
}
