// Stand-in for the tween plug-ins' shared part: a value carried from a start to an end over a time, through the frame loop.
using System;
using UnityEngine;

internal sealed class TweenTrack {
	public GameObject target;
	public string kind;
	public float time, elapsed;
	public Func<float, float> curve = t => t;
	public Action<float> apply;
	public bool Advance(float deltaTime) {
		elapsed += deltaTime;
		float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
		if (target) apply(curve(t));
		return t >= 1 || !target;
	}
	public static Color GetColor(GameObject go) {
		if (go.GetComponents<SpriteRenderer>().Length > 0) return go.GetComponent<SpriteRenderer>().color;
		if (go.GetComponents<UnityEngine.UI.Graphic>().Length > 0) return go.GetComponent<UnityEngine.UI.Graphic>().color;
		return go.GetComponent<SpriteRenderer>().color;
	}
	public static void SetColor(GameObject go, Color c) {
		foreach (SpriteRenderer r in go.GetComponents<SpriteRenderer>()) r.color = c;
		foreach (UnityEngine.UI.Graphic g in go.GetComponents<UnityEngine.UI.Graphic>()) g.color = c;
	}
}
