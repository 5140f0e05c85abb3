// Stands in for iTween, the tweening library the game's scripts call through iTween.MoveTo,
// ScaleTo, Hash, Stop and EaseType. Written from those calls: each MoveTo/ScaleTo puts an iTween
// component on the object, whose Update moves it to a position or along a path (at a time or a
// speed), or scales it, with delay, ease and loop, and sends the named onupdate/oncomplete messages.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine, easeOutBack }

	Hashtable args;
	bool scaling, loop, started;
	float time, delay, passed;
	LeanTweenType ease = LeanTweenType.linear;
	Vector3[] points;                    // from the start point on
	float[] lengths;                     // distance from the start to each point

	/// <summary>Keys and values in turn; keys are read without regard to case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { t.enabled = false; Destroy(t); }
	}

	static void Launch(GameObject target, Hashtable args, bool scaling)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.scaling = scaling;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.loop = args.ContainsKey("looptype") && args["looptype"].ToString() == "loop";
		object e = args["easetype"];
		if (e != null) t.ease = (LeanTweenType)Enum.Parse(typeof(LeanTweenType), e.ToString());
	}

	void Begin()
	{
		Vector3 current = scaling ? transform.localScale : transform.position;
		Vector3[] path = args["path"] as Vector3[];
		if (path == null) path = new[] { (Vector3)args[scaling ? "scale" : "position"] };
		points = new Vector3[path.Length + 1];
		points[0] = current;
		path.CopyTo(points, 1);
		lengths = new float[points.Length];
		for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		float total = lengths[lengths.Length - 1];
		time = args.ContainsKey("speed") ? total / Convert.ToSingle(args["speed"]) : args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		passed = 0f;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
		if (!started) { started = true; Begin(); }
		passed += dt;
		float t = time > 0f ? Mathf.Min(passed / time, 1f) : 1f;
		Vector3 v = PointAt(LeanTween.Ease(ease, t) * lengths[lengths.Length - 1]);
		if (scaling) transform.localScale = v; else transform.position = v;
		Send("onupdate", "onupdatetarget", null);
		if (t < 1f) return;
		if (loop) { Begin(); return; }
		enabled = false;
		Destroy(this);
		Send("oncomplete", "oncompletetarget", args["oncompleteparams"]);
	}

	Vector3 PointAt(float distance)
	{
		for (int i = 1; i < points.Length; i++)
		{
			if (distance <= lengths[i] || i == points.Length - 1)
			{
				float seg = lengths[i] - lengths[i - 1];
				return seg > 0f ? points[i - 1] + (points[i] - points[i - 1]) * ((distance - lengths[i - 1]) / seg) : points[i];
			}
		}
		return points[0];
	}

	void Send(string key, string targetKey, object param)
	{
		string method = args[key] as string;
		if (method == null) return;
		GameObject target = args[targetKey] as GameObject ?? gameObject;
		if (param == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}
}
