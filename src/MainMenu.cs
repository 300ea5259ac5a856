/*
 * Main menu actions: resets time and volume on entry, opens mode selection, opens store pages, and
 * quits on Exit or Escape.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

public MainMenu()
	{
		
		
	}

	// Use this for initialization
	void Start () {
		
		// Gameplay screens can leave time at 0 and volume muted, and MainMenuBtn restores only the
		// time scale, so both are reset here.
		Time.timeScale = 1;
		AudioListener.volume = 1;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		 Application.Quit ();
		}
		
	}
	
	public void PlayBtn()
	{
		Application.LoadLevel("ModeSelection");
	}

	
	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.trailer.truck.off.road.driving");
	}


	
	public void MoreFun()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
	}
	
	public void Exit()
	{
		Application.Quit ();
	}
	
	public void YesBtn()
	{
	
	}
	
	public void NoBtn()
	{ 
	
	}
	
	
	
}
