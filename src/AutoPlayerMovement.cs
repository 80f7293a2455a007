/*
 * Moves a character across a numbered grid of tiles by tap or click and, once it reaches the
 * objective tile, scores the level and shows the result popup. Update raycasts each new tap and
 * accepts a tile one step from the stored CurrentIndex along the row, or one row width away. It
 * then turns the character towards the tile and starts StartWalk, which after 0.1 s counts the
 * move and sets isWalking if the level group's manager allows it. Update then eases the character
 * to endPoint frame by frame; on arrival it idles, and if the target was the objective
 * (isGameOver) it lifts the character and runs Updatescore. Updatescore compares Time or Moves
 * with the stored best and record values, picks the popup, and in the plain mode posts scores and
 * unlocks achievements through gpg and UnlockAchievement. The current index, move count, progress
 * and mode flags live in PlayerPrefs keys rather than fields.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using UnityEngine.UI;


public class AutoPlayerMovement : MonoBehaviour
{
 
    /// <summary>
    /// Set by StartWalk when a move is accepted and cleared on arrival; while true, Update eases
    /// the character towards endPoint each frame.
    /// </summary>
    private bool isWalking;
    private Vector3 endPoint;  // The position of the maze end where the Cube will head towards
	private Vector3 moveDirection = Vector3.zero;
    private Vector3 targetPosition;
     private Quaternion targetRotation;
    public float smooth;
    /// <summary>
    /// Scales the per-frame Lerp step in Update: the fraction covered is 1/(duration × remaining
    /// distance), so a larger value walks more slowly.
    /// </summary>
    public float duration = 20.0f;
    /// <summary>
    /// Height captured in OnEnable; every endPoint is flattened to it so the walk stays level
    /// whatever the tile's height.
    /// </summary>
    private float yAxis;

    public AudioClip footstep;
    
    public AudioClip popUpSound;

    public AudioClip clapSound;

    /// <summary>
    /// Animator of child 0 in colour mode and of child 1 otherwise, chosen in OnEnable; Update
    /// plays "walk" and "idle" on it.
    /// </summary>
    Animator mycharacter;
    Animator santa;

    public GameObject tapAnim;

    /// <summary>
    /// Only colliders on these layers can be hit by the tap raycast.
    /// </summary>
    public LayerMask lm;

    /// <summary>
    /// Read from CurrentLevel; it must be 1 to 5 because it indexes the five-entry DivCubes and
    /// TotalCount arrays, and level + 2 is the row width used in the neighbour tests.
    /// </summary>
    private int level; //current level
    private int val;  // Dictates the second li and last li components based on which rotation should be performed
    private int total; //Total number of cubes

    public bool checkTouch; // To check user touch on screen to enable cube movement because is cut off after completing one move
    /// <summary>
    /// On arrival, true means the target was the objective and the end-of-level sequence runs;
    /// while it is true, Update reads no taps.
    /// </summary>
    private bool isGameOver;

    public GameObject GameOver;
    public GameObject TimerGameComplete;
    public GameObject ChromeGameComplete;
    public GameObject SingleGameComplete;
    public GameObject EndPopup;
    public GameObject IncorrectMove;
    public GameObject Base;
    public GameObject RecordPopup;

    public Text MovesTxt;
    public Text Leveltxt;

    public AudioSource arc;

    public AudioClip ButtonClick;
    public AudioClip incorrectMove;
    public HotseatManager hm;

    /// <summary>
    /// Once true, Update moves the character up by 0.05 units every frame with no upper limit.
    /// </summary>
    public bool hasReached;

    /// <summary>
    /// One manager per six-level group; StartWalk reads the matching one's canMove to decide
    /// whether a move may start.
    /// </summary>
    public Level1Manager lmgr1;

    public Level2Manager lmgr2;

    public Level3Manager lmgr3;

    public Level4Manager lmgr4;

    public Text YourRecord;

    public Text WorldRecord;
    public Text recordText;
    /// <summary>
    /// Receives PostScore and UnlockAchievement calls, only from the plain-mode branch of
    /// Updatescore and from UnlockAchievement.
    /// </summary>
    public GPGDemo gpg;

    /// <summary>
    /// Loaded in OnEnable and written back whenever changed: recordCounter counts built-in records
    /// beaten (ColorCounter in colour mode, RecordCounter otherwise), timeCounter does the same for
    /// TimeAttack, and levelsCompleted counts plain-mode finishes since the last one with GemUsed
    /// set.
    /// </summary>
    private int recordCounter;
    private int timeCounter;
    private int levelsCompleted;

    public GameObject Sleigh;

    public GameObject ModeCompleteParticles;

    /// <summary>
    /// Tile count per grid size, indexed by level - 1; each entry is the square of the matching
    /// DivCubes entry, from 3×3 = 9 up to 7×7 = 49.
    /// </summary>
    private int[] TotalCount = new int[] {9,16,25,36,49};

    /// <summary>
    /// Row width per grid size; each entry equals level + 2, so val and the level + 2 used in the
    /// edge tests are the same number.
    /// </summary>
    private int[] DivCubes = new int[] {3,4,5,6,7};

    /// <summary>
    /// Built-in move counts for levels 1 to 24, indexed by Levels - 1; a first finish beats the
    /// level's entry only with strictly fewer moves.
    /// </summary>
    private int[] Record = new int[] {10,13,13,14,13,14,14,17,17,21,19,23,20,19,28,22,18,25,23,25,25,25,25,25};

    /// <summary>
    /// Built-in times in seconds for levels 1 to 24, used in TimeAttack the same way Record is used
    /// for moves.
    /// </summary>
    int[] TimeRecord = new int[] {30,35,40,45,50,30,35,40,45,50,30,35,40,45,50,50,55,60,65,70,80,90,95,100};

    /// <summary>
    /// Index of the first tile; the left-edge test in Update adds whole rows of level + 2 to it.
    /// </summary>
    int minNum = 1;

     /// <summary>
     /// Added to the tap effect's spawn position on levels 7 to 24 only.
     /// </summary>
     public Vector3 Offset = new Vector3(0f, 0.1f, 0f);

    // Use this for initialization
	void OnEnable()
	{
        // Colour mode keeps its own count of beaten records, so the key read here matches the one
        // Updatescore writes for the active mode.
        recordCounter = PlayerPrefs.GetInt (PlayerPrefs.GetInt ("isColorMode") > 0 ? "ColorCounter" : "RecordCounter");
        timeCounter = PlayerPrefs.GetInt ("TimeCounter");
        levelsCompleted = PlayerPrefs.GetInt ("LevelsCompleted");

        // The Base object is shown only in colour mode; Update hides it while walking and shows it
        // again after each ordinary move.
        if (PlayerPrefs.GetInt ("isColorMode") > 0) {
            Base.SetActive (true);
        }
        else {
            Base.SetActive (false);
        }
       
        yAxis = this.gameObject.transform.position.y;

        if (PlayerPrefs.GetInt ("isColorMode") > 0) {
            mycharacter = this.gameObject.transform.GetChild (0).GetComponent<Animator> ();
        }
        else {
             mycharacter = this.gameObject.transform.GetChild (1).GetComponent<Animator> (); // Call animation based on which mode you are in
        }
       
        // Example: CurrentLevel 2 gives val = 4 and total = 16, a 4×4 grid. A value outside 1 to 5
        // makes these lookups throw IndexOutOfRangeException.
        level = PlayerPrefs.GetInt ("CurrentLevel"); 
        val = DivCubes[level - 1];
        total = TotalCount [level - 1];
        // The label shows Levels, the 1–24 level number, not CurrentLevel.
        Leveltxt.text = string.Empty + PlayerPrefs.GetInt ("Levels");
	}


    

    void Update()  // The maze algorithm is fairly simple. We go ahead and move the cube until it reaches the end.
	{   
        // Runs every frame ahead of the input checks, so the rise continues after isGameOver has
        // stopped input.
        if (hasReached)
            transform.Translate (Vector3.up * 0.05f);
        if (isGameOver == false)
        {
            // The first touch's fingerId is passed when a finger is down, and -1 asks about the
            // mouse pointer, so taps landing on UI are not treated as moves.
            if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1)) // Check if cube is touched and not when popup is active
			{
                // Only reacts while checkTouch is false; StartWalk sets it true when a move is
                // accepted and the arrival branch clears it, so a tap made while the character is
                // still walking is ignored.
                if ((checkTouch == false && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || (checkTouch == false && Input.GetMouseButtonDown(0))) // Check mouse or the touch to find out in which tile to move
				{
                    RaycastHit hit;

					// Aims at the first touch if there is one, otherwise at the mouse position.
					Ray ray = Camera.main.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);  // cast a ray towards the touch point
				
					// The ray has unlimited length and is filtered by lm; a miss does nothing this
					// frame.
					if (Physics.Raycast(ray,out hit,Mathf.Infinity,lm))
					{
                        // Tile objects must be named with their integer index; int.Parse throws
                        // FormatException on any other name, ending this frame's Update early.
                        if (hit.collider.gameObject.tag == "Top") // Check the collisions on these edges
                        {
                            string hitName = hit.collider.gameObject.name;
                            int hitInt = int.Parse(hitName);  // Check the tile we have hit using raycast whether it is enabled or not

                            // CurrentIndex is the tile the character stands on; only StartWalk
                            // changes it, and only after the move is accepted.
                            int currentIndex = PlayerPrefs.GetInt("CurrentIndex");

                            // An index that is a multiple of the row width lies in the right
                            // column, so +1 would wrap onto the next row and is not offered.
                            // Example: width 4, index 8: only 7, 12 and 4 are neighbours.
                            if (currentIndex % (level + 2) == 0)
                            {

                                if (hitInt == currentIndex - 1 || hitInt == currentIndex + val || hitInt == currentIndex - val)

                                {  // The tiles we can move through or the possible rotations we can take

                                    // Only tiles whose CheckTeleport reports isActive can be entered.
                                    // Tapping an inactive neighbour does nothing and is not
                                    // counted as a move.
                                    if (hit.collider.gameObject.GetComponent<CheckTeleport>().isActive == true)
                                    {  // check if the tile is enabled and start the walk

                                        // Runs before the facing is set, but the move is counted
                                        // and the walk started only after 0.1 s, so the character
                                        // turns first and starts walking a little later.
                                        StartCoroutine(StartWalk(hitInt, hit.collider.gameObject));

                                        // endPoint is the tile's centre at the stored height, not
                                        // the raycast hit point.
                                        endPoint = hit.collider.gameObject.transform.position;
                                        endPoint.y = yAxis;
                                        targetPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                                        targetPosition.y = 0f;
                                        transform.LookAt(hit.collider.gameObject.transform.position);
                                        // Keeping only the y and w parts of the LookAt rotation
                                        // drops the x and z parts, so the character turns about
                                        // the vertical axis without tilting.
                                        targetRotation = new Quaternion(0f, transform.rotation.y, 0f, transform.rotation.w);
                                        transform.rotation = targetRotation;
                                    }
                                    else
                                    {// invalid tile move

                                    }

                                }
                            }
                            else if ((currentIndex == minNum) || (currentIndex == minNum + (level + 2)) || (currentIndex == minNum + (level * 2) + 4) || (currentIndex == minNum + (level * 3) + 6) || (currentIndex == minNum + (level * 4) + 8) || (currentIndex == minNum + (level * 5) + 10))
                            {  // extreme islands at left portion
                                // The branch above matches the first tile of rows one to six (1, 1
                                // + w, …, 1 + 5w with w = level + 2); from there -1 would wrap
                                // back to the previous row. Example: width 3, index 4: neighbours
                                // 5, 7 and 1.
                                if ((hitInt == currentIndex + 1) || hitInt == currentIndex + val || hitInt == currentIndex - val)
                                {  // The tiles we can move through or the possible rotations we can take

                                    if (hit.collider.gameObject.GetComponent<CheckTeleport>().isActive == true)
                                    {  // check if the tile is enabled and start the walk

                                        StartCoroutine(StartWalk(hitInt, hit.collider.gameObject));

                                        endPoint = hit.collider.gameObject.transform.position;
                                        endPoint.y = yAxis;
                                        targetPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                                        targetPosition.y = 0f;
                                        transform.LookAt(hit.collider.gameObject.transform.position);
                                        targetRotation = new Quaternion(0f, transform.rotation.y, 0f, transform.rotation.w);
                                        transform.rotation = targetRotation;
                                    }
                                    else
                                    {// invalid tile move

                                    }

                                }

                            }
                            else
                            {
                                // Tiles in neither edge case accept all four neighbours. Example:
                                // width 5, index 7: 6, 8, 12 and 2.
                                if (hitInt == currentIndex - 1 || hitInt == currentIndex + 1 || hitInt == currentIndex + val || hitInt == currentIndex - val)
                                {  // The tiles we can move through or the possible rotations we can take

                                    if (hit.collider.gameObject.GetComponent<CheckTeleport>().isActive == true)
                                    {  // check if the tile is enabled and start the walk

                                        StartCoroutine(StartWalk(hitInt, hit.collider.gameObject));

                                        endPoint = hit.collider.gameObject.transform.position;
                                        endPoint.y = yAxis;
                                        targetPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                                        targetPosition.y = 0f;
                                        transform.LookAt(hit.collider.gameObject.transform.position);
                                        targetRotation = new Quaternion(0f, transform.rotation.y, 0f, transform.rotation.w);
                                        transform.rotation = targetRotation;
                                    }
                                    else
                                    {// invalid tile move

                                    }

                                }
                            }
						}
                        else{isWalking = false;}

            
                        // The objective uses the same neighbour rules as tiles but skips the
                        // isActive check.
                        if (hit.collider.gameObject.tag == "Objective") // Check the collisions at objective
                        {
                            // The objective follows the same naming rule as tiles: its name must
                            // parse as its index.
                            string hitName = hit.collider.gameObject.name;
                            int hitInt = int.Parse (hitName);

                            int currentIndex = PlayerPrefs.GetInt ("CurrentIndex");

                            if (currentIndex % (level + 2) == 0)
                            {

                                if (hitInt == currentIndex - 1 || hitInt == currentIndex + val || hitInt == currentIndex - val)
                                
                                {  // The tiles we can move through or the possible rotations we can take
								
                                    // isGameOver is set at once, which blocks all further input;
                                    // StartWalk clears it again if it refuses the move because
                                    // canMove is true.
                                    isGameOver = true;
								
                                    StartCoroutine(StartWalk(hitInt, hit.collider.gameObject));

                                    endPoint = hit.collider.gameObject.transform.position;
                                    endPoint.y = yAxis;
                                    targetPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                                    targetPosition.y = 0f;
                                    transform.LookAt(hit.collider.gameObject.transform.position);
                                    targetRotation = new Quaternion(0f, transform.rotation.y, 0f, transform.rotation.w);
                                    transform.rotation = targetRotation;
                                }
                                else
                                {// invalid tile move

                                }
                            }
                            else
                            {
                                // Here the left edge is found with currentIndex % (level + 2) == 1
                                // rather than the list used for tiles, so -1 is refused from the
                                // first tile of any row. Example: width 4, index 9: 9 % 4 = 1, so
                                // 8 is refused while 10, 13 and 5 are accepted.
                                if ((hitInt == currentIndex - 1 && currentIndex % (level + 2) != 1) || hitInt == currentIndex + 1 || hitInt == currentIndex + val || hitInt == currentIndex - val)
						
                                {  // The tiles we can move through or the possible rotations we can take
								
                                    isGameOver = true;
								
                                    StartCoroutine(StartWalk(hitInt, hit.collider.gameObject));

                                    endPoint = hit.collider.gameObject.transform.position;
                                    endPoint.y = yAxis;
                                    targetPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                                    targetPosition.y = 0f;
                                    transform.LookAt(hit.collider.gameObject.transform.position);
                                    targetRotation = new Quaternion(0f, transform.rotation.y, 0f, transform.rotation.w);
                                    transform.rotation = targetRotation;
                                }
                                else
                                {// invalid tile move

                                }
                            }
						}

					}
			

				}
			}
        }

		// The step fraction is 1/(duration × distance), so it grows as the gap shrinks. With
		// duration 20 and 1 unit left, t = 0.05; once 0.05 units or less remain, t reaches 1, Lerp
		// clamps it and lands exactly on endPoint, which lets the equality test below succeed.
		if(isWalking == true)
		{
            if (gameObject.transform.position != endPoint) {
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,endPoint, 1/(duration*Vector3.Distance(gameObject.transform.position,endPoint)));
				mycharacter.Play ("walk");
                if (PlayerPrefs.GetInt ("isColorMode") > 0) {
                    Base.SetActive (false);
                }
                // Returning here keeps the arrival block from running in the same frame; it runs
                // on a later frame, once the position matches endPoint.
                return;
			}
		}

		
		if(isWalking == true)
		{
            if (gameObject.transform.position == endPoint) {
				isWalking = false;
				mycharacter.Play ("idle");
				StartCoroutine (DisableFootsteps ());
				// Clearing checkTouch reopens tap input, though taps stay ignored while isGameOver
				// is true.
				checkTouch = false;
                
				if (isGameOver) {
					
					hasReached = true;
                    // The Sleigh animator is enabled only from level 24 on and only if the Sleigh
                    // is active in the scene.
                    if (PlayerPrefs.GetInt ("Levels") >= 24 && Sleigh.activeSelf) {
                        Sleigh.GetComponent<Animator> ().enabled = true;
                    }
                    arc.PlayOneShot (popUpSound);
                    // The character's own AudioSource is turned off here at once, ahead of the
                    // delayed DisableFootsteps.
                    gameObject.GetComponent<AudioSource> ().enabled = false;
                    Camera.main.GetComponent<CubeRotation> ().enabled = false;
                    // Scoring is started once: isWalking is cleared just above, so this block
                    // cannot run again.
                    StartCoroutine (Updatescore ());
				} else {
					// After an ordinary move in colour mode, the Base hidden during the walk is
					// shown again.
					if (PlayerPrefs.GetInt ("isColorMode") > 0) {
						Base.SetActive (true);
					}
				}
			}
		}
	}
	
	

	 // CHeck the scores and status in a sequential manner and open the popup windows for timer game and other modes as nd when decided

    IEnumerator Updatescore()
    {
        // Nothing is scored or shown until 2 s after arrival, and Levels is read only after that
        // wait.
        yield return new WaitForSeconds(2.0f);
        int lev = PlayerPrefs.GetInt("Levels");

        // TimeAttack is tested first, so it takes precedence when the colour flag is also set.
        // Each mode keeps its own unlock, best and record keys, the last two suffixed with the
        // level number.
        if (PlayerPrefs.GetInt ("TimeAttack") > 0) {
            int unlockLevel = PlayerPrefs.GetInt ("TimeUnlockedLevel");
            // The unlocked level grows by one per finish and stops at 24.
            if (PlayerPrefs.GetInt ("TimeUnlockedLevel") < 24) {
                PlayerPrefs.SetInt ("TimeUnlockedLevel", unlockLevel + 1);
            }
            
            // The best time is stored when none is set (0 or less) or when it is beaten; lower is
            // better.
            if (PlayerPrefs.GetInt ("TimeBestMoves" + PlayerPrefs.GetInt ("Levels")) <= 0) {
                PlayerPrefs.SetInt ("TimeBestMoves" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Time"));
            }
            else if (PlayerPrefs.GetInt ("Time") < PlayerPrefs.GetInt ("TimeBestMoves" + PlayerPrefs.GetInt ("Levels"))) {
                PlayerPrefs.SetInt ("TimeBestMoves" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Time"));
            }

            // YourRecord shows this finish's time even when it is not the best.
            YourRecord.text = string.Empty + PlayerPrefs.GetInt ("Time")+" s";

            // No stored record for this level yet, so the built-in TimeRecord entry is the bar.
            // Example: level 1, Time 25 against 30 gives a clap, the record popup and TimeRecord1
            // = 25; Time 30 is not below 30, so GameOver shows 30 s as the world record.
            if (PlayerPrefs.GetInt ("TimeRecord" + PlayerPrefs.GetInt ("Levels")) <= 0) {
                if (PlayerPrefs.GetInt ("Time") < TimeRecord [lev - 1]) {
                    arc.PlayOneShot (clapSound);
                    // On level 24 the mode-complete particles and popup take the place of the
                    // record popup.
                    if (lev < 24) {
                        RecordPopup.SetActive (true);
                        RecordPopup.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    } else {
                        Instantiate (ModeCompleteParticles);
                        TimerGameComplete.SetActive (true);
                        TimerGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    }
                    // timeCounter rises only when a built-in time is beaten on a level with no
                    // stored record.
                    timeCounter ++;
                    PlayerPrefs.SetInt ("TimeCounter", timeCounter);
                    recordText.text = string.Empty + PlayerPrefs.GetInt ("Time")+" s";
                    PlayerPrefs.SetInt ("TimeRecord" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Time"));
                } else {
                    if (lev < 24) {
                        GameOver.SetActive (true);
                        GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    } else {
                        arc.PlayOneShot (clapSound);
                        Instantiate (ModeCompleteParticles);
                        TimerGameComplete.SetActive (true);
                        TimerGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    }
                    WorldRecord.text = string.Empty + TimeRecord [lev - 1]+" s";
                }
            }
            else if (PlayerPrefs.GetInt ("Time") < PlayerPrefs.GetInt ("TimeRecord" + PlayerPrefs.GetInt ("Levels"))) {
                // A stored record exists and is beaten: the new time is stored and shown as the
                // world record, but the GameOver popup is used instead of RecordPopup and
                // timeCounter is not raised.
                arc.PlayOneShot (clapSound);
                if (lev < 24) {
                    GameOver.SetActive (true);
                    GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                } else {
                    Instantiate (ModeCompleteParticles);
                    TimerGameComplete.SetActive (true);
                    TimerGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                }
                WorldRecord.text = string.Empty + PlayerPrefs.GetInt ("Time")+" s";
                PlayerPrefs.SetInt ("TimeRecord" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Time"));
            }
            else {
                // Record not beaten: GameOver shows the stored record, while level 24 still gets
                // the completion popup and clap.
                if (lev < 24) {
                    GameOver.SetActive (true);
                    GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                } else {
                    arc.PlayOneShot (clapSound);
                    Instantiate (ModeCompleteParticles);
                    TimerGameComplete.SetActive (true);
                    TimerGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                }
                WorldRecord.text = string.Empty + PlayerPrefs.GetInt ("TimeRecord" + PlayerPrefs.GetInt ("Levels"))+" s";
            }
        }
        else if (PlayerPrefs.GetInt ("isColorMode") > 0) {
            // Colour mode repeats the timed branch with Moves in place of Time and Record as the
            // built-in bar; it posts no score and unlocks no achievements.
            int unlockLevel = PlayerPrefs.GetInt ("ColorUnlockedLevel");
            if (PlayerPrefs.GetInt ("ColorUnlockedLevel") < 24) {
                PlayerPrefs.SetInt ("ColorUnlockedLevel", unlockLevel + 1);
            }
            
            if (PlayerPrefs.GetInt ("ColorBestMoves" + PlayerPrefs.GetInt ("Levels")) <= 0) {
                PlayerPrefs.SetInt ("ColorBestMoves" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Moves"));
            }
            else if (PlayerPrefs.GetInt ("Moves") < PlayerPrefs.GetInt ("ColorBestMoves" + PlayerPrefs.GetInt ("Levels"))) {
                PlayerPrefs.SetInt ("ColorBestMoves" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Moves"));
                
            }

            // YourRecord shows this finish's moves even when they are not the best.
            YourRecord.text = string.Empty + PlayerPrefs.GetInt ("Moves");

            if (PlayerPrefs.GetInt ("ColorRecord" + PlayerPrefs.GetInt ("Levels")) <= 0) {
                if (PlayerPrefs.GetInt ("Moves") < Record [lev - 1]) {
                    arc.PlayOneShot (clapSound);
                    if (lev < 24) {
                        RecordPopup.SetActive (true);
                        RecordPopup.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    } else {
                        Instantiate (ModeCompleteParticles);
                        ChromeGameComplete.SetActive (true);
                        ChromeGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    }
                    recordCounter ++;
                    PlayerPrefs.SetInt ("ColorCounter", recordCounter);
                    recordText.text = string.Empty + PlayerPrefs.GetInt ("Moves");
                    PlayerPrefs.SetInt ("ColorRecord" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Moves"));
                } 
                else {
                    if (lev < 24) {
                        GameOver.SetActive (true);
                        GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    } else {
                        arc.PlayOneShot (clapSound);
                        Instantiate (ModeCompleteParticles);
                        ChromeGameComplete.SetActive (true);
                        ChromeGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    }
                    WorldRecord.text = string.Empty + Record [lev - 1];
                }
            } 
            else if (PlayerPrefs.GetInt ("Moves") < PlayerPrefs.GetInt ("ColorRecord" + PlayerPrefs.GetInt ("Levels"))) {
                arc.PlayOneShot (clapSound);
                if (lev < 24) {
                    GameOver.SetActive (true);
                    GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                } else {
                    Instantiate (ModeCompleteParticles);
                    ChromeGameComplete.SetActive (true);
                    ChromeGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                }
                WorldRecord.text = string.Empty + PlayerPrefs.GetInt ("Moves");
                PlayerPrefs.SetInt ("ColorRecord" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Moves"));
            }
                else {
                if (lev < 24) {
                    GameOver.SetActive (true);
                    GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                } else {
                    arc.PlayOneShot (clapSound);
                    Instantiate (ModeCompleteParticles);
                    ChromeGameComplete.SetActive (true);
                    ChromeGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                }
                WorldRecord.text = string.Empty + PlayerPrefs.GetInt ("ColorRecord" + PlayerPrefs.GetInt ("Levels"));
            }
			
        }

        else {
            // The plain mode takes the same steps and adds leaderboard posts and achievements.
            int unlockLevel = PlayerPrefs.GetInt ("UnlockedLevel");
            if (PlayerPrefs.GetInt ("UnlockedLevel") < 24) {
                PlayerPrefs.SetInt ("UnlockedLevel", unlockLevel + 1);
            }
            
            if (PlayerPrefs.GetInt ("BestMoves" + PlayerPrefs.GetInt ("Levels")) <= 0) {
                // A score is posted only when the personal best is first set or improved, so a
                // repeat finish with more moves posts nothing.
                gpg.PostScore (PlayerPrefs.GetInt ("Moves"));
                PlayerPrefs.SetInt ("BestMoves" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Moves"));
            }
            else if (PlayerPrefs.GetInt ("Moves") < PlayerPrefs.GetInt ("BestMoves" + PlayerPrefs.GetInt ("Levels"))) {
                gpg.PostScore (PlayerPrefs.GetInt ("Moves"));
                PlayerPrefs.SetInt ("BestMoves" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Moves"));
                
            }
            YourRecord.text = string.Empty + PlayerPrefs.GetInt ("Moves");

            if (PlayerPrefs.GetInt ("Record" + PlayerPrefs.GetInt ("Levels")) <= 0) {
                // Example: level 3, Moves 12 with no Record3 stored: 12 < Record[2] = 13, so the
                // record popup shows, RecordCounter rises and Record3 becomes 12.
                if (PlayerPrefs.GetInt ("Moves") < Record [lev - 1]) {
                    arc.PlayOneShot (clapSound);
                    if (lev < 24) {
                        RecordPopup.SetActive (true);
                        RecordPopup.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    } else {
                        Instantiate (ModeCompleteParticles);
                        SingleGameComplete.SetActive (true);
                        SingleGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    }
                    recordCounter ++;
                    PlayerPrefs.SetInt ("RecordCounter", recordCounter);
                    recordText.text = string.Empty + PlayerPrefs.GetInt ("Moves");
                    PlayerPrefs.SetInt ("Record" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Moves"));

                    // Achievements follow the running count of built-in records beaten: counts 1,
                    // 2, 3, 5 and 24 unlock 4, 8, 9, 10 and 16. Each Ach key blocks a repeat
                    // unlock, and a count between these values unlocks nothing.
                    if (recordCounter == 1 && PlayerPrefs.GetInt ("Ach4") < 1) {
                        gpg.UnlockAchievement (4);
                        PlayerPrefs.SetInt ("Ach4", 1);
                    } else if (recordCounter == 2 && PlayerPrefs.GetInt ("Ach8") < 1) {
                        gpg.UnlockAchievement (8);
                        PlayerPrefs.SetInt ("Ach8", 1);
                    } else if (recordCounter == 3 && PlayerPrefs.GetInt ("Ach9") < 1) {
                        gpg.UnlockAchievement (9);
                        PlayerPrefs.SetInt ("Ach9", 1);
                    } else if (recordCounter == 5 && PlayerPrefs.GetInt ("Ach10") < 1) {
                        gpg.UnlockAchievement (10);
                        PlayerPrefs.SetInt ("Ach10", 1);
                    } else if (recordCounter == 24 && PlayerPrefs.GetInt ("Ach16") < 1) {
                        gpg.UnlockAchievement (16);
                        PlayerPrefs.SetInt ("Ach16", 1);
                    }
                } 
                else {
                    if (lev < 24) {
                        GameOver.SetActive (true);
                        GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    } else {
                        arc.PlayOneShot (clapSound);
                        Instantiate (ModeCompleteParticles);
                        SingleGameComplete.SetActive (true);
                        SingleGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                    }
                    WorldRecord.text = string.Empty + Record [lev - 1];
                }
            } 
            else if (PlayerPrefs.GetInt ("Moves") < PlayerPrefs.GetInt ("Record" + PlayerPrefs.GetInt ("Levels"))) {
                arc.PlayOneShot (clapSound);
                if (lev < 24) {
                    GameOver.SetActive (true);
                    GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                } else {
                    Instantiate (ModeCompleteParticles);
                    SingleGameComplete.SetActive (true);
                    SingleGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                }
                WorldRecord.text = string.Empty + PlayerPrefs.GetInt ("Moves");
                PlayerPrefs.SetInt ("Record" + PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Moves"));

                // Beating a stored record unlocks achievement 5, once.
                if (PlayerPrefs.GetInt ("Ach5") < 1) {
                    gpg.UnlockAchievement (5);
                    PlayerPrefs.SetInt ("Ach5", 1);
                }
            }
            else {
                if (lev < 24) {
                    GameOver.SetActive (true);
                    GameOver.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                } else {
                    arc.PlayOneShot (clapSound);
                    Instantiate (ModeCompleteParticles);
                    SingleGameComplete.SetActive (true);
                    SingleGameComplete.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
                }
                WorldRecord.text = string.Empty + PlayerPrefs.GetInt ("Record" + PlayerPrefs.GetInt ("Levels"));
            }

            // Only the plain mode reaches UnlockAchievement, passing the Levels number.
            UnlockAchievement(lev);
        }
    }

    /// <summary>
    /// Takes the finished level number. At most one level milestone (1, 10, 20 or 24) fires per
    /// call, and achievement 6 is granted on any finish while ResetUsed is below 1.
    /// </summary>
    void UnlockAchievement(int value)
    {
        if (value == 1 && PlayerPrefs.GetInt ("Ach1") < 1) {
            gpg.UnlockAchievement (1);//Play Your First Level
            PlayerPrefs.SetInt ("Ach1", 1);
        }
        else if (value == 10 && PlayerPrefs.GetInt ("Ach13") < 1) {
            gpg.UnlockAchievement (13);//Play 10 Levels
            PlayerPrefs.SetInt ("Ach13", 1);
        }else if (value == 20 && PlayerPrefs.GetInt ("Ach14") < 1) {
            gpg.UnlockAchievement (14);//Play 20 Levels
            PlayerPrefs.SetInt ("Ach14", 1);
        }else if (value == 24 && PlayerPrefs.GetInt ("Ach15") < 1) {
            gpg.UnlockAchievement (15);//Play 24 Levels
            PlayerPrefs.SetInt ("Ach15", 1);
        }

        if (PlayerPrefs.GetInt ("ResetUsed") < 1) {
            if (PlayerPrefs.GetInt ("Ach6") < 1) {
                gpg.UnlockAchievement (6);
                PlayerPrefs.SetInt ("Ach6", 1);
            }
        }

        // The counter grows only while GemUsed is below 1; a finish with GemUsed set resets it to
        // 0 in both the field and PlayerPrefs.
        if (PlayerPrefs.GetInt ("GemUsed") < 1) {
            levelsCompleted ++;
            PlayerPrefs.SetInt("LevelsCompleted", levelsCompleted);
        }
            else {
            levelsCompleted = 0;
            PlayerPrefs.SetInt("LevelsCompleted", 0);
        }

        // Exact counts 2, 3 and 5 unlock 2, 11 and 12; since the count grows by one per finish,
        // each value is passed through. Example: after three finishes in a row levelsCompleted is
        // 3, which unlocks 11 if Ach11 is still below 1.
        if (levelsCompleted == 2 && PlayerPrefs.GetInt ("Ach2") < 1) {
            
            gpg.UnlockAchievement (2);
            PlayerPrefs.SetInt ("Ach2", 1);
        }else if (levelsCompleted == 3 && PlayerPrefs.GetInt ("Ach11") < 1) {
            gpg.UnlockAchievement (11);
            PlayerPrefs.SetInt ("Ach11", 1);
        }else if (levelsCompleted == 5 && PlayerPrefs.GetInt ("Ach12") < 1) {
            gpg.UnlockAchievement (12);
            PlayerPrefs.SetInt ("Ach12", 1);
        }
    }

    /// <summary>
    /// The move is counted, and CurrentIndex moved, only if the level group's manager allows it
    /// (canMove false). The manager is chosen from the level number: 1–6, 7–12, 13–18 and 19–24.
    /// Otherwise the tap only turned the character, and a tap on the objective does not end the game.
    /// </summary>
    IEnumerator StartWalk(int index, GameObject hitObj)
	{
		// canMove and Levels are read only after this wait, not at tap time.
		yield return new WaitForSeconds(0.1f);
        // The four ranges don't overlap, so at most one block below runs; a Levels value outside 1
        // to 24 runs none and the tap counts nothing.
        int lev = PlayerPrefs.GetInt ("Levels");
        
        if (lev <= 6 && lmgr1.canMove == false) {
            // Moves is raised in the label and in PlayerPrefs together, and the new CurrentIndex
            // is what the next tap's neighbour test reads.
            MovesTxt.text = string.Empty + (PlayerPrefs.GetInt ("Moves") + 1);
            PlayerPrefs.SetInt ("Moves", PlayerPrefs.GetInt ("Moves") + 1);
            PlayerPrefs.SetInt ("CurrentIndex", index);
            arc.PlayOneShot (ButtonClick);
            if (PlayerPrefs.GetInt ("Sound") > 0) {
                // The character's AudioSource is enabled only when Sound is above 0.
                gameObject.GetComponent<AudioSource> ().enabled = true;
            }
            isWalking = true;
            checkTouch = true;
            // The tap effect is spawned at the tile and destroyed after 1 s; from level 7 on,
            // Offset is added to its position.
            GameObject clone = Instantiate (tapAnim, hitObj.transform.position, hitObj.transform.rotation);
            Destroy (clone, 1);
        }

        if (lev > 6 && lev <= 12 && lmgr2.canMove == false) {
            MovesTxt.text = string.Empty + (PlayerPrefs.GetInt ("Moves") + 1);
            PlayerPrefs.SetInt ("Moves", PlayerPrefs.GetInt ("Moves") + 1);
            PlayerPrefs.SetInt ("CurrentIndex", index);
            arc.PlayOneShot (ButtonClick);
            if (PlayerPrefs.GetInt ("Sound") > 0) {
                gameObject.GetComponent<AudioSource> ().enabled = true;
            }
            isWalking = true;
            checkTouch = true;
            GameObject clone = Instantiate (tapAnim, hitObj.transform.position + Offset, hitObj.transform.rotation);
            Destroy (clone, 1);
        }

        if (lev > 12 && lev <= 18 && lmgr3.canMove == false) {
            MovesTxt.text = string.Empty + (PlayerPrefs.GetInt ("Moves") + 1);
            PlayerPrefs.SetInt ("Moves", PlayerPrefs.GetInt ("Moves") + 1);
            PlayerPrefs.SetInt ("CurrentIndex", index);
            arc.PlayOneShot (ButtonClick);
            if (PlayerPrefs.GetInt ("Sound") > 0) {
                gameObject.GetComponent<AudioSource> ().enabled = true;
            }
            isWalking = true;
            checkTouch = true;
            GameObject clone = Instantiate (tapAnim, hitObj.transform.position + Offset, hitObj.transform.rotation);
            Destroy (clone, 1);
        }

        if (lev > 18 && lev <= 24 && lmgr4.canMove == false) {
            MovesTxt.text = string.Empty + (PlayerPrefs.GetInt ("Moves") + 1);
            PlayerPrefs.SetInt ("Moves", PlayerPrefs.GetInt ("Moves") + 1);
            PlayerPrefs.SetInt ("CurrentIndex", index);
            arc.PlayOneShot (ButtonClick);
            if (PlayerPrefs.GetInt ("Sound") > 0) {
                gameObject.GetComponent<AudioSource> ().enabled = true;
            }
            isWalking = true;
            checkTouch = true;
            GameObject clone = Instantiate (tapAnim, hitObj.transform.position + Offset, hitObj.transform.rotation);
            Destroy (clone, 1);
        }

        // Reached with isWalking still false only when the matching manager refused or Levels was
        // out of range.
        if (isWalking == false) {
            isGameOver = false;
        }
	}

    /// <summary>
    /// Turns off the character's AudioSource 0.2 s after arrival; StartWalk turns it on again on
    /// the next move only if "Sound" is above 0.
    /// </summary>
    IEnumerator DisableFootsteps()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<AudioSource>().enabled = false;
    }
    /// <summary>
    /// Hides the IncorrectMove object 0.75 s after this coroutine starts.
    /// </summary>
    IEnumerator DisableIncorrectMove()
    {
        yield return new WaitForSeconds(.75f);
        IncorrectMove.SetActive(false);
    }

    /// <summary>
    /// Plays the end popup's FadeOut, sets FromMenu to 1 and loads the Menu scene in the same call,
    /// without waiting for the fade.
    /// </summary>
    public void OnDemoEnd()
    {
        EndPopup.transform.GetChild(0).GetComponent<Animator>().Play("FadeOut");
        PlayerPrefs.SetInt("FromMenu", 1);
        Application.LoadLevel("Menu");
    }
    
}
