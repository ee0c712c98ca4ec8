// Stand-in for NGUI 2.x (UISprite): holds the name of the atlas sprite it shows; no atlas.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] protected string mSpriteName = "";

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	// The project's own NGUI addition: MakePixelPerfect without rounding the position
	// (the stand-in's MakePixelPerfect never touches the position).
	public void MakePixelPerfectWithoutPos()
	{
		MakePixelPerfect();
	}
}
