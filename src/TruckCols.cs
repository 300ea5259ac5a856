/*
 * Decides the level result from trigger zones: a StopingPoint completes the level, and a Wrong
 * zone shows a warning and fails the level four seconds later.
 */
using UnityEngine;
using System.Collections;

public class TruckCols : MonoBehaviour
{
    public GameObject Warning;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OnTriggerEnter(Collider trig)
    {
        if (trig.gameObject.tag == "StopingPoint")
        {
            print("Succeed");
            GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelComplete();
        }

        // Checked separately from the previous test, so both run independently.
        if(trig.gameObject.tag == "Wrong")
        {
            StartCoroutine(waitWrong());
        }

    }

    IEnumerator waitWrong()
    {
        print("Wrong");

        Warning.SetActive(true);
        // Scaled time, so a pause during the warning delays the fail.
        yield return new WaitForSeconds(4);
        GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelFail();
    }

}
