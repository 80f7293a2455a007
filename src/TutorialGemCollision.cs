/*
 * Plays the gem sound through the AudioSource on the object named Manager when a Player-tagged
 * object enters this trigger, then destroys this object's parent.
 */
using UnityEngine;

public class TutorialGemCollision : MonoBehaviour
{
    AudioSource arc;

    private bool isHit;
    public AudioClip gemHit;
    // Use this for initialization
    void Start()
    {
        arc = GameObject.Find("Manager").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player" && !isHit)
        {
            arc.PlayOneShot(gemHit);
            // isHit stops repeated entries during the 0.2 s before destruction from replaying the
            // sound.
            isHit = true;
            Destroy(gameObject.transform.parent.gameObject, 0.2f);
        }
    }
}
