// Stand-in for EZ GUI's EZAnimation (its enums and easing interpolators): GetInterpolator returns the standard Robert Penner
// easing functions (and EZ GUI's spring); the extra spellings the game's sources use name the same easings.
using UnityEngine;

public abstract class EZAnimation
{
	public enum ANIM_MODE { To, By }
	public enum ANIM_TYPE { Scale }

	public enum EASING_TYPE
	{
		Default = -1,
		Linear,
		BackIn, BackOut, BackInOut, BackOutIn,
		BounceIn, BounceOut, BounceInOut, BounceOutIn,
		CircularIn, CircularOut, CircularInOut, CircularOutIn,
		CubicIn, CubicOut, CubicInOut, CubicOutIn,
		ElasticIn, ElasticOut, ElasticInOut, ElasticOutIn,
		ExponentialIn, ExponentialOut, ExponentialInOut, ExponentialOutIn,
		QuadraticIn, QuadraticOut, QuadraticInOut, QuadraticOutIn,
		QuarticIn, QuarticOut, QuarticInOut, QuarticOutIn,
		QuinticIn, QuinticOut, QuinticInOut, QuinticOutIn,
		SinusoidalIn, SinusoidalOut, SinusoidalInOut, SinusoidalOutIn,
		Spring,

		// Other spellings found in the game's sources.
		easeOutInBack = BackOutIn, BounceEaseOut = BounceOut, EaseOutElastic = ElasticOut, ElasticEaseOut = ElasticOut,
		ExpoOut = ExponentialOut, QuadIn = QuadraticIn, Quad_EaseIn = QuadraticIn, QuadOut = QuadraticOut,
		easeOutQuad = QuadraticOut, easeInOutQuad = QuadraticInOut, QuartIn = QuarticIn, QuarticEaseIn = QuarticIn,
		QuartOut = QuarticOut, QuintOut = QuinticOut, OutSine = SinusoidalOut,
	}

	public delegate float Interpolator(float time, float start, float delta, float duration);

	public static Interpolator GetInterpolator(EASING_TYPE type)
	{
		if (type == EASING_TYPE.Default || type == EASING_TYPE.Linear)
			return Make(t => t);
		if (type == EASING_TYPE.Spring)
			return Make(Spring);
		int family = ((int)type - 1) / 4;	// Back, Bounce, Circular, Cubic, Elastic, Exponential, Quadratic, Quartic, Quintic, Sinusoidal
		int form = ((int)type - 1) % 4;		// In, Out, InOut, OutIn
		return Make(t => Ease(family, form, t));
	}

	static Interpolator Make(System.Func<float, float> f)
	{
		return (time, start, delta, duration) => duration <= 0f ? start + delta : start + delta * f(time / duration);
	}

	static float Ease(int family, int form, float t)
	{
		switch (form)
		{
			case 0: return In(family, t, false);
			case 1: return 1f - In(family, 1f - t, false);
			case 2: return t < 0.5f ? In(family, 2f * t, true) * 0.5f : 1f - In(family, 2f - 2f * t, true) * 0.5f;
			default: return t < 0.5f ? (1f - In(family, 1f - 2f * t, false)) * 0.5f : 0.5f + In(family, 2f * t - 1f, false) * 0.5f;
		}
	}

	// The "in" curve of each family on 0..1 (Penner); inOut selects Penner's wider back overshoot and elastic period.
	static float In(int family, float t, bool inOut)
	{
		switch (family)
		{
			case 0: { float s = inOut ? 1.70158f * 1.525f : 1.70158f; return t * t * ((s + 1f) * t - s); }
			case 1: return 1f - BounceOut(1f - t);
			case 2: return 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
			case 3: return t * t * t;
			case 4:
			{
				if (t <= 0f) return 0f;
				if (t >= 1f) return 1f;
				float p = inOut ? 0.45f : 0.3f, s = p / 4f;
				return -(Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1f - s) * (2f * Mathf.PI) / p));
			}
			case 5: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case 6: return t * t;
			case 7: return t * t * t * t;
			case 8: return t * t * t * t * t;
			default: return 1f - Mathf.Cos(t * (Mathf.PI / 2f));
		}
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
	}

	static float Spring(float t)
	{
		t = Mathf.Clamp01(t);
		return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
	}
}
