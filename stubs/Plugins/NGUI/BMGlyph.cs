// Stand-in for NGUI 2.x (BMGlyph): one character of a bitmap font.
[System.Serializable]
public class BMGlyph
{
}
