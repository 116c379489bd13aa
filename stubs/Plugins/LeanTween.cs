// Stand-in for the LeanTween plug-in: tweens of position, rotation and colour, run by one hidden LeanTween object.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub names only eight ease types, while the LeanTween plug-in has many more, such as
/// easeInQuad and easeOutBounce.
/// </summary>
public enum LeanTweenType { linear, easeInOutQuad, easeOutCubic, easeInOutCubic, easeOutCirc, easeInOutCirc, easeOutExpo, easeSpring }

/// <summary>
/// The stub's LTDescr offers only setEase, while the plug-in's also has setDelay, setOnComplete and
/// other setters.
/// </summary>
public class LTDescr {
	internal TweenTrack track;
	public LTDescr setEase(LeanTweenType ease) {
		track.curve = Ease(ease);
		return this;
	}
	static Func<float, float> Ease(LeanTweenType ease) {
		switch (ease) {
			case LeanTweenType.easeInOutQuad: return t => t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
			case LeanTweenType.easeOutCubic: return t => 1 - (float)Math.Pow(1 - t, 3);
			case LeanTweenType.easeInOutCubic: return t => t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
			case LeanTweenType.easeOutCirc: return t => (float)Math.Sqrt(1 - Math.Pow(t - 1, 2));
			case LeanTweenType.easeInOutCirc: return t => t < 0.5f ? (1 - (float)Math.Sqrt(1 - Math.Pow(2 * t, 2))) / 2 : ((float)Math.Sqrt(1 - Math.Pow(-2 * t + 2, 2)) + 1) / 2;
			case LeanTweenType.easeOutExpo: return t => t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
			case LeanTweenType.easeSpring: return t => t >= 1 ? 1 : 1 - (float)(Math.Cos(t * Math.PI * 4) * Math.Exp(-6 * t));
			default: return t => t;
		}
	}
}

public class LeanTween : MonoBehaviour {
	static LeanTween runner;
	static readonly List<TweenTrack> tracks = new List<TweenTrack>();

	static LTDescr Add(GameObject target, float time, Action<float> apply) {
		if (!runner) { runner = new GameObject("~LeanTween").AddComponent<LeanTween>(); DontDestroyOnLoad(runner.gameObject); }
		TweenTrack track = new TweenTrack { target = target, time = time, apply = apply };
		tracks.Add(track);
		return new LTDescr { track = track };
	}
	static LTDescr Position(GameObject go, float time, Func<Vector3, float, Vector3> to) {
		Vector3 from = go.transform.position;
		return Add(go, time, t => go.transform.position = to(from, t));
	}
	static LTDescr LocalPosition(GameObject go, float time, Func<Vector3, float, Vector3> to) {
		Vector3 from = go.transform.localPosition;
		return Add(go, time, t => go.transform.localPosition = to(from, t));
	}

	public static LTDescr move(GameObject go, Vector3 to, float time) => Position(go, time, (f, t) => Vector3.Lerp(f, to, t));
	public static LTDescr moveX(GameObject go, float to, float time) => Position(go, time, (f, t) => new Vector3(Mathf.Lerp(f.x, to, t), f.y, f.z));
	public static LTDescr moveY(GameObject go, float to, float time) => Position(go, time, (f, t) => new Vector3(f.x, Mathf.Lerp(f.y, to, t), f.z));
	public static LTDescr moveZ(GameObject go, float to, float time) => Position(go, time, (f, t) => new Vector3(f.x, f.y, Mathf.Lerp(f.z, to, t)));
	public static LTDescr moveLocalX(GameObject go, float to, float time) => LocalPosition(go, time, (f, t) => new Vector3(Mathf.Lerp(f.x, to, t), f.y, f.z));
	public static LTDescr moveLocalY(GameObject go, float to, float time) => LocalPosition(go, time, (f, t) => new Vector3(f.x, Mathf.Lerp(f.y, to, t), f.z));
	public static LTDescr rotateY(GameObject go, float to, float time) {
		Vector3 from = go.transform.localEulerAngles;
		return Add(go, time, t => go.transform.localEulerAngles = new Vector3(from.x, Mathf.Lerp(from.y, to, t), from.z));
	}
	public static LTDescr color(GameObject go, Color to, float time) {
		Color from = TweenTrack.GetColor(go);
		return Add(go, time, t => TweenTrack.SetColor(go, Color.Lerp(from, to, t)));
	}
	public static void cancel(GameObject go) => tracks.RemoveAll(t => t.target == go);

	void Update() {
		foreach (TweenTrack track in tracks.ToArray()) if (track.Advance(Time.deltaTime)) tracks.Remove(track);
	}
}
