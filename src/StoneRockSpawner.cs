/*
 * At start, places GameContainer.stoneRockCount stone rocks at different random spawn positions.
 * Each one becomes a child of this object with a random uniform scale from 0.08 to 0.1.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoneRockSpawner : MonoBehaviour {
    public List<GameObject> spawnPos;
    private float randomSize;
    private int randomPos;
	// Use this for initialization
	void Start () {
        Debug.Log("Spawn Count: " + GameContainer.stoneRockCount);
	    // If the count is larger than the number of positions, later passes find the list empty
	    // and spawn nothing.
	    for(int i = 0; i < GameContainer.stoneRockCount; i++)
        {
            if (spawnPos.Count > 0)
            {
                randomPos = Random.Range(0, spawnPos.Count);
                if (GameContainer.stoneRock != null)
                {
                    GameObject stoneRock = Instantiate(GameContainer.stoneRock, spawnPos[randomPos].transform.position, spawnPos[randomPos].transform.rotation) as GameObject;
                    randomSize = Random.Range(0.08f, 0.1f);
                    stoneRock.transform.parent = this.transform;
                    stoneRock.transform.localScale = new Vector3(randomSize, randomSize, randomSize);


                    // Removing the used position keeps positions unique; 5 positions and a count
                    // of 3 leave 2 unused.
                    spawnPos.Remove(spawnPos[randomPos]);
                }
            }
        }
	}



	// Update is called once per frame
	void Update () {
	
	}
}
