/*
 * Switches the learning UI on and off and shows per-attempt feedback as checkmark icons. SetPanelA
 * shows or hides the learn canvas and panel A together and always hides the intro panel; OKButton
 * forwards to LearnController.SubmitStrokes. Checkmarks are prefab instances parented under the
 * CheckPanel object and shown through checkmarkCanvas; they are destroyed again whenever that
 * canvas is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Hiramon;

public class LearnUIManager : MonoBehaviour
{
    public Camera drawCamera;
    public GameObject learnCanvas;
    public GameObject checkmarkCanvas;

    public GameObject checkPanel;
    public GameObject checkMarkGreenPrefab;
    public GameObject checkmarkRedPrefab;


    public LearnController learnController;
    public GameObject introPanel;
    public GameObject panelA;
    public GameObject IntroText;

	// Use this for initialization
	void Start ()
	{
        // Replaces any inspector-assigned drawCamera with the Camera on this same object.
        this.drawCamera = this.GetComponent<Camera>();
        this.checkmarkCanvas.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

	}
    public void SetPanelA(bool b)
    {
        Debug.Log("uilearnmanager setpanela");
        learnCanvas.SetActive(b);
        introPanel.SetActive(false);
        panelA.SetActive(b);
    }
    public void OKButton()
    {
        Debug.Log("submit strokes");
        this.learnController.SubmitStrokes();
    }
    public void EnableCheckmarkCanvas()
    {
        this.checkmarkCanvas.SetActive(true);
    }
    public void DisableCheckmarkCanvas()
    {
        this.checkmarkCanvas.SetActive(false);
        RemoveCheckmarkPrefabs();
    }
    public void RemoveCheckmarkPrefabs()
    {
        Transform checkPanelTransform = checkPanel.transform;
        if (checkPanel != null)
        {
            // The children are copied into a list first, so the transform's child enumeration is
            // finished before any Destroy call.
            List<GameObject> tempList = new List<GameObject>();
            foreach (Transform child in checkPanelTransform)
            {
                tempList.Add(child.gameObject);
            }
            tempList.ForEach(child => Destroy(child));
        }
    }
    public void AddCheckmark(Color color)
    {
        // Only exact Color.red and Color.green add an icon, and any other color adds nothing. The
        // parent is looked up by the name CheckPanel on every call.
        if (color == Color.red)
        {
            GameObject prefab = Instantiate(this.checkmarkRedPrefab) as GameObject;
            prefab.transform.SetParent(GameObject.Find("CheckPanel").transform);
        }
        if (color == Color.green)
        {
            GameObject prefab = Instantiate(this.checkMarkGreenPrefab) as GameObject;
            prefab.transform.SetParent(GameObject.Find("CheckPanel").transform);
        }
    }
    public void SetIntroText(string s)
    {
        Text t = IntroText.GetComponent<Text>();
        t.text = s;
    }
}
