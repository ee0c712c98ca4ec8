// Stand-in for the SysFont add-on for NGUI (UISysFontLabel): a label drawn with a system font; only its object is used.
public class UISysFontLabel : UIWidget
{
}
