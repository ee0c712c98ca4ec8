// Stand-in for NGUI 2.x (UILabel): holds its text; size estimated without a font.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] protected string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	// Printed size relative to the font size (NGUI: multiply by the scale for pixels).
	// No font here: each character counts 0.5 wide, each line 1 high.
	public Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;
			for (int i = 0; i < lines.Length; ++i)
			{
				if (lines[i].Length > longest) longest = lines[i].Length;
			}
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}
