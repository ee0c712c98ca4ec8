// PM_PRESENTATION_END_STATES user data, sent as an int. Other steps are plain numbers: 0 level complete, 1 win
// presentation over, 2 and 4 score counted into the win panel (4 after an A-bomb).
public enum PresentationEndStates
{
	/// <summary>
	/// Values share the numbering with the plain ints other senders use, so they must not be
	/// renumbered.
	/// </summary>
	PES_DEACTIVATE_LIGHTS = 3,		// the win panel's buttons show; StarManager moves the fever bar out
	PES_LEVEL_FAILED = 5,			// WinCondition after PM_GAME_LEVEL_FAILED; BackToMapManager skips showing, as for 1
	PES_SHOW_POPUP = 6,				// StarManager stops the level and shows the lose popup (no sender)
	PES_FADE_SCORE_AND_TIME = 10	// ShapeContainer when time is left: the time bonus is counted into the score
}
