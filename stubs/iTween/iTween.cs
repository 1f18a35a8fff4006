// Stands in for iTween (no package serves it): a small working tween. MoveTo, ScaleTo and FadeTo
// add an iTween component to the object; driven by the engine's frame Update (Time.deltaTime) it
// waits "delay", then moves ("position", world or "islocal"), scales ("scale") or fades ("alpha",
// the object and its children) over "time" with "easetype", and finally sends "oncomplete" to
// "oncompletetarget" (default: the object) with "oncompleteparams". When a tween starts it stops
// the running tween of the same kind on its object; Stop ends all tweens of an object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInCubic, easeOutCubic, easeInQuint, easeOutQuint, easeOutExpo, easeInBack, easeOutBack }

	enum Kind { Move, Scale, Fade }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	bool islocal, running, stopped;
	Vector3 fromVector, toVector;
	float fromAlpha, toAlpha;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, Kind.Move, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Add(target, Kind.Scale, args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Add(target, Kind.Fade, args);
		for (int i = 0; i < target.transform.childCount; i++)
			FadeTo(target.transform.GetChild(i).gameObject, args);
	}

	public static void Stop(GameObject target)
	{
		foreach (var tween in target.GetComponentsInChildren<iTween>(true))
			if (tween.gameObject == target)
				tween.Dispose();
	}

	static void Add(GameObject target, Kind kind, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("easetype")) tween.easeType = (EaseType)args["easetype"];
		tween.islocal = args["islocal"] is bool && (bool)args["islocal"];
	}

	void Update()
	{
		if (stopped)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!running)
			Begin();
		float t = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		Apply(t < 1f ? Ease(easeType, t) : 1f);
		if (t >= 1f)
			Complete();
	}

	// Reads the start values when the delay is over, as iTween does.
	void Begin()
	{
		running = true;
		foreach (var other in GetComponentsInChildren<iTween>(true))
			if (other != this && other.gameObject == gameObject && other.kind == kind && other.running)
				other.Dispose();
		switch (kind)
		{
			case Kind.Move:
				fromVector = islocal ? transform.localPosition : transform.position;
				toVector = (Vector3)args["position"];
				break;
			case Kind.Scale:
				fromVector = transform.localScale;
				toVector = (Vector3)args["scale"];
				break;
			case Kind.Fade:
				toAlpha = Convert.ToSingle(args["alpha"]);
				fromAlpha = GetAlpha();
				break;
		}
	}

	void Apply(float f)
	{
		switch (kind)
		{
			case Kind.Move:
				if (islocal)
					transform.localPosition = Vector3.LerpUnclamped(fromVector, toVector, f);
				else
					transform.position = Vector3.LerpUnclamped(fromVector, toVector, f);
				break;
			case Kind.Scale:
				transform.localScale = Vector3.LerpUnclamped(fromVector, toVector, f);
				break;
			case Kind.Fade:
				SetAlpha(fromAlpha + (toAlpha - fromAlpha) * f);
				break;
		}
	}

	void Complete()
	{
		Dispose();
		var method = args["oncomplete"] as string;
		if (method == null)
			return;
		var target = args["oncompletetarget"] as GameObject ?? gameObject;
		target.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		stopped = true;
		Destroy(this);
	}

	float GetAlpha()
	{
		var sprite = GetComponent<SpriteRenderer>();
		if (sprite != null)
			return sprite.color.a;
		var r = GetComponent<Renderer>();
		return r != null ? r.material.color.a : toAlpha;
	}

	void SetAlpha(float alpha)
	{
		var sprite = GetComponent<SpriteRenderer>();
		if (sprite != null)
		{
			var c = sprite.color;
			c.a = alpha;
			sprite.color = c;
			return;
		}
		var r = GetComponent<Renderer>();
		if (r != null)
		{
			var c = r.material.color;
			c.a = alpha;
			r.material.color = c;
		}
	}

	// iTween's easing curves for the types the game uses; t runs from 0 to 1.
	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.spring:
				return (float)((Math.Sin(t * Math.PI * (0.2f + 2.5f * t * t * t)) * Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t)));
			case EaseType.easeInCubic:
				return t * t * t;
			case EaseType.easeOutCubic:
				t -= 1f;
				return t * t * t + 1f;
			case EaseType.easeInQuint:
				return t * t * t * t * t;
			case EaseType.easeOutQuint:
				t -= 1f;
				return t * t * t * t * t + 1f;
			case EaseType.easeOutExpo:
				return (float)(1 - Math.Pow(2, -10 * t));
			case EaseType.easeInBack:
				return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
			default:
				return t;
		}
	}
}
