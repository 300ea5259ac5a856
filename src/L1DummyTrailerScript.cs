/*
 * When the trailer touches a TruckPoint, it freezes the player's physics and waits one second. It
 * then swaps the dummy truck and trailer for the real truck at the dummy's position, points the
 * camera at the Player-tagged object and reports level completion.
 */
using UnityEngine;
using System.Collections;

public class L1DummyTrailerScript : MonoBehaviour {
	
	public GameObject DummyTruck;
	public GameObject Truck;
	
	GameObject Cam;

	// Use this for initialization
	void Start () {
	
		Cam = GameObject.Find ("RCCMainCamera");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	public void OnCollisionEnter(Collision col)
	{
		if (col.collider.gameObject.tag == "TruckPoint")
		{ 
			StartCoroutine(wait());
	}
	}
	
	IEnumerator wait()
	{
		// Made kinematic so the player stops moving during the one-second wait.
		GameObject.FindWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
		yield return new WaitForSeconds (1f);
		GameObject.FindWithTag("DummyTrailer").SetActive(false);
		DummyTruck.SetActive(false);
		Truck.SetActive(true);
		Cam.GetComponent<RCCCarCamera>().playerCar = GameObject.FindWithTag("Player").transform;
		// Moves the activated truck onto the dummy's last position so the swap is seamless.
		Truck.transform.position = DummyTruck.transform.position;
		GameObject.FindWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
		GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelComplete();
		
	}
	
	
}
