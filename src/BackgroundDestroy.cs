using UnityEngine;

public class BackgroundDestroy : MonoBehaviour {
    public GameObject destroyObj;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider coll)
    {
        Debug.Log("Destroy Background");
        Destroy(destroyObj);
    }
}
