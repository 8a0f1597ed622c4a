/*
 * Opens the level's walls step by step, based on two progress counters. Awake publishes the
 * instance through the static Instance field, and Start finds the four walls by name. UpdateWalls
 * reads lessons_learned and fights_fought, which it never changes itself, to decide which wall to
 * open and which to close again. EnableWalls shows or hides all four walls at once.
 */
using UnityEngine;

public class WallManager : MonoBehaviour {

    GameObject wallLeft;
    GameObject wallUp;
    GameObject wallRight;
    GameObject wallLast;

    public static WallManager Instance;
    public uint lessons_learned = 0, fights_fought = 0;


    public void Awake()
    {
        Instance = this;
    }
    // use this for initialization
	void Start ()
    {
        this.wallLeft = GameObject.Find("WallLeft");
        this.wallUp = GameObject.Find("WallUp");
        this.wallRight = GameObject.Find("WallRight");
        this.wallLast = GameObject.Find("WallLast");
    }

    public void UpdateWalls()
    {
        // 1 lesson and 0 fights opens the left wall; 1 and 1 closes left and opens up; 2 and 1
        // closes left and up and opens right; 2 fights with any lesson count closes right and
        // opens the last wall. Every other combination changes nothing.
        if(lessons_learned == 1 && fights_fought == 0)
        {
            this.wallLeft.SetActive(false);
        }
        else if (lessons_learned == 1 && fights_fought == 1)
        {
            this.wallLeft.SetActive(true);
            this.wallUp.SetActive(false);
        }
        else if (lessons_learned == 2 && fights_fought == 1)
        {
            this.wallLeft.SetActive(true);
            this.wallUp.SetActive(true);
            this.wallRight.SetActive(false);
        }
        else if (fights_fought == 2)
        {
            this.wallRight.SetActive(true);
            this.wallLast.SetActive(false);
        }
    }
    public void EnableWalls(bool b)
    {
        this.wallLeft.SetActive(b);
        this.wallRight.SetActive(b);
        this.wallUp.SetActive(b);
        this.wallLast.SetActive(b);

    }
}
