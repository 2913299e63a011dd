// Replacement for the DOTween package (DG.Tweening): a small tween engine, ticked by the Update of a
// hidden object that is kept across scene loads. Every tween runs linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback ();
	public enum Ease { Linear }
	/// <summary>
	/// Only Restart exists, and SetLoops ignores the loop type; DOTween itself also offers Yoyo and
	/// Incremental loops.
	/// </summary>
	public enum LoopType { Restart }

	public class Tween {
		internal object id, target;
		internal bool unscaled, killed;
		internal TweenCallback onComplete;
		internal float duration, elapsed;
		internal int loops = 1, done;
		internal Func<Action<float>> begin;
		Action<float> apply;

		/// <summary>Sets the values for a time into the tween; the start values are taken on the first call.</summary>
		internal virtual void Goto (float time) {
			if (apply == null) apply = begin ();
			apply (duration > 0f ? time / duration : 1f);
		}

		internal void Update (float dt) {
			if (target is UnityEngine.Object && !(UnityEngine.Object)target) killed = true;
			elapsed += dt;
			while (!killed && elapsed >= duration) {
				Goto (duration);
				if (loops >= 0 && ++done >= loops || duration <= 0f) {
					killed = true;
					if (onComplete != null) onComplete ();
					return;
				}
				elapsed -= duration;
			}
			if (!killed) Goto (elapsed);
		}
	}

	public class Tweener : Tween {}

	public class Sequence : Tween {
		List<Tween> parts = new List<Tween> ();

		public Sequence Append (Tween t) {
			DOTween.Running.Remove (t);
			parts.Add (t);
			duration += t.duration;
			return this;
		}

		internal override void Goto (float time) {
			float start = 0f;
			foreach (Tween t in parts) {
				if (time >= start) t.Goto (Math.Min (time - start, t.duration));
				start += t.duration;
			}
		}
	}

	public static class DOTween {
		class DOTweenComponent : MonoBehaviour {
			internal List<Tween> tweens = new List<Tween> ();
			void Update () {
				foreach (Tween t in tweens.ToArray ()) {
					if (!t.killed) t.Update (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
					if (t.killed) tweens.Remove (t);
				}
			}
		}

		static DOTweenComponent ticker;

		internal static List<Tween> Running {
			get {
				if (!ticker) {
					GameObject go = new GameObject ("[DOTween]");
					UnityEngine.Object.DontDestroyOnLoad (go);
					ticker = go.AddComponent<DOTweenComponent> ();
				}
				return ticker.tweens;
			}
		}

		internal static T Add<T> (T t, object target, float duration, Func<Action<float>> begin) where T : Tween {
			t.target = target;
			t.duration = duration;
			t.begin = begin;
			Running.Add (t);
			return t;
		}

		public static Sequence Sequence () { return Add (new Sequence (), null, 0f, null); }

		/// <summary>Kills the tweens with that id or target, without completing them.</summary>
		public static int Kill (object targetOrId) {
			int n = 0;
			foreach (Tween t in Running)
				if (!t.killed && (Equals (t.id, targetOrId) || ReferenceEquals (t.target, targetOrId))) {
					t.killed = true;
					n++;
				}
			return n;
		}
	}

	public static class DOVirtual {
		public static Tween DelayedCall (float delay, TweenCallback callback, bool ignoreTimeScale = true) {
			Tween t = DOTween.Add (new Tween (), null, delay, () => k => {});
			t.unscaled = ignoreTimeScale;
			t.onComplete = callback;
			return t;
		}
	}

	public static class TweenSettingsExtensions {
		public static T SetId<T> (this T t, object id) where T : Tween { t.id = id; return t; }
		/// <summary>true: unscaled time, so the tween runs while timeScale is 0.</summary>
		public static T SetUpdate<T> (this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T OnComplete<T> (this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		/// <summary>-1 loops for ever.</summary>
		public static T SetLoops<T> (this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; return t; }
		/// <summary>
		/// The ease argument is dropped here, while DOTween itself applies the chosen curve, with
		/// OutQuad as its default.
		/// </summary>
		public static T SetEase<T> (this T t, Ease ease) where T : Tween { return t; }
	}

	public static class ShortcutExtensions {
		public static Tweener DOMove (this Transform target, Vector3 endValue, float duration, bool snapping = false) {
			return DOTween.Add (new Tweener (), target, duration, () => {
				Vector3 from = target.position;
				return k => target.position = Vector3.Lerp (from, endValue, k);
			});
		}

		public static Tweener DORotate (this Transform target, Vector3 endValue, float duration) {
			return DOTween.Add (new Tweener (), target, duration, () => {
				Quaternion from = target.rotation;
				return k => target.rotation = Quaternion.Slerp (from, Quaternion.Euler (endValue), k);
			});
		}

		public static Tweener DOScale (this Transform target, Vector3 endValue, float duration) {
			return DOTween.Add (new Tweener (), target, duration, () => {
				Vector3 from = target.localScale;
				return k => target.localScale = Vector3.Lerp (from, endValue, k);
			});
		}

		/// <summary>Shakes the scale by up to strength, dying away back to where it was.</summary>
		public static Tweener DOShakeScale (this Transform target, float duration, float strength) {
			return DOTween.Add (new Tweener (), target, duration, () => {
				Vector3 from = target.localScale;
				return k => target.localScale = from + Vector3.one * (strength * (1f - k) * (float)Math.Sin (k * 20f * Math.PI));
			});
		}

		public static Tweener DOColor (this Material target, Color endValue, float duration) {
			return DOTween.Add (new Tweener (), target, duration, () => {
				Color from = target.color;
				return k => target.color = Color.Lerp (from, endValue, k);
			});
		}
	}
}
