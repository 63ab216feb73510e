using System;
using Microsoft.Xna.Framework;

namespace TheTraverse
{
	/// <summary>
	/// A simple helper for getting easing values between two bounds
	/// </summary>
	class EasingHelper
	{
		#region EaseType Type
		/// <summary>
		/// Type of ease to use
		/// </summary>
		public enum EaseType { In, Out, InOut }
		#endregion

		/// <summary>
		/// A helper method to get the current easing value between two bounds
		/// </summary>
		public static float Quadratic(float time, float initialValue, float finalValue, float duration, EaseType type)
		{
			//If we are at the end of the interval, return the final bound
			if (time >= duration)
				return finalValue;

			//If we are at the beginning of the interval, return the start bound
			if (time <= 0)
				return initialValue;

			//Convert the final bound to a delta.
			finalValue -= initialValue;

			//Apply the correct easing function.
			switch (type)
			{
				case EaseType.In:
					// Quadratic ease-in: t is normalised to 0..1, then value = delta * t^2 +
					// start. Example: start 0, end 10, t 0.5 gives 2.5.
					return finalValue * (time /= duration) * time + initialValue;
				case EaseType.Out:
					// Ease-out mirrors ease-in: delta * -t(t-2) + start. Example: start 0, end 10,
					// t 0.5 gives 7.5.
					return -finalValue * (time /= duration) * (time - 2) + initialValue;
				case EaseType.InOut:
					// InOut works in half-duration units, so the first half (t < 1) eases in to
					// the midpoint.
					if ((time /= duration / 2) < 1) return finalValue / 2 * time * time + initialValue;
					// Second half shifts t down by one and eases out from the midpoint to the
					// final value.
					return -finalValue / 2 * ((--time) * (time - 2) - 1) + initialValue;
			}

			//If we didn't pick a valid EaseType then we just use linear interpolation.
			return MathHelper.Lerp(initialValue, initialValue + finalValue, time / duration);
		}
	}
}
