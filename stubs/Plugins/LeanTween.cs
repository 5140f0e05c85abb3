// Stands in for LeanTween (LeanTween, LTDescr, LTRect, LeanTweenType), the tweening library the
// game's scripts call. Written from those calls: a tween takes its start value when its delay is
// over and interpolates to the end value over the engine's frames. A hidden object, kept across
// scene loads, advances every tween by Time.deltaTime in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This enum has fewer members than LeanTween's own, which also has easings such as in-out cubic,
/// in-out quart, in-out circ and in-out bounce, so code that names one of those will not compile
/// against this stub.
/// </summary>
public enum LeanTweenType
{
	notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic,
	easeInQuart, easeOutQuart, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo,
	easeInOutExpo, easeInCirc, easeOutCirc, easeInBounce, easeOutBounce, easeInBack, easeOutBack,
	easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, easeSpring, punch, animationCurve
}

/// <summary>A screen rectangle drawn by OnGUI code, whose alpha can be tweened.</summary>
public class LTRect
{
	public Rect rect;
	public float alpha;
	public float rotation;

	public LTRect(float x, float y, float width, float height) : this(x, y, width, height, 1f, 0f) { }

	public LTRect(float x, float y, float width, float height, float alpha, float rotation)
	{
		rect = new Rect(x, y, width, height);
		this.alpha = alpha;
		this.rotation = rotation;
	}
}

/// <summary>One tween; its setters chain.</summary>
public class LTDescr
{
	public int id;
	internal GameObject target;
	internal bool hasTarget;             // false for an LTRect tween
	internal float time, delay, passed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action start;               // takes the start value
	internal Action<float> apply;        // sets the eased ratio (0 start, 1 end)
	internal float from = 0f, to = 1f;   // onUpdate gets from + (to - from) * ratio
	internal bool started, paused, reversed, pingPong, repeatSet, done;
	internal int legs = 1;               // legs still to play, -1 for ever
	internal Action onComplete;
	internal Action<object> onCompleteObject;
	internal object onCompleteParam;
	internal Action<float> onUpdate;

	public LTDescr setDelay(float d) { delay = d; return this; }
	public LTDescr setEase(LeanTweenType e) { ease = e; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; if (!repeatSet) legs = -1; return this; }
	public LTDescr setLoopClamp() { pingPong = false; if (!repeatSet) legs = -1; return this; }
	/// <summary>Plays n legs (a ping-pong leg goes one way); a negative n plays for ever.</summary>
	public LTDescr setRepeat(int n) { repeatSet = true; legs = n < 0 ? -1 : Math.Max(n, 1); return this; }
	public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
	/// <summary>The optional parameter also makes a parameterless `delegate { }` pick the Action overload.</summary>
	public LTDescr setOnComplete(Action<object> a, object param = null) { onCompleteObject = a; if (param != null) onCompleteParam = param; return this; }
	public LTDescr setOnCompleteParam(object p) { onCompleteParam = p; return this; }
	public LTDescr setOnUpdate(Action<float> a) { onUpdate = a; return this; }
	public LTDescr pause() { paused = true; return this; }
	public LTDescr resume() { paused = false; return this; }

	/// <summary>Advances by dt seconds; true once the tween is over.</summary>
	internal bool Step(float dt)
	{
		if (hasTarget && target == null) return true;
		if (paused) return false;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f) return false;
			dt = -delay;
			delay = 0f;
		}
		if (!started) { started = true; if (start != null) start(); }
		passed += dt;
		float t = time > 0f ? Mathf.Min(passed / time, 1f) : 1f;
		float e = LeanTween.Ease(ease, reversed ? 1f - t : t);
		apply(e);
		if (onUpdate != null) onUpdate(from + (to - from) * e);
		if (t < 1f) return false;
		if (legs > 0 && --legs == 0) return true;
		passed = time > 0f ? passed - time : 0f;
		if (pingPong) reversed = !reversed;
		return false;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static int lastId;
	static GameObject holder;            // carries the runner

	public static LTDescr move(GameObject go, Vector3 to, float time) { Transform tr = go.transform; return V3(go, time, () => tr.position, v => tr.position = v, to); }
	/// <summary>A 2D destination keeps the object's depth.</summary>
	public static LTDescr move(GameObject go, Vector2 to, float time) { Transform tr = go.transform; return V3(go, time, () => tr.position, v => tr.position = new Vector3(v.x, v.y, tr.position.z), to); }
	public static LTDescr move(RectTransform rt, Vector3 to, float time) { return V3(rt.gameObject, time, () => rt.anchoredPosition3D, v => rt.anchoredPosition3D = v, to); }
	public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { Transform tr = go.transform; return V3(go, time, () => tr.localPosition, v => tr.localPosition = v, to); }
	public static LTDescr moveX(GameObject go, float to, float time) { Transform tr = go.transform; return F(go, time, false, () => tr.position.x, x => { Vector3 p = tr.position; p.x = x; tr.position = p; }, to); }
	public static LTDescr moveY(GameObject go, float to, float time) { Transform tr = go.transform; return F(go, time, false, () => tr.position.y, y => { Vector3 p = tr.position; p.y = y; tr.position = p; }, to); }
	public static LTDescr moveLocalX(GameObject go, float to, float time) { Transform tr = go.transform; return F(go, time, false, () => tr.localPosition.x, x => { Vector3 p = tr.localPosition; p.x = x; tr.localPosition = p; }, to); }
	public static LTDescr moveLocalY(GameObject go, float to, float time) { Transform tr = go.transform; return F(go, time, false, () => tr.localPosition.y, y => { Vector3 p = tr.localPosition; p.y = y; tr.localPosition = p; }, to); }

	public static LTDescr scale(GameObject go, Vector3 to, float time) { Transform tr = go.transform; return V3(go, time, () => tr.localScale, v => tr.localScale = v, to); }
	public static LTDescr scale(RectTransform rt, Vector3 to, float time) { return V3(rt.gameObject, time, () => rt.localScale, v => rt.localScale = v, to); }
	public static LTDescr scaleX(GameObject go, float to, float time) { Transform tr = go.transform; return F(go, time, false, () => tr.localScale.x, x => { Vector3 s = tr.localScale; s.x = x; tr.localScale = s; }, to); }
	public static LTDescr scaleY(GameObject go, float to, float time) { Transform tr = go.transform; return F(go, time, false, () => tr.localScale.y, y => { Vector3 s = tr.localScale; s.y = y; tr.localScale = s; }, to); }

	// Euler rotations turn the short way to each target angle.
	public static LTDescr rotate(GameObject go, Vector3 to, float time) { Transform tr = go.transform; return Euler(go, time, () => tr.eulerAngles, v => tr.eulerAngles = v, to); }
	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) { Transform tr = go.transform; return Euler(go, time, () => tr.localEulerAngles, v => tr.localEulerAngles = v, to); }
	public static LTDescr rotateY(GameObject go, float to, float time) { Transform tr = go.transform; return F(go, time, true, () => tr.localEulerAngles.y, y => { Vector3 a = tr.localEulerAngles; a.y = y; tr.localEulerAngles = a; }, to); }
	public static LTDescr rotateZ(GameObject go, float to, float time) { Transform tr = go.transform; return F(go, time, true, () => tr.localEulerAngles.z, z => { Vector3 a = tr.localEulerAngles; a.z = z; tr.localEulerAngles = a; }, to); }
	/// <summary>Turns by the given degrees (whole turns included) about the axis through the object.</summary>
	public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time)
	{
		Transform tr = go.transform; Quaternion from = Quaternion.identity;
		return Add(go, time, () => from = tr.rotation, e => tr.rotation = Quaternion.AngleAxis(degrees * e, axis) * from);
	}
	public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float degrees, float time)
	{
		Transform tr = go.transform; Quaternion from = Quaternion.identity;
		return Add(go, time, () => from = tr.localRotation, e => tr.localRotation = from * Quaternion.AngleAxis(degrees * e, axis));
	}

	public static LTDescr alpha(GameObject go, float to, float time) { return F(go, time, false, () => GetAlpha(go), a => SetAlpha(go, a), to); }
	public static LTDescr alpha(RectTransform rt, float to, float time) { return alpha(rt.gameObject, to, time); }
	public static LTDescr alpha(LTRect r, float to, float time) { return F(null, time, false, () => r.alpha, a => r.alpha = a, to); }

	/// <summary>Tweens a plain number; onUpdate (or the callback) receives it each frame.</summary>
	public static LTDescr value(GameObject go, float from, float to, float time)
	{
		LTDescr d = Add(go, time, null, e => { });
		d.from = from; d.to = to;
		return d;
	}
	public static LTDescr value(GameObject go, Action<float> callback, float from, float to, float time) { return value(go, from, to, time).setOnUpdate(callback); }

	public static void cancel(GameObject go)
	{
		foreach (LTDescr d in tweens.ToArray()) if (d.hasTarget && ReferenceEquals(d.target, go)) Remove(d);
	}
	public static void cancel(int id)
	{
		foreach (LTDescr d in tweens.ToArray()) if (d.id == id) Remove(d);
	}
	public static bool isTweening(GameObject go) { return tweens.Exists(d => d.hasTarget && ReferenceEquals(d.target, go)); }
	public static void pause(int id) { foreach (LTDescr d in tweens) if (d.id == id) d.pause(); }

	static LTDescr V3(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
	{
		Vector3 from = Vector3.zero;
		return Add(go, time, () => from = get(), e => set(from + (to - from) * e));
	}

	static LTDescr F(GameObject go, float time, bool angle, Func<float> get, Action<float> set, float to)
	{
		float from = 0f, end = to;
		return Add(go, time, () => { from = get(); if (angle) end = from + DeltaAngle(from, to); }, e => set(from + (end - from) * e));
	}

	static LTDescr Euler(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
	{
		Vector3 from = Vector3.zero, end = to;
		return Add(go, time, () =>
		{
			from = get();
			end = new Vector3(from.x + DeltaAngle(from.x, to.x), from.y + DeltaAngle(from.y, to.y), from.z + DeltaAngle(from.z, to.z));
		}, e => set(from + (end - from) * e));
	}

	static float DeltaAngle(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	static LTDescr Add(GameObject go, float time, Action start, Action<float> apply)
	{
		if (holder == null)
		{
			holder = new GameObject("~LeanTween");
			holder.AddComponent<LeanTweenRunner>();
			UnityEngine.Object.DontDestroyOnLoad(holder);
		}
		LTDescr d = new LTDescr { id = ++lastId, target = go, hasTarget = !ReferenceEquals(go, null), time = time, start = start, apply = apply };
		tweens.Add(d);
		return d;
	}

	static void Remove(LTDescr d) { d.done = true; tweens.Remove(d); }

	/// <summary>One frame: advances every tween and calls the callbacks of those that ended.</summary>
	internal static void Update(float dt)
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.done || !d.Step(dt)) continue;
			Remove(d);
			if (d.hasTarget && d.target == null) continue;
			if (d.onComplete != null) d.onComplete();
			if (d.onCompleteObject != null) d.onCompleteObject(d.onCompleteParam);
		}
	}

	static float GetAlpha(GameObject go)
	{
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if (sr != null) return sr.color.a;
		UnityEngine.UI.Graphic g = go.GetComponent<UnityEngine.UI.Graphic>();
		if (g != null) return g.color.a;
		CanvasGroup cg = go.GetComponent<CanvasGroup>();
		if (cg != null) return cg.alpha;
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm != null) return tm.color.a;
		Renderer r = go.GetComponent<Renderer>();
		return r != null ? r.material.color.a : 1f;
	}

	static void SetAlpha(GameObject go, float a)
	{
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if (sr != null) { Color c = sr.color; c.a = a; sr.color = c; return; }
		UnityEngine.UI.Graphic g = go.GetComponent<UnityEngine.UI.Graphic>();
		if (g != null) { Color c = g.color; c.a = a; g.color = c; return; }
		CanvasGroup cg = go.GetComponent<CanvasGroup>();
		if (cg != null) { cg.alpha = a; return; }
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm != null) { Color c = tm.color; c.a = a; tm.color = c; return; }
		Renderer r = go.GetComponent<Renderer>();
		if (r != null) { Color c = r.material.color; c.a = a; r.material.color = c; }
	}

	/// <summary>The eased ratio for a linear ratio t in 0..1 (may overshoot in between).</summary>
	internal static float Ease(LeanTweenType type, float t)
	{
		const float s = 1.70158f;
		float u = 1f - t;
		switch (type)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return 1f - u * u;
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: return 1f - u * u * u;
			case LeanTweenType.easeInQuart: return t * t * t * t;
			case LeanTweenType.easeOutQuart: return 1f - u * u * u * u;
			case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case LeanTweenType.easeInOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
			case LeanTweenType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case LeanTweenType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case LeanTweenType.easeOutCirc: return Mathf.Sqrt(1f - u * u);
			case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
			case LeanTweenType.easeOutBack: return 1f - u * u * ((s + 1f) * u - s);
			case LeanTweenType.easeOutBounce: return Bounce(t);
			case LeanTweenType.easeInBounce: return 1f - Bounce(u);
			case LeanTweenType.easeOutElastic: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t) * Mathf.Cos(t * 6f * Mathf.PI);
			case LeanTweenType.easeInElastic: return 1f - Ease(LeanTweenType.easeOutElastic, u);
			case LeanTweenType.easeInOutExpo: return InOut(LeanTweenType.easeInExpo, LeanTweenType.easeOutExpo, t);
			case LeanTweenType.easeInOutBack: return InOut(LeanTweenType.easeInBack, LeanTweenType.easeOutBack, t);
			case LeanTweenType.easeInOutElastic: return InOut(LeanTweenType.easeInElastic, LeanTweenType.easeOutElastic, t);
			// In LeanTween, punch goes out and comes back, ending at the start value. Here punch
			// shares the spring formula, which ends at 1 (cos 2.5π is 0), so a punch tween here
			// stays at its end value.
			case LeanTweenType.easeSpring:
			case LeanTweenType.punch: return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * u * u;
			// LeanTween plays animationCurve by a curve given to setEase. This stub has no such
			// setter, so animationCurve, notUsed and the in-out easings not handled above all play
			// linearly here.
			default: return t;
		}
	}

	static float InOut(LeanTweenType easeIn, LeanTweenType easeOut, float t)
	{
		return t < 0.5f ? Ease(easeIn, 2f * t) / 2f : 0.5f + Ease(easeOut, 2f * t - 1f) / 2f;
	}

	static float Bounce(float t)
	{
		const float k = 7.5625f, w = 2.75f;
		if (t < 1f / w) return k * t * t;
		if (t < 2f / w) { t -= 1.5f / w; return k * t * t + 0.75f; }
		if (t < 2.5f / w) { t -= 2.25f / w; return k * t * t + 0.9375f; }
		t -= 2.625f / w; return k * t * t + 0.984375f;
	}
}

/// <summary>The hidden object's script: advances the tweens once a frame.</summary>
class LeanTweenRunner : MonoBehaviour
{
	void Update() { LeanTween.Update(Time.deltaTime); }
}
