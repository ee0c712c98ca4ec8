/// <summary>
/// PUBS_UNLOCKED - Will make it possible to BUY the item.
/// PUBS_BOUGHT - Item is bought.
/// </summary>
public enum PUBStates
{
	PUBS_LOCKED = 0,
	PUBS_UNLOCKED,
	PUBS_BOUGHT,
	
	/// <summary>
	/// Equals the count of states above it (3) only while it stays last.
	/// </summary>
	PUBS_COUNT

}
