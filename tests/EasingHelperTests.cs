/*
 * Pins EasingHelper.Quadratic, whose arguments act as time, start, end and duration: in, out and
 * in-out curves, bounds outside the interval, and linear output for an undefined type.
 */
using Xunit;

namespace TheTraverse.Tests
{
	public class EasingHelperTests
	{
		[Theory]
		[InlineData((int)EasingHelper.EaseType.In, 2.5f)]
		[InlineData((int)EasingHelper.EaseType.Out, 7.5f)]
		[InlineData((int)EasingHelper.EaseType.InOut, 5f)]
		public void HalfWayFromZeroToTen(int type, float expected)
		{
			Assert.Equal(expected, EasingHelper.Quadratic(0.5f, 0f, 10f, 1f, (EasingHelper.EaseType)type), 4);
		}

		[Fact]
		public void InOutEasesEachHalf()
		{
			// In-out eases in over the first half, 10 + 10·2·0.25² = 11.25, and mirrors that to
			// 18.75.
			Assert.Equal(11.25f, EasingHelper.Quadratic(0.25f, 10f, 20f, 1f, EasingHelper.EaseType.InOut), 4);
			Assert.Equal(18.75f, EasingHelper.Quadratic(0.75f, 10f, 20f, 1f, EasingHelper.EaseType.InOut), 4);
		}

		[Fact]
		public void BoundsAreReturnedOutsideTheInterval()
		{
			Assert.Equal(10f, EasingHelper.Quadratic(-1f, 10f, 20f, 1f, EasingHelper.EaseType.Out));
			Assert.Equal(20f, EasingHelper.Quadratic(1f, 10f, 20f, 1f, EasingHelper.EaseType.In));
		}

		[Fact]
		public void UnknownTypeIsLinearFromANonZeroStart()
		{
			// 99 is no EaseType member; 10 + (20 − 10)·0.5 = 15.
			Assert.Equal(15f, EasingHelper.Quadratic(0.5f, 10f, 20f, 1f, (EasingHelper.EaseType)99), 4);
		}
	}
}
