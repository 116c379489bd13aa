// Stand-in for the iTween plug-in: each call adds an iTween component to its target that moves the named value over time.
using System;
using UnityEngine;

public class iTween : MonoBehaviour {
	TweenTrack track;

	/// <summary>
	/// Each tween eases out exponentially over its time and starts at once, like the plug-in's
	/// default; its other ease types, delays and callbacks are not offered here.
	/// </summary>
	static void Add(GameObject target, string kind, float time, Action<float> apply, Func<float, float> curve = null) {
		foreach (iTween old in target.GetComponents<iTween>()) if (old.track != null && old.track.kind == kind) Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.track = new TweenTrack { target = target, kind = kind, time = time, apply = apply, curve = curve ?? EaseOutExpo };
	}
	static float EaseOutExpo(float t) => t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
	static float Punch(float t) => t >= 1 ? 0 : (float)(Math.Sin(t * Math.PI * 6) * (1 - t));

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		Vector3 from = target.transform.position;
		Add(target, "move", time, t => target.transform.position = Vector3.Lerp(from, position, t));
	}
	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		Vector3 from = target.transform.localScale;
		Add(target, "scale", time, t => target.transform.localScale = Vector3.Lerp(from, scale, t));
	}
	public static void ColorTo(GameObject target, Color color, float time) {
		Color from = TweenTrack.GetColor(target);
		Add(target, "color", time, t => TweenTrack.SetColor(target, Color.Lerp(from, color, t)));
	}
	public static void ColorFrom(GameObject target, Color color, float time) {
		Color to = TweenTrack.GetColor(target);
		TweenTrack.SetColor(target, color);
		Add(target, "color", time, t => TweenTrack.SetColor(target, Color.Lerp(color, to, t)));
	}
	public static void AudioTo(GameObject target, float volume, float pitch, float time) {
		AudioSource source = target.GetComponent<AudioSource>();
		float fromVolume = source.volume, fromPitch = source.pitch;
		Add(target, "audio", time, t => { source.volume = Mathf.Lerp(fromVolume, volume, t); source.pitch = Mathf.Lerp(fromPitch, pitch, t); });
	}
	public static void PunchScale(GameObject target, Vector3 amount, float time) {
		Vector3 from = target.transform.localScale;
		Add(target, "punchscale", time, t => target.transform.localScale = from + amount * t, Punch);
	}
	public static void PunchPosition(GameObject target, Vector3 amount, float time) {
		Vector3 from = target.transform.localPosition;
		Add(target, "punchposition", time, t => target.transform.localPosition = from + amount * t, Punch);
	}
	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	void Update() {
		if (track != null && track.Advance(Time.deltaTime)) { track = null; Destroy(this); }
	}
}
