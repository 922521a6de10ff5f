// Stand-in for the iTween package, written from its callers here: MoveTo and RotateTo tween an
// object's position or rotation linearly on scaled time ("path" follows the points in turn; a time
// of 0 sets it at once), then send "oncomplete" to the object. iTweenPath keeps named paths.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Vector3[] _points;
	bool _rotate;
	float _time, _elapsed;
	string _oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }

	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._rotate = rotate;
		tween._time = args.ContainsKey("time") ? (float)args["time"] : 1f;
		tween._oncomplete = (string)args["oncomplete"];
		Vector3 from = rotate ? target.transform.localEulerAngles : target.transform.position;
		tween._points = args.ContainsKey("path") ? (Vector3[])args["path"] : new[] { from, (Vector3)args[rotate ? "rotation" : "position"] };
		if (tween._time <= 0f) tween.Apply(1f);
	}

	void Update()
	{
		_elapsed += Time.deltaTime;
		Apply(_elapsed / _time);
	}

	void Apply(float t)
	{
		if (t > 1f) t = 1f;
		// Segments are straight here; iTween runs a curved spline through a path's points and
		// eases out by default rather than linearly.
		float along = t * (_points.Length - 1);
		int i = System.Math.Min((int)along, _points.Length - 2);
		Vector3 value = Vector3.Lerp(_points[i], _points[i + 1], along - i);
		if (_rotate) transform.localEulerAngles = value;
		else transform.position = value;
		if (t < 1f) return;
		DestroyImmediate(this);
		if (_oncomplete != null) gameObject.SendMessage(_oncomplete);
	}
}

public class iTweenPath : MonoBehaviour
{
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void Awake()
	{
		paths[pathName] = this;
	}

	public static Vector3[] GetPath(string requestedName)
	{
		// An unknown name throws KeyNotFoundException here, where iTweenPath logs the name and
		// returns null.
		return paths[requestedName].nodes.ToArray();
	}
}
