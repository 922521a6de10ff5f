/*
 * Every spawnDelay seconds, takes a stone from GameContainer's pool and drops it at a random spawn
 * point with a random scale from 0.1 to 0.2. It clears the stone's velocity and starts its
 * lifetime.
 */
using UnityEngine;

public class StoneSpawner : MonoBehaviour {

    public GameObject[] spawnPoint;
    private float spawnTime;
    public float spawnDelay = 2f;
    private float randomSize;
    private int randomPos;
    public int accuracy = 3;
    private int critical = 0;
    private Stone stone;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
	    if(Time.time - spawnTime > spawnDelay)
        {
            // Once critical reaches accuracy, the next stone must use point 0 and the counter
            // restarts. With accuracy 3, the 4th, 7th, 10th and later spawns use point 0.
            if (critical >= accuracy)
            {
                randomPos = 0;
                critical = 0;
            }
            else
                randomPos = Random.Range(0, spawnPoint.Length);
            randomSize = Random.Range(0.1f, 0.2f);
            stone = GameContainer.GetStoneFromBundle();

            // With an empty pool nothing happens and spawnTime is not reset, so it tries again
            // every frame until a stone returns.
            if (stone != null)
            {
                stone.rigidbody.velocity = Vector3.zero;
                stone.transform.localScale = new Vector3(randomSize, randomSize, randomSize);
                stone.transform.position = spawnPoint[randomPos].transform.position;
                stone.starTime = Time.time;
                stone.isActive = true;
                spawnTime = Time.time;
                critical++;
            }

        }
	}
}
