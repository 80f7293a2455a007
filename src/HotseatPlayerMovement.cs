/*
 * Moves one player's piece across a numbered tile grid in a two-player hotseat game. Update fades
 * the piece in after the tutorial. While the game has started and moves remain, it turns a tap or
 * click on a neighbouring tile into a walk: it spends a move, starts StartWalk and faces the tile.
 * StartWalk stores the new tile index under a key chosen by HotseatManager.turn and sets
 * isWalking, which Update then uses to step the piece toward endPoint. Stepping onto an Objective
 * tile ends the game and names a winner, and on a hotseat board with no moves left the manager
 * switches turn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HotseatPlayerMovement : MonoBehaviour {

	private bool isWalking;
	Vector3 endPoint;
	float yAxis;
	Animator mycharacter;
	Vector3 targetPosition;
	Quaternion targetRotation;
	public float smooth;
	public float duration = 20.0f;
	Vector3 moveDirection = Vector3.zero;
	public AudioClip footstep;
	public AudioClip popUpSound;
	public GameObject tapAnim;
	public LayerMask lm;
	int level;
	int val;
	int total;

	public bool checkTouch;
	bool isGameOver;
	public GameObject GameOver,IncorrectMove;

	/// <summary>
	/// Both tables are indexed by CurrentLevel minus one, so only levels 1 to 5 are valid; any
	/// other level throws in OnEnable. DivCubes gives the row width, and each TotalCount entry is
	/// its square, e.g. level 3 gives 5 by 5 = 25 tiles.
	/// </summary>
	int[] TotalCount = new int[]{9,16,25,36,49};
	int[] DivCubes = new int[]{3,4,5,6,7};

	public Text MovesTxt,Leveltxt;
	/// <summary>
	/// Holds the last count read from and written back to the "Moves" pref; the turn-switch test on
	/// arrival reads this copy, not the pref.
	/// </summary>
	int moves = 3;

	public AudioSource arc;
	public AudioClip ButtonClick,incorrectMove;

	public Text WinnerText;

	public HotseatManager hm;
	public Text Moves1,Moves2;
	public HotseatManager lmgr;

	public GPGDemo gpg;
	void OnEnable()
	{

		// Each enable gives the player three moves, since input is only read while this pref is
		// above zero.
		PlayerPrefs.SetInt ("Moves", 3);
		yAxis = this.gameObject.transform.position.y;
		mycharacter = this.gameObject.transform.GetChild(0).GetComponent<Animator> ();
		level = PlayerPrefs.GetInt ("CurrentLevel");
		// val equals level + 2, the same width the column tests use, so +val and -val are the
		// tiles directly above and below in the grid.
		val = DivCubes [level - 1];
		total = TotalCount [level - 1];


		Leveltxt.text = "" + PlayerPrefs.GetInt ("Levels");
	}

	public Material PlayerMat;
	bool isVisible;
	public GameObject HUD;
	void Start()
	{

		// The piece starts fully transparent; Update raises the alpha once the tutorial is over.
		Color alpha = PlayerMat.color;
		alpha.a = 0;
		PlayerMat.color = alpha;
	}

	void Update()
	{
		if (lmgr.isTutOver && !isVisible) {

			Color alpha = PlayerMat.color;
			// Alpha rises by 0.01 per frame, so the fade takes about 100 frames before the HUD
			// appears.
			alpha.a += 0.01f;
			PlayerMat.color = alpha;

			if (alpha.a >= 1f) {
				isVisible = true;
				HUD.SetActive(true);
			}
		}
		if(lmgr.isGameStarted)
		{
			if (!isGameOver &&  PlayerPrefs.GetInt("Moves") > 0) {
			
				// checkTouch blocks new input from the moment StartWalk begins a walk until
				// arrival clears it.
				if ((!checkTouch && Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) || (!checkTouch && Input.GetMouseButtonDown(0)))
				{
						RaycastHit hit;
						var ray = Camera.main.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
						if (Physics.Raycast (ray, out hit, Mathf.Infinity, lm)) {

							if (hit.collider.gameObject.tag == "Top") {

								string hName = hit.collider.gameObject.name;						
								// Tile objects are named by their grid index; a name that isn't an
								// integer makes int.Parse throw.
								int hitIndex = int.Parse (hName);

								int currentIndex;

								// A turn below 1 selects the A player's stored position, otherwise
								// the P player's; StartWalk writes back to the same key.
								if (hm.turn < 1) {
									currentIndex = PlayerPrefs.GetInt ("ACurrentIndex");
								} else {
									currentIndex = PlayerPrefs.GetInt ("PCurrentIndex");
								}

								// With 1-based indices in rows of level + 2, a multiple of the
								// width is the last tile of a row, where +1 would wrap into the
								// next row. For example, at level 1 (width 3), from 6 the tiles 5,
								// 9 and 3 are accepted but 7 is not.
								if (currentIndex % (level + 2) == 0) {
						
									if (hitIndex == currentIndex - 1 || hitIndex == currentIndex + val || hitIndex == currentIndex - val) {

										// A Top tile can be entered only if its CheckTeleport is
										// active; Objective tiles below skip this test.
										if (hit.collider.gameObject.GetComponent<CheckTeleport> ().isActive) {

											arc.PlayOneShot (ButtonClick);
											// The move is spent now, before StartWalk's 0.1 s wait
											// and its canMove check decide whether the walk
											// starts.
											moves = PlayerPrefs.GetInt ("Moves");
											moves--;
											MovesTxt.text = "" + moves;
											PlayerPrefs.SetInt ("Moves", moves);
							
											StartCoroutine (StartWalk (hitIndex, hit.collider.gameObject));
											endPoint = hit.collider.gameObject.transform.position;
											endPoint.y = yAxis;
											targetPosition = new Vector3 (hit.point.x, hit.point.y, hit.point.z);

											Moves1.text = "" + moves;
											Moves2.text = "" + moves;

											targetPosition.y = 0;
											transform.LookAt (hit.collider.gameObject.transform.position);
											// Keeps only the y and w parts of the LookAt rotation
											// so the piece turns toward the tile without tilting.
											targetRotation = new Quaternion (0, transform.rotation.y, 0, transform.rotation.w);
											transform.rotation = targetRotation;
										} else {
										
										}
									}
								} else {
									// Away from that column, all four neighbours (±1 and ±val) are
									// allowed, but not -1 from a row's first tile.
									if ((hitIndex == currentIndex - 1 && currentIndex % (level + 2) != 1) || hitIndex == currentIndex + 1 || hitIndex == currentIndex + val || hitIndex == currentIndex - val) {
									
										if (hit.collider.gameObject.GetComponent<CheckTeleport> ().isActive) {

											arc.PlayOneShot (ButtonClick);
											moves = PlayerPrefs.GetInt ("Moves");
											moves--;
											MovesTxt.text = "" + moves;
											PlayerPrefs.SetInt ("Moves", moves);


											StartCoroutine (StartWalk (hitIndex, hit.collider.gameObject));
											endPoint = hit.collider.gameObject.transform.position;
											endPoint.y = yAxis;
											targetPosition = new Vector3 (hit.point.x, hit.point.y, hit.point.z);

											Moves1.text = "" + moves;
											Moves2.text = "" + moves;

											targetPosition.y = 0;
											transform.LookAt (hit.collider.gameObject.transform.position);
											targetRotation = new Quaternion (0, transform.rotation.y, 0, transform.rotation.w);
											transform.rotation = targetRotation;
										} else {
										
										}
									}
								}

							} else {
								// Any hit that isn't a Top tile clears isWalking, including an
								// Objective hit; StartWalk sets it again after its delay.
								isWalking = false;
							}

							if (hit.collider.gameObject.tag == "Objective") {

								string hName = hit.collider.gameObject.name;
								int hitIndex = int.Parse (hName);

								int currentIndex;

								if (hm.turn < 1) {
									currentIndex = PlayerPrefs.GetInt ("ACurrentIndex");
								} else {
									currentIndex = PlayerPrefs.GetInt ("PCurrentIndex");
								}

								if (currentIndex % (level + 2) == 0) { 

									if (hitIndex == currentIndex - 1 || hitIndex == currentIndex + val || hitIndex == currentIndex - val) {

										arc.PlayOneShot (ButtonClick);
										// Reaching the Objective marks the game over at once,
										// which stops further input; the winner is shown on
										// arrival.
										isGameOver = true;
										moves = PlayerPrefs.GetInt ("Moves");
										moves--;
										MovesTxt.text = "" + moves;
										PlayerPrefs.SetInt ("Moves", moves);
										StartCoroutine (StartWalk (hitIndex, hit.collider.gameObject));
										endPoint = hit.collider.gameObject.transform.position;
										endPoint.y = yAxis;
										targetPosition = new Vector3 (hit.point.x, hit.point.y, hit.point.z);
										Moves1.text = "" + moves;
										Moves2.text = "" + moves;
										targetPosition.y = 0;
										transform.LookAt (hit.collider.gameObject.transform.position);
										targetRotation = new Quaternion (0, transform.rotation.y, 0, transform.rotation.w);
										transform.rotation = targetRotation;
									} else {
									}
								} else {
									if ((hitIndex == currentIndex - 1 && currentIndex % (level + 2) != 1) || hitIndex == currentIndex + 1 || hitIndex == currentIndex + val || hitIndex == currentIndex - val) {

										arc.PlayOneShot (ButtonClick);
										isGameOver = true;
										moves = PlayerPrefs.GetInt ("Moves");
										moves--;
										MovesTxt.text = "" + moves;
										PlayerPrefs.SetInt ("Moves", moves);
										StartCoroutine (StartWalk (hitIndex, hit.collider.gameObject));
										endPoint = hit.collider.gameObject.transform.position;
										endPoint.y = yAxis;
										targetPosition = new Vector3 (hit.point.x, hit.point.y, hit.point.z);
										Moves1.text = "" + moves;
										Moves2.text = "" + moves;
										targetPosition.y = 0;
										transform.LookAt (hit.collider.gameObject.transform.position);
										targetRotation = new Quaternion (0, transform.rotation.y, 0, transform.rotation.w);
										transform.rotation = targetRotation;
									} else {
									}
								}
							}
						}
					}
			}

			if (isWalking)
			{
	
				if (this.gameObject.transform.position != endPoint)
				{
					// The fraction is 1 / (duration × distance), so each frame covers distance ×
					// fraction = 1 / duration units. With duration 20 that is 0.05 units per frame
					// at any distance. Once less than 0.05 remains, the fraction exceeds 1 and
					// Lerp clamps it, so the piece lands exactly on endPoint and the equality test
					// below succeeds.
					this.gameObject.transform.position = Vector3.Lerp (this.gameObject.transform.position, endPoint, 1f / (duration * Vector3.Distance (this.gameObject.transform.position, endPoint)));
					mycharacter.Play ("walk");
					// Returning here keeps the arrival block from running in the same frame as a
					// step.
					return;
				}
			}
			if (isWalking)
			{
				if (this.gameObject.transform.position == endPoint)
				{
					isWalking = false;
					mycharacter.Play ("idle");
					StartCoroutine (DisableFootsteps ());
					// Clearing checkTouch reopens input for the next move.
					checkTouch = false;
					if (isGameOver) {
						
						this.gameObject.GetComponent<AudioSource> ().enabled = false;
						arc.PlayOneShot (popUpSound);
						GameOver.SetActive (true);
						GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
						// The mover is still the current turn's player, so a turn below 1 means
						// red reached the Objective.
						if (hm.turn < 1) {
							WinnerText.text = "RED WINS";
						} else {
							WinnerText.text = "WHITE WINS";
							// The Ach7 pref keeps achievement 7 from being unlocked more than
							// once.
							if(PlayerPrefs.GetInt("Ach7") < 1)
							{
								gpg.UnlockAchievement(7);
								PlayerPrefs.SetInt("Ach7",1);
							}
						}
					}

					// The turn passes only on a hotseat board, once the cached move count is spent
					// and the manager reports a swipe.
					if (PlayerPrefs.GetInt ("isHotseat") > 0 && moves <= 0 && hm.isSwipedOnce) {
					
						hm.SwitchTurn ();
					}
				}
			}	
		}
	}

	IEnumerator StartWalk(int index, GameObject hitObj)
	{
		// The walk starts after 0.1 s and only when lmgr.canMove is false; otherwise the stored
		// index is not updated and the piece stays where it is.
		yield return new WaitForSeconds (0.1f);
		if (!lmgr.canMove) {

			if (PlayerPrefs.GetInt ("Sound") > 0) {
				// Turns on this object's AudioSource for the walk only when the Sound pref is
				// above zero; DisableFootsteps turns it off after arrival.
				this.gameObject.GetComponent<AudioSource> ().enabled = true;
			}

			if (hm.turn < 1) {
				PlayerPrefs.SetInt ("ACurrentIndex", index);			
			} else {
				PlayerPrefs.SetInt ("PCurrentIndex", index);			
			}

			isWalking = true;
			checkTouch = true;
			// The tap marker appears at the chosen tile and is destroyed after one second.
			GameObject clone = Instantiate (tapAnim, hitObj.transform.position, hitObj.transform.rotation);
			Destroy (clone, 1);
		}
	}

	IEnumerator DisableFootsteps()
	{
		// The source is turned off 0.2 s after arrival rather than at once.
		yield return new WaitForSeconds (0.2f);
		this.gameObject.GetComponent<AudioSource> ().enabled = false;
	}

	IEnumerator DisableIncorrectMove()
	{
		// Hides the IncorrectMove object one second after the coroutine starts.
		yield return new WaitForSeconds (1f);
		IncorrectMove.SetActive (false);
	}
}
