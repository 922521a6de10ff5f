/*
 * Raises difficulty from the current score every three seconds: each tier, applied once, sets rock
 * speed, stone spawn delay and accuracy, and 2D gravity, and scores above 300 also set the
 * stone-rock count.
 */
using UnityEngine;

public class GameSpawner : MonoBehaviour
{
    
    public StoneSpawner stoneSpawner;
    public StoneRockSpawner stoneRockSpawner;
    float lastUpdate;
    int level;
	// Use this for initialization
	void Start ()
    {
        // Resets shared speed and counters so a reloaded scene starts at the base level.
        level = 0;
        stoneSpawner.spawnDelay = 2f;
        GameContainer.stoneRockCount = 0;
        lastUpdate = Time.time;
        GameContainer.rockSpeed = -0.7f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Time.time - lastUpdate > 3)
        {
            lastUpdate = Time.time;
            UpdateLevel();
        }
	}
    
    void UpdateLevel()
    {
        // Above 600 nothing changes any more; between 300 and 600 the stone-rock count is set
        // before the tier checks below.
        if (ScoreCounter.score > 600) return;
        else if (ScoreCounter.score > 500) GameContainer.stoneRockCount = 5;
        else if (ScoreCounter.score > 300) GameContainer.stoneRockCount = 3;
        if (ScoreCounter.score > 500)
        {
            // The level guard applies each tier only once and never lowers it, e.g. a score of 260
            // sets level 2 once and later checks at 200 leave it.
            if (level < 3)
            {
                level = 3;
                GameContainer.rockSpeed = -2f;
                stoneSpawner.accuracy = 0;
                stoneSpawner.spawnDelay = 0.2f;
                Physics2D.gravity = new Vector2(0, -30);
            }
        }
        else if (ScoreCounter.score > 250)
        {
            if (level < 2)
            {
                level = 2;
                GameContainer.rockSpeed = -1.3f;
                stoneSpawner.spawnDelay = 0.5f;
                stoneSpawner.accuracy = 1;
                Physics2D.gravity = new Vector2(0, -25);
            }
        }
        else if (ScoreCounter.score > 100)
        {
            if (level < 1)
            {
                level = 1;
                GameContainer.rockSpeed = -0.9f;
                stoneSpawner.spawnDelay = 1f;
                stoneSpawner.accuracy = 2;

                Physics2D.gravity = new Vector2(0, -20);

            }

        }
        
        
    }

}
