using UnityEngine;

//scipt just calls the learmcontroller
public class Sensei : MonoBehaviour
{
    private LearnController learnController; 

	// Use this for initialization
	void Start () 
    {
        learnController = GameObject.FindGameObjectWithTag("LearnController").GetComponent<LearnController>();
        IsLearning = false;
    }
	// Update is called once per frame
	void Update () 
    {
     }
    public bool IsLearning;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!IsLearning)
            {
                IsLearning = true;
                learnController.StartLearn();
            }
        }
    }

}
