// Which end-of-level characters a world shows (PresentationCharacters.myCharacterStates, one per world).
public enum CharacterState
{
	/// <summary>
	/// A value outside these three makes PresentationCharacters show and hide no character.
	/// </summary>
	CS_ONLY_LEFT = 0,
	CS_BOTH = 1,
	CS_ONLY_RIGHT = 2
}
