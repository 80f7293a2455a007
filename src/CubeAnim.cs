/*
 * Collects Cube-tagged colliders that enter this trigger and parents them here. After a
 * level-dependent count, it turns the group 90 degrees, then moves the children to ParentObj and
 * deactivates itself. OnEnable resets the count from CurrentLevel, Update turns toward qTo while
 * rotate is set, and StopRotation ends the sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CubeAnim : MonoBehaviour {

	public Transform ParentObj;

	private int index;
	 public bool rotate;
	public float speed = 100f;
	private bool checkTouch = true;
	private List<GameObject> children;
	private Quaternion qTo = Quaternion.identity;
	private float rotation ;
	private int[] TotalCubes = {9,16, 25,36,49};
	private int[] DivCubes = {3,4,5,6,7};
	int level;

	void OnEnable () {
		level = PlayerPrefs.GetInt ("CurrentLevel");
		index = 0;
		checkTouch = true;
		children = new List<GameObject> ();
	}

	void Update () {

			if (rotate) {
			transform.rotation = Quaternion.RotateTowards (transform.rotation, qTo, speed * Time.deltaTime);
		}
	}

	void OnTriggerEnter(Collider coll) {
	

		if (checkTouch && coll.gameObject.tag == "Cube") {
						index++;
							
						coll.gameObject.transform.parent = gameObject.transform;
					
						// Level must be 1 to 5; level 1 waits for 9 cubes and level 5 for 49.
						if (index >= TotalCubes[level-1]) {
								
								checkTouch = false;
								rotate = true;
						
								rotation += 90;
			
								string stringValue = gameObject.name;
			
								int Value = int.Parse (stringValue);
			
								// Names up to DivCubes (3 at level 1) keep no yaw, and higher
								// names are yawed 270 degrees; in both cases the Z angle takes the
								// accumulated rotation.
								if (Value > DivCubes[level-1]) {
										qTo = Quaternion.Euler (0, 270, rotation);
								} else {
										qTo = Quaternion.Euler (0, 0, rotation);
								}
			
								StartCoroutine (StopRotation ());
						}
				}
	}

	IEnumerator StopRotation() {
		// At the default 100 degrees per second a 90 degree turn takes 0.9 s, so the 3.5 s wait
		// lets it finish before rotate is cleared; a further 0.5 s passes before the children are
		// released.
		yield return new WaitForSeconds(3.5f);
		rotate = false;
		yield return new WaitForSeconds(0.5f);

				foreach (Transform child in gameObject.transform) {

						children.Add (child.gameObject);
						while (gameObject.transform.GetChildCount() > 0)
						{
							gameObject.transform.GetChild(0).parent = ParentObj;
						}

				}

		gameObject.GetComponent<CubeAnim> ().enabled = false;
		gameObject.tag = "Untagged";
		gameObject.SetActive (false);
	}

}
