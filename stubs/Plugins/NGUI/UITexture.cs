// Stand-in for NGUI 2.x (UITexture): a widget showing a material's texture; holds the material.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] protected Material mMat;

	public Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}
}
