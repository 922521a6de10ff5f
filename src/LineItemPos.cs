/*
 * Holds the spawn points of one row and creates prefab copies at them. Each copy becomes a child
 * of its point so it moves with the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineItemPos : MonoBehaviour {
    public List<Transform> itemPosList;

    public void SpawnItem(GameObject item)
    {
        // Places one copy at every point in the row.
        for (int i = 0; i < itemPosList.Count; i++)
        {
            GameObject spawnObj = Instantiate(item, itemPosList[i].position, Quaternion.identity) as GameObject;
            spawnObj.transform.parent = itemPosList[i].transform;
        }
    }

    public void SpawnDiamond(GameObject item)
    {
        // Always uses the fourth point, so the list needs at least four entries.
        GameObject spawnObj = Instantiate(item, itemPosList[3].position, Quaternion.identity) as GameObject;
        spawnObj.transform.parent = itemPosList[3].transform;
    }
}
