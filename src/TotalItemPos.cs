/*
 * At start, rolls 0 to 2. On 0 or 1 it puts a line of coins on a random row of each floor from the
 * first up to a random index; on 2 it puts one diamond on a random floor.
 */
using UnityEngine;
using System.Collections.Generic;

public class TotalItemPos : MonoBehaviour {
    public List<FloorItemPos> floorItemList;

    private int randomChance;
	// Use this for initialization
	void Start () {
        randomChance = Random.Range(0, 3);
        if (randomChance < 2)
        {
            int maxCoin = Random.Range(0, floorItemList.Count);
            // The bound is inclusive, so at least one floor gets coins; maxCoin 2 fills floors 0,
            // 1 and 2.
            for (int i = 0; i <= maxCoin; i++)
            {
                floorItemList[i].SpawnItemRandomLine(GameContainer.coin);
            }
        }
        else if (randomChance == 2)
        {
            floorItemList[Random.Range(0, floorItemList.Count)].SpawnDiamond(GameContainer.diamond);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
