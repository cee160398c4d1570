// Stand-in for the tweening library (DG.Tweening): transform tweens with delay, relative and
// speed-based ends, ease, yoyo loops and callbacks, run each frame from one object kept across loads.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback();

	public enum Ease { OutQuad, OutCubic }

	public enum LoopType { Yoyo }

	public class Tweener {
		internal Transform target;
		internal System.Func<Vector3> get;
		internal System.Action<Vector3> set;
		internal bool killed;
		Vector3 from, to;
		float duration, delay, elapsed;
		bool relative, speedBased, started;
		int loops = 1;
		Ease ease = Ease.OutQuad;
		TweenCallback onComplete, onUpdate;

		internal Tweener(Transform target, Vector3 to, float duration, System.Func<Vector3> get, System.Action<Vector3> set) {
			this.target = target;
			this.to = to;
			this.duration = duration;
			this.get = get;
			this.set = set;
			TweenRunner.add(this);
		}

		public Tweener SetRelative(bool isRelative = true) {
			relative = isRelative;
			return this;
		}
		public Tweener SetDelay(float seconds) {
			delay = seconds;
			return this;
		}
		public Tweener SetSpeedBased(bool isSpeedBased = true) {
			speedBased = isSpeedBased;
			return this;
		}
		public Tweener SetEase(Ease e) {
			ease = e;
			return this;
		}
		/// <summary>
		/// The loop type is ignored, and only -1 is looped, as an endless yoyo. Any other count
		/// ends after one pass, unlike DOTween, which repeats a positive count that many times.
		/// </summary>
		public Tweener SetLoops(int count, LoopType type) {
			loops = count;
			return this;
		}
		public Tweener OnComplete(TweenCallback action) {
			onComplete = action;
			return this;
		}
		public Tweener OnUpdate(TweenCallback action) {
			onUpdate = action;
			return this;
		}

		// Advances by dt; true once the tween is over.
		internal bool step(float dt) {
			if (killed || target == null) {
				return true;
			}
			if (delay > 0) {
				delay -= dt;
				return false;
			}
			if (!started) {
				started = true;
				from = get();
				if (relative) {
					to = from + to;
				}
				if (speedBased) {
					duration = Vector3.Distance(from, to) / duration;
				}
			}
			elapsed += dt;
			float p = duration <= 0 ? 1 : System.Math.Min(1, elapsed / duration);
			float e = 1 - (float)System.Math.Pow(1 - p, ease == Ease.OutCubic ? 3 : 2);
			set(from + (to - from) * e);
			if (onUpdate != null) {
				onUpdate();
			}
			if (killed || p < 1) {
				return killed;
			}
			if (loops == -1) {
				Vector3 back = from;
				from = to;
				to = back;
				elapsed = 0;
				return false;
			}
			if (onComplete != null) {
				onComplete();
			}
			return true;
		}
	}

	public class TweenRunner : MonoBehaviour {
		static TweenRunner runner;
		static List<Tweener> tweens = new List<Tweener>();

		internal static void add(Tweener t) {
			if (runner == null) {
				GameObject g = new GameObject("DOTween");
				DontDestroyOnLoad(g);
				runner = g.AddComponent<TweenRunner>();
			}
			tweens.Add(t);
		}

		internal static void kill(Transform target) {
			foreach (Tweener t in tweens) {
				if (ReferenceEquals(t.target, target)) {
					t.killed = true;
				}
			}
		}

		void Update() {
			foreach (Tweener t in tweens.ToArray()) {
				if (t.step(Time.deltaTime)) {
					tweens.Remove(t);
				}
			}
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) {
			return new Tweener(t, endValue, duration, () => t.localPosition, v => t.localPosition = v);
		}
		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) {
			return new Tweener(t, new Vector3(endValue, 0, 0), duration, () => new Vector3(t.localPosition.x, 0, 0), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z));
		}
		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) {
			return new Tweener(t, new Vector3(0, endValue, 0), duration, () => new Vector3(0, t.localPosition.y, 0), v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z));
		}
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) {
			return new Tweener(t, endValue, duration, () => t.position, v => t.position = v);
		}
		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) {
			return new Tweener(t, endValue, duration, () => t.localScale, v => t.localScale = v);
		}
		// Stops the transform's tweens without completing them.
		public static void DOKill(this Transform t) {
			TweenRunner.kill(t);
		}
	}
}
