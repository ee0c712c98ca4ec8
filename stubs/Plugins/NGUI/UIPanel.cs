// Stand-in for NGUI 2.x (UIPanel): knows the widgets it would draw; no drawing.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// The enabled widgets on active objects below this panel whose nearest panel is this one
	// (NGUI 2.x registers them as they enable; here they are looked up on each call).
	public List<UIWidget> widgets
	{
		get
		{
			List<UIWidget> list = new List<UIWidget>();
			UIWidget[] all = GetComponentsInChildren<UIWidget>();
			for (int i = 0; i < all.Length; ++i)
			{
				if (all[i].enabled && NearestPanel(all[i].cachedTransform) == this) list.Add(all[i]);
			}
			return list;
		}
	}

	static UIPanel NearestPanel(Transform t)
	{
		while (t != null)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) return panel;
			t = t.parent;
		}
		return null;
	}
}
