using UnityEngine;

/// <summary>
/// On the main camera: a swipe that starts on a "Top" tile turns a plane of cubes through that tile.
/// A sideways swipe turns the tile's row plane (named 1 to N), an up or down swipe its column plane
/// (named N+1 to 2N), so that the top faces follow the finger.
/// </summary>
public class CubeRotation : MonoBehaviour {

	public GameObject[] TouchPlane;

	private int[] DivCubes = {3,4,5,6,7};
	private Vector2 startPos;
	private int tile;

	void Update () {
		if (Input.touchCount == 0)
			return;
		Touch touch = Input.GetTouch (0);
		if (touch.phase == TouchPhase.Began) {
			tile = 0;
			RaycastHit hit;
			if (Physics.Raycast (Camera.main.ScreenPointToRay (touch.position), out hit) && hit.collider.gameObject.tag == "Top") {
				tile = int.Parse (hit.collider.gameObject.name);
				startPos = touch.position;
			}
			return;
		}

		Vector2 swipe = touch.position - startPos;
		// One plane at a time: no swipe while a plane is turning.
		if (tile == 0 || swipe.magnitude < 50f || GameObject.FindWithTag ("Plane") != null)
			return;

		int side = DivCubes [PlayerPrefs.GetInt ("CurrentLevel") - 1];
		bool sideways = Mathf.Abs (swipe.x) > Mathf.Abs (swipe.y);
		GameObject plane = sideways ? TouchPlane [(tile - 1) / side] : TouchPlane [side + (tile - 1) % side];
		plane.SetActive (true);
		plane.GetComponent<BoxCubeAnim> ().isReverse = sideways ? swipe.x > 0 : swipe.y > 0;
		plane.GetComponent<BoxCubeAnim> ().enabled = true;
		plane.tag = "Plane";
		tile = 0;
	}
}
