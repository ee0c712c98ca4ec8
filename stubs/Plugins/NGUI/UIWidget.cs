// Stand-in for NGUI 2.x (UIWidget): a widget's colour and alpha; nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = new Color(1f, 1f, 1f, 1f);

	// The widget's pixel-perfect scale. NGUI takes it from the atlas/font; the stand-in has no atlas,
	// so it is the scale the widget had when MakePixelPerfect was first called (then restored by later calls).
	[SerializeField] protected Vector3 mPixelPerfectScale;
	[SerializeField] protected bool mHasPixelPerfectScale;

	Transform mTrans;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set
		{
			Color c = mColor;
			c.a = value;
			mColor = c;
		}
	}

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null) mTrans = transform;
			return mTrans;
		}
	}

	public virtual void MakePixelPerfect()
	{
		if (!mHasPixelPerfectScale)
		{
			mPixelPerfectScale = cachedTransform.localScale;
			mHasPixelPerfectScale = true;
		}
		else
		{
			cachedTransform.localScale = mPixelPerfectScale;
		}
	}
}
