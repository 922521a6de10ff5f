/*
 * Trigger on a rock segment. When it meets a StoneSpawnPoint it creates the next rock once, stores
 * it in GameContainer and starts it moving; when it meets a Destroyer it removes its rock holder.
 */
using UnityEngine;

public class RockSpawner : MonoBehaviour {
    public GameObject rockHolder;
    /// <summary>
    /// Turned off after the first spawn, so each spawner adds at most one following rock.
    /// </summary>
    private bool canSpawn = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider coll)
    {

        if (coll.tag == "StoneSpawnPoint" && canSpawn)
        {
            if (coll.tag == "StoneSpawnPoint")
            {
                GameObject spawnRock = Instantiate(GameContainer.rockObj, transform.position, GameContainer.rockObj.transform.rotation) as GameObject;
                GameContainer.rock = spawnRock;
                BackgroundMoving back = spawnRock.GetComponent<BackgroundMoving>();
                GameContainer.SetRock(back);
                back.starMoving = true;
            }

            canSpawn = false;
        }

        if (coll.tag == "Destroyer")
        {
            Debug.Log("Collide Destroyer");
            // The holder is destroyed whether or not a rock was spawned.
            Destroy(rockHolder);
        }
    }
}
