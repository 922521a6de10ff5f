using UnityEngine;

public class CameraShake : MonoBehaviour {
    public float duration = 0.5f;
    public float amount = 0.3f;
    private float shakeLeft;
    private Vector3 origin;

    // Moves this object about its place for a short time, then puts it back.
    public void Shake()
    {
        if (shakeLeft <= 0)
        {
            origin = transform.localPosition;
        }
        shakeLeft = duration;
    }

	// Update is called once per frame
	void Update () {
        if (shakeLeft <= 0)
            return;

        shakeLeft -= Time.deltaTime;
        if (shakeLeft > 0)
        {
            transform.localPosition = origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
        }
        else
        {
            transform.localPosition = origin;
        }
	}
}
