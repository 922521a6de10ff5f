using UnityEngine;

public class BackgroundMoving : MonoBehaviour {
    public bool starMoving = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (starMoving)
        {
            transform.position += new Vector3(0, GameContainer.rockSpeed * Time.timeScale, 0);
        }
	}
}
