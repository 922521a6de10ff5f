/*
 * A pooled falling stone. Once activated, it counts ten seconds from starTime and then returns
 * itself to GameContainer's stone pool; every collision plays its hit sound.
 */
using UnityEngine;

public class Stone : MonoBehaviour {

    public float starTime;
    public AudioClip stoneColl;
    public bool isActive = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // StoneSpawner sets isActive and starTime when it takes the stone from the pool.
        if (isActive && Time.time - starTime > 10f)
        {
            PushToBundle();
            isActive = false;
        }
	}

    void PushToBundle()
    {
        GameContainer.PushToStoneBundle(this);
    }

    void OnCollisionEnter(Collision coll)
    {
        audio.PlayOneShot(stoneColl);
    }
    void OnTriggerEnter(Collider coll)
    {
    }
}
