/*
 * Ends a level in one of two ways. A fail freezes time, mutes audio and shows the fail panel at
 * once. A completion waits two seconds before doing the same with the complete panel, then records
 * progress in PlayerPrefs under "opl".
 */
using UnityEngine;
using System.Collections;

public class GameStates : MonoBehaviour
{
    public GameObject LevelCompPanel;
    public GameObject LevelFailPanel;
	
    /// <summary>
    /// Keeps progress from being saved more than once by this instance.
    /// </summary>
    int saveCount;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {



    }

    public void LevelComplete()
    {
        StartCoroutine(WaitToComplete());
    }

    public void LevelFail()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;
        LevelFailPanel.SetActive(true);
    }

    IEnumerator WaitToComplete()
    {
		// Uses scaled time, so this delay does not advance while Time.timeScale is 0.
		yield return new WaitForSeconds(2);
		 Time.timeScale = 0;
        AudioListener.volume = 0;
        LevelCompPanel.SetActive(true);
		
		if(saveCount == 0)
		{
		
		// Stores the current build index only if it is higher than the saved one and the scene is
		// not Level20. For example, finishing build index 3 with opl at 1 saves 3.
		if(Application.loadedLevelName != "Level20" && 	PlayerPrefs.GetInt("opl") < Application.loadedLevel)
		{
		PlayerPrefs.SetInt("opl", Application.loadedLevel);
		}
		
		 saveCount = 1;
		
		}
    }
}
