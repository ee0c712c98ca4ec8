// Stand-in for NGUI 2.x (BMFont): a bitmap font's glyph table; no font file, so it holds the printable ASCII characters.
using System.Collections.Generic;

[System.Serializable]
public class BMFont
{
	Dictionary<int, BMGlyph> mDict;

	public BMGlyph GetGlyph(int index, bool createIfMissing)
	{
		if (mDict == null)
		{
			mDict = new Dictionary<int, BMGlyph>();
			// These glyphs are empty, with none of the size or offset data NGUI's glyphs carry
			// from the font.
			for (int c = 32; c < 127; ++c)
			{
				mDict[c] = new BMGlyph();
			}
		}
		BMGlyph found;
		if (mDict.TryGetValue(index, out found)) return found;
		if (!createIfMissing) return null;
		found = new BMGlyph();
		mDict[index] = found;
		return found;
	}
}
