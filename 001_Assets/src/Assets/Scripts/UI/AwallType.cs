// Ad-wall providers of ShowAwall, in the order of its VALDEDOR_ADWALL_* constants (0-6).
public enum AwallType
{
	AWALL_IMMOB = 0,
	AWALL_DIANRU = 1,
	AWALL_YOUMI = 2,
	AWALL_TAPJOY = 3,
	AWALL_DOMOB = 4,
	AWALL_ADER = 5,
	AWALL_APPDRIVER = 6
}
