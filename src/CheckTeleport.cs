using UnityEngine;

public class CheckTeleport : MonoBehaviour {

	public bool isActive;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// isActive tracks the last collider reported each step, and only layer 15 sets it true.
	/// </summary>
	void OnTriggerStay(Collider coll){
		if (coll.gameObject.layer == 15) {
			isActive = true;
		}else{
			isActive = false;		
		}
	}
}
