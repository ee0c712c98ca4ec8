/// <summary>
/// Enumerations configuring a spline's end points, node or tangent orientation, playback state and
/// wrap behaviour.
/// </summary>
public enum eEndPointsMode
{
	AUTO = 0,
	AUTOCLOSED,
	EXPLICIT,
	ADD
}

public enum eOrientationMode
{
	NODE = 0,
	TANGENT
}

public enum eSplineMode
{
	NONE = 0,
	RESET,
	STOPPED,
	PLAY,
	MOVE
}

public enum eWrapMode
{
	ONCE = 0,
	LOOP,
	REVERSE
}
