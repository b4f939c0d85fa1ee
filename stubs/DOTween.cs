// Stand-in for the DOTween tweening asset (DG.Tweening, core with its UI and sprite modules): tweens and sequences
// that advance with the game clock (UnityEngine.Player.frameTick) and reach their end values exactly.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutQuad, OutQuart, OutCirc }

	/// <summary>Fast takes the shortest way to the end angles; FastBeyond360 turns through the full difference.</summary>
	public enum RotateMode { Fast, FastBeyond360 }

	/// <summary>
	/// A timed animation. Outside a sequence it plays at once: from the next frameTick it advances by the scaled
	/// delta (the unscaled one after SetUpdate(true)). It stops when killed, when complete, or when its target
	/// object has been destroyed.
	/// </summary>
	public abstract class Tween
	{
		internal object target;
		internal float delay, elapsed;
		internal int loops = 1, loopsDone;
		internal bool unscaled, begun, complete, killed;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal Sequence parent;

		internal Tween()
		{
			DOTween.Add(this);
		}

		internal Tween Root => parent == null ? this : parent.Root;
		internal abstract float Duration { get; }
		/// <summary>Time taken inside a sequence: delay plus the loops (an endless loop counts once).</summary>
		internal float Length => delay + Duration * Math.Max(loops, 1);

		/// <summary>Moves to `time` seconds after the start (delay included); true once finished or killed.</summary>
		internal bool Goto(float time)
		{
			if (complete || killed)
				return true;
			if (time < delay)
				return false;
			if (target is UnityEngine.Object obj && !obj)
			{
				Root.killed = true;
				return true;
			}
			if (!begun)
			{
				begun = true;
				Begin();
			}
			float d = Duration, t = time - delay;
			// a little tolerance: the end of a sequence's last step is reached though its start times were summed in floats
			if (loops < 0 || t < d * loops - 1e-4f)
			{
				int loop = d > 0f ? (int)(t / d) : 0;
				if (loop > loopsDone)
				{
					Render(d);
					Rewind();
					loopsDone = loop;
				}
				Render(d > 0f ? t - loop * d : d);
				return Root.killed;
			}
			Render(d);
			if (Root.killed)
				return true;
			complete = true;
			onComplete?.Invoke();
			return true;
		}

		/// <summary>Jumps to the end (of the current loop when looping forever), firing what is due.</summary>
		internal void Complete()
		{
			if (loops < 0)
				loops = loopsDone + 1;
			Goto(Length);
		}

		/// <summary>Captures the start values, when the tween first plays after its delay.</summary>
		protected abstract void Begin();
		/// <summary>Shows the state `time` seconds into the current loop.</summary>
		protected abstract void Render(float time);
		/// <summary>Prepares the next loop.</summary>
		internal virtual void Rewind()
		{
			complete = false;
			loopsDone = 0;
		}
	}

	/// <summary>A tween of one value, from the value at its start to the end value.</summary>
	public sealed class Tweener : Tween
	{
		readonly float duration;
		readonly Func<Action<float>> setup;
		Action<float> apply;

		/// <param name="setup">Reads the start value and returns the setter of the eased fraction (0..1).</param>
		internal Tweener(object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			this.duration = duration;
			this.setup = setup;
		}

		internal override float Duration => duration;
		protected override void Begin() => apply = setup();
		protected override void Render(float time) => apply(duration > 0f ? Eased(time / duration) : 1f);

		float Eased(float k)
		{
			if (k >= 1f)
				return 1f;
			switch (ease)
			{
				case Ease.OutQuad: return 1f - (1f - k) * (1f - k);
				case Ease.OutQuart: return 1f - (float)Math.Pow(1f - k, 4);
				case Ease.OutCirc: return (float)Math.Sqrt(1f - (k - 1f) * (k - 1f));
				default: return k;
			}
		}
	}

	/// <summary>Tweens, callbacks and intervals played one after another.</summary>
	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public Tween tween;
			public TweenCallback callback;
			public float interval;
			public bool fired;
			public float Length => tween != null ? tween.Length : interval;
		}

		readonly List<Item> items = new List<Item>();

		internal Sequence() { }

		internal override float Duration
		{
			get
			{
				float sum = 0f;
				foreach (Item item in items)
					sum += item.Length;
				return sum;
			}
		}

		internal Sequence Add(Tween tween, TweenCallback callback, float interval)
		{
			if (tween != null)
				tween.parent = this;
			items.Add(new Item { tween = tween, callback = callback, interval = interval });
			return this;
		}

		protected override void Begin() { }

		protected override void Render(float time)
		{
			float start = 0f;
			for (int i = 0; i < items.Count && time >= start; i++)
			{
				Item item = items[i];
				if (item.tween != null)
					item.tween.Goto(time - start);
				else if (item.callback != null && !item.fired)
				{
					item.fired = true;
					item.callback();
				}
				if (Root.killed)
					return;
				start += item.Length;
			}
		}

		internal override void Rewind()
		{
			base.Rewind();
			foreach (Item item in items)
			{
				item.fired = false;
				item.tween?.Rewind();
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();

		static DOTween()
		{
			Player.frameTick += Update;
		}

		internal static void Add(Tween tween) => active.Add(tween);

		public static Sequence Sequence() => new Sequence();

		/// <summary>Kills the playing tweens whose target is `target` (completing them first if asked); returns how many.</summary>
		public static int Kill(object target, bool complete = false)
		{
			int count = 0;
			foreach (Tween tween in active.ToArray())
			{
				if (tween.parent == null && ReferenceEquals(tween.target, target) && tween.IsPlaying())
				{
					tween.Kill(complete);
					count++;
				}
			}
			return count;
		}

		/// <summary>Kills every tween, e.g. when a test starts anew.</summary>
		public static int KillAll(bool complete = false)
		{
			int count = 0;
			foreach (Tween tween in active.ToArray())
			{
				if (tween.parent == null && tween.IsPlaying())
				{
					tween.Kill(complete);
					count++;
				}
			}
			active.Clear();
			return count;
		}

		/// <summary>One frame: tweens made during it (by callbacks) start on the next one.</summary>
		static void Update(float scaledDelta, float unscaledDelta)
		{
			foreach (Tween tween in active.ToArray())
			{
				if (tween.parent == null && !tween.killed)
				{
					tween.elapsed += tween.unscaled ? unscaledDelta : scaledDelta;
					try
					{
						if (!tween.Goto(tween.elapsed))
							continue;
					}
					catch (Exception e)
					{
						// safe mode: a failing callback is reported, its tween stops and the frame goes on
						Console.Error.WriteLine("Exception in a tween callback: " + e);
						tween.killed = true;
					}
				}
				active.Remove(tween);
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		/// <summary>Plays `loops` times, restarting each time; -1 loops forever.</summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		/// <summary>true: runs on unscaled time, unaffected by Time.timeScale.</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.unscaled = isIndependentUpdate;
			return t;
		}

		/// <summary>Called once, when the tween reaches its end.</summary>
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t) => s.Add(t, null, 0f);
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Add(null, callback, 0f);
		public static Sequence AppendInterval(this Sequence s, float interval) => s.Add(null, null, interval);
	}

	public static class TweenExtensions
	{
		/// <summary>Tweens play on their own; this only returns the tween.</summary>
		public static T Play<T>(this T t) where T : Tween => t;

		/// <summary>Stops the tween; with complete = true it first jumps to the end and fires OnComplete.</summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			if (complete && t.IsPlaying())
				t.Complete();
			t.killed = true;
		}

		public static bool IsPlaying(this Tween t) => !t.killed && !t.complete && !t.Root.killed;
	}

	public static class ShortcutExtensions
	{
		internal static float Lerp(float a, float b, float k) => k >= 1f ? b : a + (b - a) * k;
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float k) => new Vector3(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k), Lerp(a.z, b.z, k));
		internal static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;
		static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;

		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			new Tweener(t, duration, () => { Vector3 s = t.position; return k => t.position = Snap(Lerp(s, endValue, k), snapping); });

		public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
			new Tweener(t, duration, () => { float s = t.position.x; return k => { Vector3 p = t.position; p.x = Snap(Lerp(s, endValue, k), snapping); t.position = p; }; });

		public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
			new Tweener(t, duration, () => { float s = t.position.y; return k => { Vector3 p = t.position; p.y = Snap(Lerp(s, endValue, k), snapping); t.position = p; }; });

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
			new Tweener(t, duration, () => { float s = t.localPosition.y; return k => { Vector3 p = t.localPosition; p.y = Snap(Lerp(s, endValue, k), snapping); t.localPosition = p; }; });

		public static Tweener DOScale(this Transform t, float endValue, float duration) =>
			new Tweener(t, duration, () => { Vector3 s = t.localScale; return k => t.localScale = Lerp(s, new Vector3(endValue, endValue, endValue), k); });

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			new Tweener(t, duration, () => { Vector3 s = t.eulerAngles, e = EndAngles(s, endValue, mode); return k => t.eulerAngles = Lerp(s, e, k); });

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			new Tweener(t, duration, () => { Vector3 s = t.localEulerAngles, e = EndAngles(s, endValue, mode); return k => t.localEulerAngles = Lerp(s, e, k); });

		static Vector3 EndAngles(Vector3 s, Vector3 e, RotateMode mode) =>
			mode == RotateMode.FastBeyond360 ? e : new Vector3(s.x + Turn(s.x, e.x), s.y + Turn(s.y, e.y), s.z + Turn(s.z, e.z));

		/// <summary>Shortest signed turn from a to b in degrees (-180..180].</summary>
		static float Turn(float a, float b)
		{
			float d = ((b - a) % 360f + 540f) % 360f - 180f;
			return d == -180f ? 180f : d;
		}

		/// <summary>Moves to endValue in numJumps hops of height jumpPower above the straight line.</summary>
		public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Tweener jump = new Tweener(t, duration, () =>
			{
				Vector3 s = t.position;
				return k =>
				{
					Vector3 p = Lerp(s, endValue, k);
					if (k < 1f)
						p.y += jumpPower * Math.Abs((float)Math.Sin(k * Math.Max(numJumps, 1) * Math.PI));
					t.position = Snap(p, snapping);
				};
			}).SetEase(Ease.Linear);
			Sequence sequence = DOTween.Sequence().Append(jump);
			sequence.target = t;
			return sequence;
		}

		public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
			new Tweener(r, duration, () => { float s = r.color.a; return k => { Color c = r.color; c.a = Lerp(s, endValue, k); r.color = c; }; });

		public static Tweener DOFade(this Material m, float endValue, float duration) =>
			new Tweener(m, duration, () => { float s = m.color.a; return k => { Color c = m.color; c.a = Lerp(s, endValue, k); m.color = c; }; });
	}

	public static class DOTweenModuleUI
	{
		public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
			new Tweener(g, duration, () => { float s = g.color.a; return k => { Color c = g.color; c.a = ShortcutExtensions.Lerp(s, endValue, k); g.color = c; }; });

		public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false) =>
			new Tweener(t, duration, () =>
			{
				float s = t.anchoredPosition.y;
				return k => { Vector2 p = t.anchoredPosition; p.y = ShortcutExtensions.Snap(ShortcutExtensions.Lerp(s, endValue, k), snapping); t.anchoredPosition = p; };
			});
	}
}
