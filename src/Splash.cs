using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

public Splash()
	{
		
		
	}

	// Use this for initialization
	void Start () {
		
		 // The wait below uses scaled time and would never end if timeScale were still 0.
		 Time.timeScale = 1;
		StartCoroutine(Wait());
	}
	
	// Update is called once per frame
	void Update () {



	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds (3);
		Application.LoadLevel("MainMenu");
	}
}
