// Ad-wall providers of ShowAwall, in the order of its VALDEDOR_ADWALL_* constants (0-6).
public enum AwallType
{
}
