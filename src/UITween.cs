using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// A named panel that shows by scaling up to one and hides by scaling down to zero in 0.3 s of
/// unscaled time, so that it works while the game is paused.
/// </summary>
public class UITween : MonoBehaviour {
	public string tweenName;

	static List<UITween> tweens = new List<UITween> ();

	void Awake () {
		tweens.Add (this);
	}

	static List<UITween> Named (string name) {
		tweens.RemoveAll (t => t == null);
		return tweens.FindAll (t => t.tweenName == name);
	}

	public static void ShowTween (string name) {
		foreach (UITween t in Named (name)) {
			t.Show ();
		}
	}

	public static void HideTween (string name) {
		foreach (UITween t in Named (name)) {
			t.To (Vector3.zero);
		}
	}

	public void Show () {
		To (Vector3.one);
	}

	void To (Vector3 scale) {
		DOTween.Kill (transform);
		transform.DOScale (scale, 0.3f).SetUpdate (true);
	}

	public void SetHide () {
		DOTween.Kill (transform);
		transform.localScale = Vector3.zero;
	}
}
