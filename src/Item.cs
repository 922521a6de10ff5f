/*
 * A pickup that spins every frame according to its itemType. When the Player touches it, it
 * destroys itself, plays the pickup sound and adds a gem for type 0 or a coin for type 1; other
 * types add no score.
 */
using UnityEngine;

public class Item : MonoBehaviour {
    public int itemType = 1;
    private float angle;
	// Use this for initialization
	void Start () {
        if (itemType == 0)
        {
            transform.localEulerAngles = new Vector3(0f, 0, 0f);
        }
	}
	
	// Update is called once per frame
	void Update () {
        Rotation();
	}

    void Rotation()
    {
        // angle grows by 2 every frame for every type, but only type 3 reads it and sets its X
        // angle directly, so it reaches 90 degrees after 45 frames.
        angle += 2;
        if (itemType == 1)
        {
            // Adds 2 degrees each frame, so the spin speed depends on the frame rate.
            transform.Rotate(Vector3.up * 2, Space.World);
        }
        else if (itemType == 2)
        {
            transform.Rotate(Vector3.right * 2, Space.World);
        }
        else if (itemType == 3)
        {
            transform.localEulerAngles = new Vector3(angle, 0f, 0f);
        }
    }


    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player")
        {
            Destroy(this.gameObject);
            GameSound.PlayGetItemSound();
            if (itemType == 0)
            {
                ScoreCounter.GetGem();
            }
            else if (itemType == 1)
            {
                ScoreCounter.GetCoin();
            }
        }
    }
}
