using UnityEngine;

public class DestroySection : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        // Stones are kept because they come back through the reused pool. Spawn points must also
        // survive.
        if (coll.tag != "RockSpawnPoint" 
            && coll.tag != "Stone")
        {
            Debug.Log("Destroy Section: "+coll.tag);
            Destroy(coll.gameObject);
        }
    }
}
