/*
 * Holds the drawing UI object, hidden at start; EnableCrossHair shows or hides it.
 */
using UnityEngine;

public class UIDraw : MonoBehaviour
{
	
	public GameObject DrawUI;
	// Use this for initialization
	void Start ()
    {
        EnableCrossHair(false);
	}
    public void EnableCrossHair(bool b)
    {
        this.DrawUI.SetActive(b);
    }
}
