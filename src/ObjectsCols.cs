using UnityEngine;

public class ObjectsCols : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	
	}	
	// Update is called once per frame
	void Update () {
	
	
	
	}
	
	
	public void OnCollisionEnter(Collision col)
	{
		// Touching Terrain fails the level at once.
		if (col.collider.gameObject.tag == "Terrain")
		
		{
			GameObject.Find("RCCCanvas").GetComponent<GameStates>().LevelFail();
		}
		
	}
	
}
