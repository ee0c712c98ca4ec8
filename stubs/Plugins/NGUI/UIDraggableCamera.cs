// Stand-in for NGUI 2.x (UIDraggableCamera): a camera dragged by touches; no dragging is simulated.
public class UIDraggableCamera : IgnoreTimeScale
{
	public void Press(bool isPressed)
	{
	}
}
