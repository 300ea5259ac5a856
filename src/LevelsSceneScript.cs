/*
 * Restores normal time and audio, then unlocks level buttons up to the saved progress. Each button
 * loads its scene by build index, and Escape or Back returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

public class LevelsSceneScript : MonoBehaviour {
	
	
	public GameObject[] levels;
	
	public GameObject Loading;

	// Use this for initialization
	void Start () {
		
		Time.timeScale = 1;
		AudioListener.volume = 1;
		
		int opl = PlayerPrefs.GetInt("opl");
	
		// Inclusive loop: opl 3 unlocks levels[0] to levels[3], so levels must hold at least opl +
		// 1 entries.
		for (int i=0;i<=opl;i++)
		{
		
		levels[i].GetComponent<Button>().interactable = true;
		levels[i].transform.Find("Text").GetComponent<Text>().enabled = true;
		
		levels[i].transform.Find("Lock").GetComponent<Image>().enabled = false;
		}
		
			
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		 Application.LoadLevel ("MainMenu");
		}
	
	}
	
	/// <summary>
	/// buildIndex is set on each button's click event.
	/// </summary>
	public void Levels(int buildIndex)
	{
	// Set on each button.
	Application.LoadLevel(buildIndex);
	Loading.SetActive(true);
	}
	
	public void Back()
	{
	Application.LoadLevel("MainMenu");
	Loading.SetActive(true);
	
	// Started on GameManager.Instance, so it does not depend on this object's lifetime.
	GameManager.Instance.StartCoroutine(ShowAd());
	}
	
	IEnumerator ShowAd()
	{
		while (!Advertisement.IsReady())
			yield return null;

		Advertisement.Show();
	}
		
	
}
