/*
 * Collects cubes that touch this object, parents them to it, and once a level-dependent count is
 * reached turns the whole group a quarter turn and releases it. OnEnable reads CurrentLevel and
 * resets the counters. OnTriggerEnter counts and chooses the target rotation, and Update turns
 * toward it while rotate is set. StopRotation ends the turn after one second, hands the children
 * to ParentObj and switches the object off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoxCubeAnim : MonoBehaviour {

	public Transform ParentObj;

	private int index;
	public bool checkTouch = true, isReverse;

	public bool rotate;
	public float speed = 100f;
	private List<GameObject> children;
	private Quaternion qTo = Quaternion.identity;
	private float rotation ;
	/// <summary>
	/// Both tables are indexed by CurrentLevel minus one, so that value must be 1 to 5; level 2
	/// needs 16 cubes and uses 4 as the band width below.
	/// </summary>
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
					
						if (index >= TotalCubes[level-1]) {
								
								checkTouch = false;
								rotate = true;
						
								if (isReverse) {
									rotation -= 90;
								}
								else {
									rotation += 90;
								}

								string stringValue = gameObject.name;
			
								int Value = int.Parse (stringValue);
			
								// The object's name must parse as an integer, or a FormatException
								// is thrown. With DivCubes 4, names 1–4 get only a Z angle, names
								// 5–8 get a Z angle after a 270 degree yaw, and higher names get a
								// Y angle after a 90 degree pitch.
								if (Value > DivCubes[level-1] && Value <= DivCubes[level-1]*2) {
										qTo = Quaternion.Euler (0, 270, rotation);
								} else if (Value <= DivCubes[level-1]) {
										qTo = Quaternion.Euler (0, 0, rotation);
								} else {
										qTo = Quaternion.Euler (90, rotation, 0);
								}
			
								StartCoroutine (StopRotation ());
						}
				}
	}

	IEnumerator StopRotation() {
		yield return new WaitForSeconds(1f);
		rotate = false;

				foreach (Transform child in gameObject.transform) {

						children.Add (child.gameObject);
						while (gameObject.transform.GetChildCount() > 0)
						{
							gameObject.transform.GetChild(0).parent = ParentObj;
						}

				}

		gameObject.GetComponent<BoxCubeAnim> ().enabled = false;
		gameObject.tag = "Untagged";
		gameObject.SetActive (false);
	}

}
