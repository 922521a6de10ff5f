using UnityEngine;

public class Rock : MonoBehaviour {
    public GameObject rockSpawnPoint;
	// Use this for initialization
	void Start () {
        Vector3 size = GetComponent<MeshFilter>().mesh.bounds.size;
        rockSpawnPoint.transform.localPosition = new Vector3(0f, 0f, size.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}




}
