/*
 * Counts a gem when the Player touches it. It plays a sound through the main camera's AudioSource,
 * increments the saved Gems total, keeps the text in sync every frame, and destroys the gem's
 * parent 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;

public class GemCollision : MonoBehaviour {

	public TextMesh GemsTxt;
	bool isHit;

	private AudioSource arc;
	public AudioClip gemHit;

	void Start(){
		isHit = false;
		GemsTxt.text = string.Empty + PlayerPrefs.GetInt ("Gems");
		arc = Camera.main.GetComponent<AudioSource> ();
	}

	void Update(){

		GemsTxt.text = string.Empty + PlayerPrefs.GetInt ("Gems");

	}

	void OnTriggerEnter(Collider coll) {
		// isHit blocks further trigger entries from counting again in the 0.1 seconds before the
		// parent is destroyed.
		if (coll.gameObject.tag == "Player" && !isHit) {
						arc.PlayOneShot (gemHit);
						isHit = true;
						PlayerPrefs.SetInt ("Gems", PlayerPrefs.GetInt ("Gems") + 1);
			GemsTxt.text = string.Empty + PlayerPrefs.GetInt ("Gems");

			StartCoroutine(EnableHit());

						Destroy (gameObject.transform.parent.gameObject, 0.1f);
				}
	}

	IEnumerator EnableHit(){
		yield return new WaitForSeconds (0.1f);
		isHit = false;
	}
}
