// Stand-in for the game framework's timers and interpolators (Indiefreaks.Xna.Core), ticked by the application each frame.
using System;

namespace Indiefreaks.Xna.Core
{
	/// <summary>
	/// Calls back after a number of seconds, once or repeatedly; ticked by the application.
	/// </summary>
	public class Timer
	{
		private readonly float seconds;
		private readonly bool repeat;
		private readonly Action<Timer> tick;
		private float elapsed;

		private Timer(float seconds, bool repeat, Action<Timer> tick)
		{
			this.seconds = seconds;
			this.repeat = repeat;
			this.tick = tick;
		}

		public static Timer Create(float seconds, bool repeat, Action<Timer> tick)
		{
			Timer timer = new Timer(seconds, repeat, tick);
			Application.Instance.Timers.Add(timer);
			return timer;
		}

		internal void Update(float elapsedSeconds)
		{
			elapsed += elapsedSeconds;
			if (elapsed < seconds)
				return;
			if (repeat)
				elapsed -= seconds;
			else
				Application.Instance.Timers.Remove(this);
			tick(this);
		}
	}

	/// <summary>
	/// Scales that shape an interpolation: they map the elapsed part of its time to the part of its way.
	/// </summary>
	public static class InterpolatorScales
	{
		public static float Quadratic(float progress)
		{
			return progress * progress;
		}
	}

	/// <summary>
	/// Moves a value from a start to an end over some seconds along a scale; ticked by the application.
	/// </summary>
	public class Interpolator
	{
		private readonly float start, end, seconds;
		private readonly Func<float, float> scale;
		private readonly Action<Interpolator> step, completed;
		private float elapsed;

		private Interpolator(float start, float end, float seconds, Func<float, float> scale, Action<Interpolator> step, Action<Interpolator> completed)
		{
			this.start = start;
			this.end = end;
			this.seconds = seconds;
			this.scale = scale;
			this.step = step;
			this.completed = completed;
			Value = start;
		}

		public float Value { get; private set; }

		public static Interpolator Create(float start, float end, float seconds, Func<float, float> scale, Action<Interpolator> step, Action<Interpolator> completed)
		{
			Interpolator interpolator = new Interpolator(start, end, seconds, scale, step, completed);
			Application.Instance.Interpolators.Add(interpolator);
			return interpolator;
		}

		internal void Update(float elapsedSeconds)
		{
			elapsed = Math.Min(elapsed + elapsedSeconds, seconds);
			Value = start + (end - start) * scale(elapsed / seconds);
			step(this);
			if (elapsed < seconds)
				return;
			Application.Instance.Interpolators.Remove(this);
			completed(this);
		}
	}
}
