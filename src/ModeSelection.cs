/*
 * Records the chosen weather and time-of-day mode in GameManager, then opens the level list, with
 * time and volume reset on entry.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour {
	

public ModeSelection()
	{
		
		
	}

	// Use this for initialization
	void Start () {
		
		Time.timeScale = 1;
		AudioListener.volume = 1;
		
	}
	
public void DayMode()
	{
		
		// GamePlayButtons.Start reads Mode: 1 is plain day, 2 adds rain, 3 is night, and 4 is
		// night with rain.
		GameManager.Instance.Mode = 1;
		Application.LoadLevel("LevelsScene");
	}
	
public void RainyDayMode()
	{
		
		GameManager.Instance.Mode = 2;
		Application.LoadLevel("LevelsScene");
	}
	
public void NightMode()
	{
		
		GameManager.Instance.Mode = 3;
		Application.LoadLevel("LevelsScene");
	}
	
	public void RainyNightMode()
	{
		
		GameManager.Instance.Mode = 4;
		Application.LoadLevel("LevelsScene");
	}
	
}
