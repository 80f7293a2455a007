using UnityEngine;

public class Teleport : MonoBehaviour {

    public GameObject destinationPoint;

    // Use this for initialization
    void Start () {
        // The destination is looked up by tag once. Every pad sends the player to the first object
        // found with that tag.
        destinationPoint = GameObject.FindWithTag("FloorCude");
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0, 0, 0.5f);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.position = destinationPoint.transform.position;
        }
       
    }
}
