// Stand-in for NGUI 2.x (UIFont): a bitmap font asset; only its glyph table is used.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	[SerializeField] protected BMFont mFont = new BMFont();

	public BMFont bmFont
	{
		get { return mFont; }
	}
}
