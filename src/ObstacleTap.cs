/*
 * While a collider stays in the trigger, this object's layer changes based on the other's layer
 * (17 gives 0, 9 gives 15); a Player-tagged object instead triggers the Manager's game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObstacleTap : MonoBehaviour {
	
	GameManager gm;

	// Use this for initialization
	void Start () {
		gm = GameObject.Find ("Manager").GetComponent<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
    }

    void OnTriggerStay(Collider coll)
    {
        if (coll.gameObject.layer == 17)
        {
            gameObject.layer = 0;
        }
        else if (coll.gameObject.layer == 9)
        {
            gameObject.layer = 15;
        }
        else if (coll.gameObject.tag == "Player")
        {
            coll.gameObject.SetActive(true);
			gm.ShowGameOver ();
        }

    }
    
}
