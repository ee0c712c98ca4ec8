// Stand-in for the GoKit tween library (old API without the "Go" prefix): its enums, with the
// extra names this game's copy had (non-stock names are mapped to the curve their name says, see Easing.cs).

public enum EaseType
{
	Linear,
	SineInOut,
	QuadInOut,
	CubicOut,
	ExpoIn,
	ExpoOut,
	ExpoInOut,
	ElasticOut,
	BackIn,
	// not stock GoKit (iTween-style names and local additions)
	EaseOutSine,
	EaseInQuad,
	EaseOutQuad,
	EaseInCubic,
	EaseOutExpo,
	EaseInOutExpo,
	EaseOutBounce,
	easingFunction,
	easingFunctionInBack,
	linear
}

public enum LoopType
{
	None,
	RestartFromBeginning,
	PingPong
}

public enum UpdateType
{
	Update,
	LateUpdate,
	FixedUpdate,
	TimeScaleIndependentUpdate,
	// not stock GoKit
	Normal,
	DelayedCallUpdate,
	LateFrameRateIndependantNoDelay
}

// GoKit's tween states (internal here: the callers never read them).
internal enum TweenState
{
	Running,
	Paused,
	Complete,
	Destroyed
}

// Only used as the type of a never-assigned field (SettingArrowHide.cs, SettingArrowShow.cs).
public abstract class AbstractColorTweenProperty
{
}
