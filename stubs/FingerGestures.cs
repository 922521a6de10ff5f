// Stand-in for the FingerGestures package: a component that watches the touches and, on a swipe
// (a touch that moves far enough and ends), sends "OnSwipe" with a SwipeGesture to its own object.
using UnityEngine;

public class SwipeGesture
{
	// The touch's movement from where it began to where it ended, in pixels.
	public Vector2 Move { get; internal set; }
}

public class FingerGestures : MonoBehaviour
{
	public float minDistance = 50f;
	Vector2 _start;

	void Update()
	{
		if (Input.touchCount == 0) return;
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began) _start = touch.position;
		Vector2 move = touch.position - _start;
		if (touch.phase == TouchPhase.Ended && move.magnitude >= minDistance)
		{
			gameObject.SendMessage("OnSwipe", new SwipeGesture { Move = move });
		}
	}
}
