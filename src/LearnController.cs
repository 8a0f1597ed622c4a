/*
 * Runs the hiragana lessons. StartLearn freezes the player and picks the first or second lesson
 * round from learnStudyState. A call to one of LearnA to LearnN then opens the drawing canvas for
 * that symbol. Each SubmitStrokes recognises the strokes: three correct drawings move FIRST,
 * SECOND and THIRD to SUCCESS, while a wrong one just reopens the canvas. Update then logs the try
 * count and fires the success trigger. LearnGoodBye ends the lesson and updates the walls, and
 * FightController resets learnStudyState after fights.
 */
using Hiramon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LearnController : MonoBehaviour
{
    /// <summary>
    /// Which lesson round comes next. It starts at First, LearnGoodBye sets NoLearning, and
    /// FightController sets Second after the first fight and NoLearning after the second.
    /// </summary>
    public enum LearnStudyState
    {
        First,
        Second,
        NoLearning,
    };
    public LearnStudyState learnStudyState;


    /// <summary>
    /// steps, that a learner must achieve
    /// </summary>
    public enum LearningState
    {
        FIRST,
        SECOND,
        THIRD,
        SUCCESS
    };


    /// <summary>
    /// Progress on the current symbol; three correct submissions lead from FIRST to SUCCESS.
    /// </summary>
    public LearningState learnState;
    public LearnUIManager learnUIManager;
    public PlayerController playerController;
    public GameObject drawCanvas;
    public GameObject drawCamera;
    public GameObject drawScript;

    private Animator learnAnimatorController;
    private Hiragana currentLearnHiragana;
    Sensei Sensei;
    /// <summary>
    /// Submissions for the current symbol, right and wrong; InitLearningState resets it and Update
    /// logs it on success.
    /// </summary>
    private int symboltries;
    private SceneManager sceneManager;

    // Use this for initialization
    void Start()
    {
        sceneManager = SceneManager.GetInstance();

        learnStudyState = LearnStudyState.First;

        learnAnimatorController = GetComponent<Animator>();

        Sensei = GameObject.Find("Sensei").GetComponent<Sensei>();
    }

    // Update is called once per frame
    void Update()
    {
        // Handled here rather than in AdvanceLearningState, so the log entry is written on the
        // next frame. Resetting to FIRST makes it run once per symbol; for example, two wrong and
        // three right drawings log learn_A with 5.
        if (learnState == LearningState.SUCCESS)
        {

            learnAnimatorController.SetTrigger("SuccesfullTry");
            learnUIManager.RemoveCheckmarkPrefabs();
            learnState = LearningState.FIRST;

            Debug.Log("symbol: " + currentLearnHiragana.name + "tries: " + symboltries);
            SceneManager.GetInstance().learnTries.Add(new KeyValuePair<string, string>("learn_" + currentLearnHiragana.name, symboltries.ToString()));
        }

        // While the base layer is blending between states, the draw canvas and camera are kept
        // hidden, even if a submit has just reopened them.
        if (learnAnimatorController.IsInTransition(0))
        {
            drawCanvas.SetActive(false);
            drawCamera.SetActive(false);
        }
    }

    /// <summary>
    /// called in the lihan train animator
    /// </summary>
    public void StartLearn()
    {
        try {
            // A missing Draw component is only logged, so the lesson still starts.
            drawScript.GetComponent<Draw>().resetDraw();
        }catch(NullReferenceException e)
        {
            Debug.LogError("lear goodbye nullreference on resetdraw");
            Debug.LogError(e.StackTrace);
        }

        GameObject gM = GameObject.Find("DrawSkriptContainer");
        if (gM != null)
        {
            gM.GetComponent<UIDraw>().EnableCrossHair(true);
        }



        learnAnimatorController.SetBool("Learn", true);


        SwitchToLearnSession();
        playerController.SetPlayerMovement(false);


        learnUIManager.EnableCheckmarkCanvas();
    }

    void SwitchToLearnSession()
    {
        // First and Second each set their Animator flag and a timestamp; NoLearning only fires the
        // NoLearn trigger and records no timestamp.
        switch (learnStudyState)
        {
            case LearnStudyState.First:
                sceneManager.InsertTimeStamp("ErsteLernrunde");

                learnAnimatorController.SetBool("LearnFirst", true);
                break;
            case LearnStudyState.Second:
                sceneManager.InsertTimeStamp("ZweiteLernrunde");

                learnAnimatorController.SetBool("LearnSecond", true);
                break;
            case LearnStudyState.NoLearning:
                learnAnimatorController.SetTrigger("NoLearn");
                break;
        }
    }

    public void LearnGoodBye()
    {
        try { 
            drawScript.GetComponent<Draw>().resetDraw();
        }catch(NullReferenceException e)
        {
            Debug.LogError("lear goodbye nullreference on resetdraw");
            Debug.LogError(e.StackTrace);
        }
        drawCanvas.SetActive(false);
        drawCamera.SetActive(false);
        playerController.SetPlayerMovement(true);


        learnAnimatorController.SetBool("Learn", false);
        // Whichever round flag was set is cleared. Both paths set NoLearning, so no lesson starts
        // again unless FightController changes the state.
        if (learnAnimatorController.GetBool("LearnFirst"))
        {
            learnAnimatorController.SetBool("LearnFirst", false);
            learnStudyState = LearnStudyState.NoLearning;
        }
        else
        {
            learnAnimatorController.SetBool("LearnSecond", false);
            learnStudyState = LearnStudyState.NoLearning;
        }


        // Returns the learn Animator to its default state after the flags are cleared.
        learnAnimatorController.Rebind();
        learnUIManager.DisableCheckmarkCanvas();

        WallManager.Instance.lessons_learned += 1;
        WallManager.Instance.UpdateWalls();

        // Clears the learning flag on the Sensei component; LearnNo does the same.
        Sensei.IsLearning = false;


    }

    /// <summary>
    /// should behave like learngoodbye to preven lockout
    /// </summary>
    public void LearnNo()
    {
        playerController.SetPlayerMovement(true);
        learnAnimatorController.SetBool("Learn", false);

        for (float timer = 3; timer > 0; timer -= Time.unscaledDeltaTime)
        {
        }

        Sensei.IsLearning = false;
    }

    private IEnumerator WaitforIslearning(float f)
    {
        yield return new WaitForSeconds(f);
    }




    /// <summary>
    /// Shared by LearnA to LearnN. It resets progress and tries, sets the asked symbol, shows panel
    /// A, clears strokes and opens the canvas and camera. Picking another symbol mid-lesson
    /// restarts at FIRST with zero tries.
    /// </summary>
    private void Learn(Hiragana hi)
    {
        InitLearningState();
        currentLearnHiragana = hi;
        learnUIManager.SetPanelA(true);
        drawScript.GetComponent<Draw>().resetDraw();
        drawCanvas.SetActive(true);
        drawCamera.SetActive(true);
    }

    public void LearnA()
    {
        Learn(new Hiragana("A", "あ"));
    }

    public void LearnI()
    {
        Learn(new Hiragana("I", "い"));
    }

    public void LearnU()
    {
        Learn(new Hiragana("U", "う"));
    }


    public void LearnO()
    {
        Learn(new Hiragana("O", "お"));
    }



    public void LearnE()
    {
        Learn(new Hiragana("E", "え"));
    }



    public void LearnN()
    {
        Learn(new Hiragana("N", "ん"));
    }



    /// <summary>
    /// triggered from learnpanelscript.cs
    /// </summary>
    public void SubmitStrokes()
    {
        // The canvas closes before recognition and reopens only through a wrong answer or
        // AdvanceLearningState. Every call counts as one try.
        drawCamera.SetActive(false);
        drawCanvas.SetActive(false);

        RecognitionResult res = drawScript.GetComponent<Draw>().RecognizeLearnStrokes();
        symboltries = symboltries + 1;

        if (CompareRecognitionToLearnSymbol(res))
        {
            drawScript.GetComponent<Draw>().resetDraw();
            AdvanceLearningState();
            learnUIManager.AddCheckmark(Color.green);
        }
        else
        {
            SoundController.Instance.PlaySoundByIndex((int)SoundController.Sound.WRONG);
            drawScript.GetComponent<Draw>().resetDraw();
            learnUIManager.AddCheckmark(Color.red);

            EnableDrawObject();
        }
    }

    /// <summary>
    /// a function, whether the recognition is equal to the actual hiragana from animation session
    /// </summary>
    public bool CompareRecognitionToLearnSymbol(RecognitionResult res)
    {


        if (!res.Ok())
        {
            return false;
        }

        if (currentLearnHiragana == null)
        {

            return false;
        }



        // Compares the recognised symbol string with the asked one, as FightController does for
        // fights.
        if (res.GetRecognition().hiragana.symbol == currentLearnHiragana.symbol)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// called in learnH function - a start function
    /// </summary>
    public void InitLearningState()
    {
        learnState = LearningState.FIRST;
        symboltries = 0;
    }

    /// <summary>
    /// the logic of the learning obstacle:
    /// failure --> retry
    /// success --> next learning state
    /// in third and last learning state: end obstacle
    /// </summary>
    public void AdvanceLearningState()
    {
        // Each step below THIRD plays the correct sound and reopens drawing. THIRD plays the won
        // sound and sets SUCCESS, which Update handles next frame. SUCCESS has no case, so a call
        // in that state does nothing.
        switch (learnState)
        {
            case LearningState.FIRST:
                SoundController.Instance.PlaySoundByIndex((int)SoundController.Sound.CORRECT);
                learnState = LearningState.SECOND;
                EnableDrawObject();
                break;
            case LearningState.SECOND:
                SoundController.Instance.PlaySoundByIndex((int)SoundController.Sound.CORRECT);
                learnState = LearningState.THIRD;
                EnableDrawObject();
                break;
            case LearningState.THIRD:
                SoundController.Instance.PlaySoundByIndex((int)SoundController.Sound.WON);
                learnState = LearningState.SUCCESS;
                EnableDrawObject();
                break;
        }
    }

    /// <summary>
    /// re-enable draw canvas for having the chance to draw again
    /// </summary>
    private void EnableDrawObject()
    {
        drawCanvas.SetActive(true);
        drawCamera.SetActive(true);
    }


    /// <summary>
    /// different learn panels subscribed to four different lihan trains and var study state.
    /// </summary>
    public void SetFirstLearnFirst()
    {
        // Indices 0 to 3 of SETTINGS.LEARNINTRO are used by these four methods, so it needs at
        // least four entries.
        learnUIManager.SetIntroText(SETTINGS.LEARNINTRO[0]);
    }

    public void SetFirstLearnSecond()
    {
        learnUIManager.SetIntroText(SETTINGS.LEARNINTRO[1]);
    }



    public void SetSecondLearnFirst()
    {
        learnUIManager.SetIntroText(SETTINGS.LEARNINTRO[2]);
    }



    public void SetSecondLearnSecond()
    {
        learnUIManager.SetIntroText(SETTINGS.LEARNINTRO[3]);
    }

}
