/*
 * Runs the opening study screens as three states: a first text (SIGN), a code entry (CODE) and a
 * series of manual pages (MANUAL). Each call to Next advances one step. SIGN shows the code input,
 * and CODE checks the code and writes date, time, study group and code to the SceneManager's
 * logger before falling straight into MANUAL. Each MANUAL step shows the next SETTINGS.MANUAL page
 * until the pages run out and the introduction scene loads. While the typed code does not match
 * the three-letters, two-digits pattern, the button stays disabled.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class StudyStart : MonoBehaviour {
    public GameObject canvas;
    public GameObject button;

    public GameObject text1;
    public GameObject text2;


    public GameObject inputcode;
    public GameObject textmanual;
    public GameObject imageLearn;
    public GameObject imageFight;
    /// <summary>
    /// Index of the next manual page to show; it also decides which image is visible.
    /// </summary>
    private int textcnt = 0;
    private string code = string.Empty;

    private SceneManager sceneManager;
    public enum StudyStartState { SIGN = 0, CODE , MANUAL };
    public StudyStartState studyStartState = StudyStartState.SIGN;
    // Use this for initialization
    void Start () {
        this.studyStartState = StudyStartState.SIGN;

        this.text1.SetActive(true);
        this.text2.SetActive(false);
        this.inputcode.SetActive(false);
        this.sceneManager = SceneManager.GetInstance();
        // Re-evaluates the button on every edit of the code field.
        this.inputcode.GetComponent<InputField>().onValueChange.AddListener(s => { this.EnableButton(); }); 
        this.imageLearn.SetActive(false);
        this.imageFight.SetActive(false);
        this.textcnt = 0;
    }
    private void Update()
    {
    }
    private void ShowCodeInput()
    {
        this.studyStartState = StudyStartState.CODE;

        this.text1.SetActive(false);
        this.text2.SetActive(true);
        this.inputcode.SetActive(true);

        // The button starts disabled in CODE state until EnableButton sees a valid code.
        this.button.GetComponent<Button>().interactable = false;

    }
    public void SubmitCode()
    {
        // Next checks this stored copy, not the field itself, so SubmitCode has to run before Next
        // in CODE state, or the code stays empty and Next does nothing.
        this.code = this.inputcode.GetComponent<InputField>().text;
    }
    public void EnableButton()
    {
        int len = this.inputcode.GetComponent<InputField>().text.Length;
        // Codes of four characters or fewer are rejected without the regex; for longer input,
        // IsValid decides, and it accepts exactly five characters.
        if (len > 4)
        {
            this.button.GetComponent<Button>().interactable = IsValid(this.inputcode.GetComponent<InputField>().text);
        }
        else
            this.button.GetComponent<Button>().interactable = false;

    }
    /**
     * method shows next text in sign and in code state
     * when in manual state starts the game 
     **/
    public void Next()
    {
        if (this.studyStartState == StudyStartState.SIGN)
        {
            this.ShowCodeInput();
            return;
        }
        if (this.studyStartState == StudyStartState.CODE)
        {
            // With an empty or invalid stored code, the state stays at CODE and nothing is logged.
            if (!IsValid(this.code))
            {
                return;
            }
            // Date and time come from the local clock in the current culture's short formats; the
            // short time also becomes SceneManager.begintimestamp, which Credits passes to the log
            // writer.
            DateTime time = System.DateTime.Now;
            sceneManager.logger.Add("Date", time.ToShortDateString());
            this.sceneManager.begintimestamp = time.ToShortTimeString();
            sceneManager.logger.Add("Time", time.ToShortTimeString());

            string studytostr = string.Empty;
            // Any STUDYGROUP other than 1, 2 or 3 logs an empty version string.
            if (SETTINGS.STUDYGROUP == 1)
            {
                studytostr = "Text";
            }
            else if (SETTINGS.STUDYGROUP == 2)
            {
                studytostr = "Mimik";
            }
            else if (SETTINGS.STUDYGROUP == 3)
            {
                studytostr = "Text und Mimik";
            }
            sceneManager.logger.Add("Studienversion", studytostr);
            sceneManager.code = this.code;
            sceneManager.logger.Add("CODE", this.code);
            this.text1.SetActive(false);
            this.text2.SetActive(false);
            this.inputcode.SetActive(false);
            // Switching to MANUAL and calling Next right away shows the first manual page on the
            // same click.
            this.studyStartState = StudyStartState.MANUAL;
            this.Next();
            
            return;
        }
        if (this.studyStartState == StudyStartState.MANUAL)
        {
            this.textmanual.SetActive(true);
            this.NextText();
            return;
        }
    }

    private static bool IsValid(string code)
    {
        // Exactly three letters (ASCII or ä, ö, ü, ß in either case) followed by two digits:
        // "abc12" passes, while "abc1" and "ab123" fail.
        return !string.IsNullOrEmpty(code) && Regex.IsMatch(code, @"^[a-zA-ZäöüßÄÖÜ][a-zA-ZäöüßÄÖÜ][a-zA-ZäöüßÄÖÜ][0-9][0-9]$");
    }
	public void NextText()
    {
        // Once textcnt reaches the page count, the call loads the introduction scene instead of
        // showing a page. Before that, zero-based pages 3 and 5 show the learn and fight images,
        // and page 4 hides the learn image again.
        if (this.textcnt >= SETTINGS.MANUAL.Length)
        {
            this.sceneManager.LoadIntroductionScene();
            return;
        }
        this.textmanual.GetComponent<Text>().text = SETTINGS.MANUAL[this.textcnt];
        if (this.textcnt == 3)
        {
            this.imageLearn.SetActive(true);
        }
        if (this.textcnt == 4)
        {
            this.imageLearn.SetActive(false);
        }
        if (this.textcnt == 5)
        {
            this.imageFight.SetActive(true);
        }
        this.textcnt++;
    }
   
}
