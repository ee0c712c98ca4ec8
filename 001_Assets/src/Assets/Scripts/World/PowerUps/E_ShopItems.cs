// Shop items of an InventorySlot; saved by name in PlayerPrefs and read back with Enum.Parse.
public enum E_ShopItems
{
	SI_NONE = 0,
	SI_PASSIVE_SECRET_BOX = 1
}
