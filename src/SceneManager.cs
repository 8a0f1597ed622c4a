using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    public Logger logger;
    /// <summary>
    /// OnLevelWasLoaded compares these values with build indices, so the world scene must sit at
    /// build index 2.
    /// </summary>
    public enum Scene { studystart = 0, introduction, world };
    public Scene currentScene;
    public PlayerController playerController;

    private Vector3 playerLocation;
    public Vector3 enemyLocation;
    public Vector3 enemyLookDirection;
    /// <summary>
    /// Length of the offset that MovePlayerOutOfEnemyDetection adds to the saved player location.
    /// </summary>
    public float DISTANCE = 1.5f;
    private GameObject playerObject;
    private Animator IntroductionAnimator;
    private GameObject introduction;

    private static SceneManager instance = null;

    /// <summary>
    /// Named Time.unscaledTime marks appended by InsertTimeStamp; Credits passes the whole list to
    /// the logger.
    /// </summary>
    public List<Tuple<string, float>> TimeStamps;

    public QuestionaryController questionaryController;

    private int totalMushroomsavailable = 0;
    public int collectedMushrooms = 0;

    public List<KeyValuePair<string, string>> learnTries;

    /// <summary>
    /// code and begintimestamp are filled in by StudyStart and passed to the logger's WriteToFile
    /// by Credits.
    /// </summary>
    public string code;
    public string begintimestamp;

    public static SceneManager GetInstance()
    { // wenn es noch keinen instance SceneManager gibt, erzeuge einen aus LEERLAUF (neues GameObject)
        if (instance == null)
        {
            instance = new GameObject("SceneManager").AddComponent<SceneManager>();
        }
        return instance;
    }
    void Start()
    {
        learnTries = new List<KeyValuePair<string, string>>();
        begintimestamp = string.Empty;
        code = string.Empty;
        // A run that begins directly in the world scene still goes through LoadMainScene, which
        // records the start timestamp and loads the world again.
        if (Application.loadedLevelName == "world")
        {
            LoadMainScene();
        }
        // Keeps the manager and its collected data across the scene loads it triggers.
        DontDestroyOnLoad(this);
    }
    public void OnEnable()
    {
        // OnEnable runs again each time the component is re-enabled, so each resource is created
        // only when it is missing.
        if (TimeStamps == null)
        {
            TimeStamps = new List<Tuple<string, float>>();
        }

        if (logger == null)
        { 
            logger = new Logger("log.csv");
        }

        if (questionaryController == null)
        {
            InitQController();
        }
    }
    
    public void InsertTimeStamp(string name)
    {
        // unscaledTime ignores Time.timeScale, so the marks stay in real seconds since startup
        // even when the game's time scale changes.
        float time = Time.unscaledTime;
        TimeStamps.Add(new Tuple<string, float> (name, time));
    }
    public void InitQController()
    {
        // Does nothing when the scene has no QuestionaryController object. Initialize runs on
        // every successful lookup, and since OnLevelWasLoaded calls this method, each scene load
        // initializes the controller again.
        if (GameObject.Find("QuestionaryController") != null)
        {
            this.questionaryController = GameObject.Find("QuestionaryController").GetComponent<QuestionaryController>();
            questionaryController.Initialize();
        }
    }
    void Update()
    {
        // The introduction is hidden once per world load: introduction is set to null here and
        // assigned again only in OnLevelWasLoaded, while todisable itself stays true.
        if (Introduction.todisable && introduction != null) // summon handling
        {
            GameObject.Find("Player").GetComponent<PlayerController>().SetPlayerMovement(true);
            GameObject.Find("Introduction").SetActive(false);
            introduction = null;
        }
        if (Input.GetKey(KeyCode.LeftShift) && (Input.GetKeyDown(KeyCode.I)))
        {
            Introduction.todisable = true;
        }

        // Return or keypad Enter acts as the learn OK button, but only while an active object
        // tagged LearnOKButton exists.
        if (Input.GetKeyUp(KeyCode.KeypadEnter) | Input.GetKeyUp(KeyCode.Return))
        {
            GameObject okbtn = GameObject.FindWithTag("LearnOKButton");
            if (okbtn != null)
            {
                if (okbtn.activeSelf)
                { 
                    GameObject.Find("LearnUIManager").GetComponent<LearnUIManager>().OKButton();
                }
            }
        }
    }
    public void SavePlayerLocation()
    {
        GameObject player = GameObject.Find("Player");
        playerLocation = player.transform.position;
        Debug.Log("playerlocation" + playerLocation);
    }

    // Callback action, when game is beaten
    public void LoadCreditsScene()
    {
        // The total comes from InitMushrooms on the last world load; collectedMushrooms is raised
        // by each Mushroom pickup.
        logger.Add("total_Mushrooms", this.totalMushroomsavailable.ToString());
        logger.Add("collected_Mushrooms", this.collectedMushrooms.ToString());
        logger.Add(this.learnTries);
        Application.LoadLevel("credits");
    }
    public void LoadMainScene()
    {
        InsertTimeStamp("BeginneMitSpiel");
        currentScene = Scene.world;
        Application.LoadLevel("world");
        // LoadingWait waits 0.5 s of scaled time, so a timeScale of 0 is reset to 1 to let it
        // finish. The coroutine survives the load because this object is kept across scenes.
        StartCoroutine(LoadingWait());
        if(Time.timeScale != 1)
        {
            Time.timeScale = 1;
        }
    }
    
    public void LoadIntroductionScene()
    {
        InsertTimeStamp("BeginneMitEinleitungsFrageboegen");
        currentScene = Scene.introduction;
        Application.LoadLevel("introduction");
    }
    /// <summary>
    /// Pushes the saved location away from the enemy and places the Player there. playerLocation is
    /// whatever SavePlayerLocation last stored, or the zero vector if it was never called. Throws
    /// if the loaded scene has no Player.
    /// </summary>
    private IEnumerator LoadingWait()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log("waited");

        GameObject pO = GameObject.Find("Player");
        PlayerController pC = pO.GetComponent<PlayerController>();

        Debug.Log(playerLocation.ToString() + "was playerlocation");
        MovePlayerOutOfEnemyDetection(playerLocation, enemyLocation, enemyLookDirection, DISTANCE);
        Debug.Log(playerLocation.ToString() + "is playerlocation");

        pC.SetPlayerToPosition(playerLocation);
    }
    private void OnLevelWasLoaded(int level)
    {
        InitQController();
        // The world scene also needs an object tagged Introduction with an Animator, or the
        // trigger call throws.
        if(level == (int)Scene.world)
        {
            this.introduction = GameObject.FindGameObjectWithTag("Introduction");
            this.IntroductionAnimator = GameObject.FindGameObjectWithTag("Introduction").GetComponent<Animator>();
            this.IntroductionAnimator.SetTrigger("StartWorldIntro");
            this.InitMushrooms();
        }
        Debug.Log("on level was loaded... " + level);
    }
    /// <summary>
    /// OrthoNormalize normalizes its first argument, so playerloc becomes the unit direction from
    /// enemy to player; the tangent result is discarded. Scaled by distance, that offset is added
    /// to the player location. Example: enemy (0,0,0), player (3,0,4), distance 1.5 gives offset
    /// (0.9,0,1.2) and a new location (3.9,0,5.2).
    /// </summary>
    private Vector3 MovePlayerOutOfEnemyDetection(Vector3 playerloc, Vector3 enemyloc, Vector3 enemydir, float distance)
    {
        playerloc -= enemyloc;
        Vector3.OrthoNormalize(ref playerloc, ref enemydir);

        Debug.Log("othonormal: d>" + this.enemyLookDirection + ", p>" + playerloc);
        playerloc *= distance;
        Debug.Log(" playerloc" + playerloc);
        this.playerLocation += playerloc;
        return playerloc;
    }
    /// <summary>
    /// Counts only the direct children of the Mushrooms object; if that object is absent, the
    /// previous total is kept.
    /// </summary>
    private void InitMushrooms()
    {
        GameObject mushroomParent = GameObject.Find("Mushrooms");
        if(mushroomParent == null)
        { 
            return;
        }
        this.totalMushroomsavailable = 0;
        foreach (Transform m in mushroomParent.transform)
        {
            this.totalMushroomsavailable++;
        }
    }
}
