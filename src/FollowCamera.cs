/*
 * At start, flies the camera along the path named CameraPath for six seconds while it faces a
 * fixed point, then turns it to a set angle and clears the stored paths.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
    public GameObject camTarget;
    public GameObject target;
    public bool isFollow = false;
    
	// Use this for initialization
	void Start () {
        // The point the camera faces for the whole flight.
        Vector3 startSpot = new Vector3(0f, 51f, -16f);
        this.gameObject.transform.position = iTweenPath.GetPath("CameraPath")[0];
        iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("CameraPath"), "time", 6f, "easetype", iTween.EaseType.linear, "looktarget", startSpot, "oncomplete", "FocusStick"));
	}


    void FocusStick()
    {
        
        iTween.RotateTo(this.gameObject, new Vector3(-5f, 180f, 0f), 1f);
        iTweenPath.paths.Remove("CameraPath");
        // Clear removes every stored path from the shared table, not only CameraPath.
        iTweenPath.paths.Clear();
    }



    public void ReBalance()
    {
    }

	// Update is called once per frame
	void Update () {
        
	}
}
