// Stand-in for NGUI 2.x (UIDraggablePanel): a scroll view; no dragging is simulated, so the panel never leaves its start.
public class UIDraggablePanel : IgnoreTimeScale
{
	public void ResetPosition()
	{
	}
}
