/*
 * Forwards spawn requests to one of its LineItemPos rows: a chosen row, a random row filled with
 * items, or a random row that gets a single diamond.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloorItemPos : MonoBehaviour {
    public List<LineItemPos> lineItemList;
    
	// Use this for initialization
	void Start () {
	
	}

    public void SpawnItemAtLine(int lineIndex, GameObject item)
    {
        // An index past the end of the list is skipped and nothing is spawned.
        if (lineIndex < lineItemList.Count)
        {
            lineItemList[lineIndex].SpawnItem(item);
        }
    }

    public void SpawnItemRandomLine(GameObject item)
    {
        // Integer Random.Range excludes the upper bound, so with 3 rows the result is 0, 1 or 2.
        int randomLine = Random.Range(0, lineItemList.Count);
        lineItemList[randomLine].SpawnItem(item);
    }

    public void SpawnDiamond(GameObject item)
    {
        int randomLine = Random.Range(0, lineItemList.Count);
        lineItemList[randomLine].SpawnDiamond(item);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
