/*
 * Moves a player piece tile by tile across a numbered square grid in a scripted tutorial. A tap or
 * click picks a tile, and the move is accepted only if that tile's index neighbours the index
 * stored under CurrentIndex in PlayerPrefs; the piece then glides there frame by frame. Each
 * arrival calls one of the tutorial manager's step methods, and an accepted move onto a tile
 * tagged Objective ends the game once that walk finishes. After the first arrival, holding the
 * pointer on a layer 15 object for 2 s pauses time and opens a popup whose buttons call OnYesClick
 * or OnNoClick to resume.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tutorial2PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// True from an accepted move until the piece reaches endPoint; the movement block in Update
    /// runs only while it is set.
    /// </summary>
    bool isWalking = false;

    /// <summary>
    /// Target tile position with y replaced by yAxis, so the piece keeps the height it had in
    /// Start.
    /// </summary>
    Vector3 endPoint;

    float yAxis;
    Animator mycharacter;
    Vector3 targetPosition;
    Quaternion targetRotation;
    public float smooth = 0.0f;

    public AudioClip footstep;

    Vector3 moveDirection = Vector3.zero;

    /// <summary>
    /// Larger values make each frame's step toward endPoint smaller; see the Lerp in Update.
    /// </summary>
    public float duration = 20f;
    public GameObject tapAnim;
    /// <summary>
    /// Filters only the tap raycast; the hold raycast at the end of Update uses no mask.
    /// </summary>
    public LayerMask lm;

    private int level;
    /// <summary>
    /// Grid row width for the current level, taken from DivCubes.
    /// </summary>
    private int val;
    private int total;

    /// <summary>
    /// Set when a move is accepted and cleared on arrival, so taps are ignored while the piece is
    /// walking.
    /// </summary>
    private bool checkTouch = false;
    /// <summary>
    /// Set as soon as an Objective move is accepted; this stops input handling, but the walk still
    /// finishes because the movement block sits outside that check.
    /// </summary>
    private bool isGameOver = false;

    private int moves;

    public Text MovesTxt;

    public AudioSource arc;
    public AudioClip ButtonClick;


    /// <summary>
    /// Indexed by level - 1 together with DivCubes; each count is the square of the matching width
    /// (3 x 3 = 9). A level outside 1 to 5 would throw IndexOutOfRangeException in Start.
    /// </summary>
    private int[] TotalCount = new int[] { 9, 16, 25, 36, 49 };
    private int[] DivCubes = new int[] { 3, 4, 5, 6, 7 };

    public Tutorial2Manager tmgr;

    /// <summary>
    /// isOnce and hasReached together choose which tutorial step an arrival triggers: Tap2, then
    /// Tap4, then Tap5.
    /// </summary>
    private bool isOnce = false;
    private bool hasReached = false;

    public GameObject GameOver;

    private bool isTapped;

    public GameObject ObsPopup;

    /// <summary>
    /// The last layer 15 object under a held pointer; OnYesClick destroys it.
    /// </summary>
    private GameObject Obstacle;
    private bool isPopupShown;
    /// <summary>
    /// Hold countdown in scaled seconds, reset to 2 whenever the hold breaks or the popup closes.
    /// </summary>
    private float timer = 2f;
    private bool canHoldObstacle = false;

    private void OnEnable()
    {
        // OnEnable runs before Start, so Start here always reads level 1, giving val 3 and total
        // 9.
        PlayerPrefs.SetInt("CurrentLevel", 1);
    }

    void Start()
    {
        // The piece starts on tile 3, which with width 3 is a multiple of the row width.
        PlayerPrefs.SetInt("CurrentIndex", 3);
			
        yAxis = gameObject.transform.position.y;
        mycharacter = gameObject.transform.GetChild(0).GetComponent<Animator>();

        level = PlayerPrefs.GetInt("CurrentLevel");
        val = DivCubes[level - 1];
        total = TotalCount[level - 1];

    }

    void Update()
    {
        if (!isGameOver)
        {
            if (!isPopupShown && isTapped)
            {
                // Uses isTapped as left by the previous frame's hold check at the end of Update,
                // which also resets timer on any frame without a hold.
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    // isPopupShown stays true until OnYesClick or OnNoClick, so the popup opens
                    // once per hold.
                    isPopupShown = true;
                    ObsPopup.SetActive(true);
                    // With timeScale 0, Time.deltaTime is 0 and WaitForSeconds stalls; the walk
                    // below uses no delta time, so it is not frozen.
                    Time.timeScale = 0;
                    timer = 2f;
                }
            }


            // Accepts a touch that has just begun or a mouse press, but only while no walk is in
            // progress.
            if ((!checkTouch && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || (!checkTouch && Input.GetMouseButtonDown(0)))
            {
                Vector3 pointerPosition = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
                Ray ray = Camera.main.ScreenPointToRay(pointerPosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, Mathf.Infinity, lm))
                {
                    if (hit.collider.gameObject.tag == "Top")
                    {
                        print("index" + (hit.collider.gameObject.name));
                        string strIndex = hit.collider.gameObject.name;
                        // Tile names must be integer strings; int.Parse throws FormatException
                        // otherwise.
                        int hitIndex = int.Parse(strIndex);
                        // The stored index is the piece's current tile and is overwritten by every
                        // accepted move.
                        int curIndex = PlayerPrefs.GetInt("CurrentIndex");
                        print("curIndex" + curIndex);

                        // For levels 1 to 5, level + 2 equals val (level 1: 3), so this picks
                        // indices that are multiples of the row width. For those tiles the offsets
                        // to the right, +1, +(val + 1) and -(val - 1), are not accepted; nor are
                        // those to the left, -1, -(val + 1) and +(val - 1), from a row's first tile.
                        if (curIndex % (level + 2) == 0)
                        {
                            // Targets are offsets from curIndex. With val 3 and curIndex 6 they
                            // are 5, 9, 3, 8 and 2.
                            if (
                                hitIndex == curIndex - 1 ||
                                hitIndex == curIndex + val ||
                                hitIndex == curIndex - val ||
                                hitIndex == curIndex + (val - 1) ||
                                hitIndex == curIndex - (val + 1)
                            )
                            {


                                arc.PlayOneShot(ButtonClick);
                                moves++;
                                MovesTxt.text = "" + moves;

                                checkTouch = true;
                                isWalking = true;
                                endPoint = hit.collider.gameObject.transform.position;
                                endPoint.y = yAxis;
                                targetPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                                targetPosition.y = 0;

                                transform.LookAt(hit.collider.gameObject.transform.position);
                                // Keeps only the y and w components of the LookAt rotation and
                                // zeroes x and z.
                                targetRotation = new Quaternion(0f, transform.rotation.y, 0f, transform.rotation.w);
                                transform.rotation = targetRotation;

                                // The AudioSource is on only during the walk; DisableFootsteps
                                // switches it off 0.2 s after arrival.
                                gameObject.GetComponent<AudioSource>().enabled = true;
                                PlayerPrefs.SetInt("CurrentIndex", hitIndex);

                                var clone = Instantiate(tapAnim, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
                                Destroy(clone, 1f);
                            }
                        }
                        else
                        {
                            // Covers all eight neighbours, with the three leftward offsets blocked
                            // on a row's first tile. With width 3: from 5, the tiles 4, 6, 8, 2,
                            // 7, 3, 9 and 1 are accepted; from 4 (4 % 3 == 1), 3, 6 and 0 are
                            // refused and 5, 7, 1, 2 and 8 are accepted.
                            if (
                                (hitIndex == curIndex - 1 && curIndex % (level + 2) != 1) ||
                                hitIndex == curIndex + 1 ||
                                hitIndex == curIndex + val ||
                                hitIndex == curIndex - val ||
                                (hitIndex == curIndex + (val - 1) && curIndex % (level + 2) != 1) ||
                                hitIndex == curIndex - (val - 1) ||
                                hitIndex == curIndex + (val + 1) ||
                                (hitIndex == curIndex - (val + 1) && curIndex % (level + 2) != 1)
                            )
                            {

                                arc.PlayOneShot(ButtonClick);
                                moves++;
                                MovesTxt.text = "" + moves;

                                checkTouch = true;
                                isWalking = true;
                                endPoint = hit.collider.gameObject.transform.position;
                                endPoint.y = yAxis;
                                targetPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                                targetPosition.y = 0;

                                transform.LookAt(hit.collider.gameObject.transform.position);
                                targetRotation = new Quaternion(0f, transform.rotation.y, 0f, transform.rotation.w);
                                transform.rotation = targetRotation;

                                gameObject.GetComponent<AudioSource>().enabled = true;
                                PlayerPrefs.SetInt("CurrentIndex", hitIndex);

                                var clone = Instantiate(tapAnim, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
                                Destroy(clone, 1f);
                            }
                        }
                    }
                    else
                    {
                        // An Objective hit lands here too, and the block below sets isWalking again
                        // if that move is accepted.
                        isWalking = false;
                    }

                    // The objective can be reached only orthogonally; no diagonal offsets are
                    // tested here.
                    if (hit.collider.gameObject.tag == "Objective")
                    {
                        print("index" + (hit.collider.gameObject.name));
                        string strIndex = hit.collider.gameObject.name;
                        int hitIndex = int.Parse(strIndex);
                        int curIndex = PlayerPrefs.GetInt("CurrentIndex");
                        print("curIndex" + curIndex);

                        if (curIndex % (level + 2) == 0)
                        {
                            // From 6 with width 3, an objective on 5, 9 or 3 is accepted.
                            if (
                                hitIndex == curIndex - 1 ||
                                hitIndex == curIndex + val ||
                                hitIndex == curIndex - val
                            )
                            {
                                // Setting hasReached before the walk makes the arrival branch call
                                // EnableTap5.
                                hasReached = true;
                                arc.PlayOneShot(ButtonClick);

                                isGameOver = true;

                                moves++;
                                MovesTxt.text = "" + moves;

                                checkTouch = true;
                                isWalking = true;
                                endPoint = hit.collider.gameObject.transform.position;
                                endPoint.y = yAxis;
                                targetPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                                targetPosition.y = 0;

                                transform.LookAt(hit.collider.gameObject.transform.position);
                                targetRotation = new Quaternion(0f, transform.rotation.y, 0f, transform.rotation.w);
                                transform.rotation = targetRotation;

                                gameObject.GetComponent<AudioSource>().enabled = true;
                                PlayerPrefs.SetInt("CurrentIndex", hitIndex);

                                var clone = Instantiate(tapAnim, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
                                Destroy(clone, 1f);
                            }
                        }
                        else
                        {
                            // From 5 with width 3, an objective on 4, 6, 8 or 2 is accepted, but
                            // one on 9 is not.
                            if (
                                (hitIndex == curIndex - 1 && curIndex % (level + 2) != 1) ||
                                hitIndex == curIndex + 1 ||
                                hitIndex == curIndex + val ||
                                hitIndex == curIndex - val
                            )
                            {

                                hasReached = true;
                                arc.PlayOneShot(ButtonClick);
                                isGameOver = true;
                                checkTouch = true;

                                moves++;
                                MovesTxt.text = "" + moves;

                                isWalking = true;
                                endPoint = hit.collider.gameObject.transform.position;
                                endPoint.y = yAxis;
                                targetPosition = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                                targetPosition.y = 0;

                                transform.LookAt(hit.collider.gameObject.transform.position);
                                targetRotation = new Quaternion(0f, transform.rotation.y, 0f, transform.rotation.w);
                                transform.rotation = targetRotation;

                                gameObject.GetComponent<AudioSource>().enabled = true;
                                PlayerPrefs.SetInt("CurrentIndex", hitIndex);

                                var clone = Instantiate(tapAnim, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
                                Destroy(clone, 1f);

                            }
                        }


                    }

                }
            }

        }
        if (isWalking)
        {
            if (gameObject.transform.position != endPoint)
            {
                // The step fraction grows as the gap shrinks. With duration 20 and a gap of 2, t
                // is 0.025; once the gap falls below 1 / 20 = 0.05, t exceeds 1, Lerp clamps it,
                // and the piece snaps onto endPoint, so the inequality above turns false.
                gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, endPoint, 1 / (duration * Vector3.Distance(gameObject.transform.position, endPoint)));
                mycharacter.Play("walk");

            }
            else
            {
                isWalking = false;
                mycharacter.Play("idle");
                // Footstep audio is switched off 0.2 s after arrival.
                StartCoroutine(DisableFootsteps());

                // Re-enables taps only once the piece has arrived.
                checkTouch = false;

                if (!hasReached)
                {
                    // The first plain arrival also unlocks the obstacle hold; the second sets
                    // hasReached, so every later arrival calls EnableTap5.
                    if (!isOnce)
                    {
                        tmgr.EnableTap2();
                        isOnce = true;
                        canHoldObstacle = true;
                    }
                    else
                    {
                        tmgr.EnableTap4();
                        hasReached = true;
                    }
                }
                else
                {
                    tmgr.EnableTap5();
                }


                if (isGameOver)
                {

                    // Shown only after the Objective walk ends, because isGameOver is set when
                    // that move is accepted.
                    GameOver.SetActive(true);
                }
            }
        }

        // Runs only once canHoldObstacle is set by the first arrival. A held ray that hits anything
        // other than layer 15 restarts the 2 s hold timer, and so does letting go.
        if (Input.GetMouseButton(0) && canHoldObstacle)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            // Both a hit on layer 15 and the stored Obstacle are needed for OnYesClick to have
            // something to destroy.
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.layer == 15)
            {
                Obstacle = hit.collider.gameObject;
                isTapped = true;
            }
            else
            {
                timer = 2f;
                isTapped = false;
            }
        }
        else
        {
            timer = 2f;
            isTapped = false;
        }
    }

    /// <summary>
    /// Shows the GameOver object after 2 s of scaled time, so it stalls while timeScale is 0.
    /// </summary>
    IEnumerator ShowGameOver()
    {
        yield return new WaitForSeconds(2f);
        GameOver.SetActive(true);
    }

    /// <summary>
    /// The delay is in scaled time, so it does not elapse while the popup has time paused.
    /// </summary>
    IEnumerator DisableFootsteps()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<AudioSource>().enabled = false;
    }

    /// <summary>
    /// Resumes time, destroys the object held when the popup opened, and advances the tutorial to
    /// Tap3.
    /// </summary>
    public void OnYesClick()
    {
        timer = 2f;
        isPopupShown = false;
        isTapped = false;
        Time.timeScale = 1;
        print("name" + Obstacle.name);
        Destroy(Obstacle);
        tmgr.EnableTap3();

        ObsPopup.SetActive(false);
    }

    /// <summary>
    /// Resumes time and hides the popup, leaving the held object in place for another 2 s hold.
    /// </summary>
    public void OnNoClick()
    {
        timer = 2f;
        isPopupShown = false;
        isTapped = false;
        Time.timeScale = 1;

        ObsPopup.SetActive(false);
    }

}
