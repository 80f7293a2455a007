using UnityEngine;

public class CheckObstacle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider coll){
		// This runs every physics step while overlapping, so the layer follows whichever collider
		// was reported last.
		if (coll.gameObject.layer == 15) {
			gameObject.layer = 0;
		}
		else{
			gameObject.layer = 8;
		}
	}
}
