// Stand-in for the iTween asset: a small replacement written from this project's calls.
// MoveTo and RotateTo move only the axes named, over scaled time, as a component of the object
// (so a tween waits while its object is inactive and ends with the scene). A new tween of the
// same kind on an object replaces the old one; speed takes precedence over time; a time of 0
// with no delay arrives at once; oncomplete is sent to oncompletetarget when the tween ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuint, easeOutElastic }
	public enum LoopType { none, loop }

	bool rotate, local, begun, loop;
	float delay, time, elapsed;
	Vector3 from, to;
	Hashtable args;

	/// <summary>Keys are read without regard to case.</summary>
	public static Hashtable Hash(params object[] keysAndValues)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < keysAndValues.Length; i += 2) h[keysAndValues[i]] = keysAndValues[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween old && old.rotate == rotate) old.Destroy();
		iTween t = target.AddComponent<iTween>();
		t.rotate = rotate;
		t.args = args;
		t.local = args["islocal"] is bool l && l;
		t.loop = args["looptype"] is LoopType lt && lt == LoopType.loop;
		t.delay = Number("delay", 0f);
		t.time = Number("time", 1f);
		if (t.delay <= 0f && t.time <= 0f && !args.ContainsKey("speed")) t.Update();

		float Number(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }
	}

	Vector3 Current
	{
		get
		{
			if (rotate) return (local ? transform.localRotation : transform.rotation).eulerAngles;
			return local ? transform.localPosition : transform.position;
		}
		set
		{
			if (rotate && local) transform.localRotation = Quaternion.Euler(value);
			else if (rotate) transform.rotation = Quaternion.Euler(value);
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Begin()
	{
		begun = true;
		from = to = Current;
		if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
		if (args.ContainsKey("speed")) time = Vector3.Distance(from, to) / Convert.ToSingle(args["speed"]);
	}

	void Update()
	{
		if (!begun)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
			Begin();
		}
		else elapsed += Time.deltaTime;
		float p = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
		Current = from + (to - from) * Ease(p);
		if (p < 1f) return;
		if (loop)
		{
			elapsed = 0f;
			return;
		}
		Destroy();
		if (args["oncomplete"] is string message)
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float p)
	{
		switch (args["easetype"] is EaseType e ? e : EaseType.linear)
		{
			case EaseType.easeInQuint: return p * p * p * p * p;
			case EaseType.easeOutElastic: return p >= 1f ? 1f : (float)(Math.Pow(2, -10 * p) * Math.Sin((p * 10 - 0.75) * 2 * Math.PI / 3) + 1);
			default: return p;
		}
	}
}
