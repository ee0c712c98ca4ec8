/*
 * Groups one reward slot's index, sprites, label and particle transform for inspector editing;
 * myCheckedObject is a property, so it is not serialized.
 */
using UnityEngine;

[System.Serializable]
public class RewardSlot
{
	public int myIndex = 0;
	 
	public GameObject myCheckedObject { set; get; }
	
	public UISprite myCheckedSprite;
	
	public UISprite myIcon;
	
	public UILabel myLabel;
	
	public Transform myParticleTransform;
}
