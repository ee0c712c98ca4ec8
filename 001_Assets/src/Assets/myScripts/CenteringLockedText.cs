/*
 * Keeps a row of three items centred as the star label's text width changes: a Needed label, a
 * star sprite and a star count label. Awake caches the items' positions and fixed widths. Update
 * recomputes the x positions every frame from the current star label width, and CalculatePosition
 * does the same layout without the extra fixed offsets. The y and z of each item stay as cached in
 * Awake.
 */
using UnityEngine;

public class CenteringLockedText : MonoBehaviour {
	public UILabel myNeeded;
	public UILabel myStarLabel;
	public Transform myStarSprite;
	private float WidthStarLabel;
	private float WidthNeeded;
	private float WidthStarSprite;
	
	private float offeetNeededStar;
	private float offeetStarStar;
	
	private float realOffeetNeededStar;
	private float realOffeetStarStar;
	
	private float mySavedWidth;
	private float myCurrentHalfWidth;
	
	private Vector3 myNeededPos;
	private Vector3 myStarLabelPos;
	private Vector3 myStarSpritePos;
	
	void Awake() 
	{
		
		myNeededPos = myNeeded.cachedTransform.localPosition;
		myStarLabelPos = myStarLabel.cachedTransform.localPosition;
		myStarSpritePos = myStarSprite.localPosition;
		
		WidthNeeded = myNeeded.relativeSize.x * myNeeded.cachedTransform.localScale.x;
		WidthStarSprite = myStarSprite.localScale.x;
		
		//redundant sizes, pos can cause errors when UILabel changes (in update)
		
		//offeet: it looks like this: [Needed OffeetNeededStar Star OffeetStarStar StarLabel]
		offeetNeededStar = 178f ;//32f + 146f;
		offeetStarStar = 33f ;//3f + 30f;
		
		realOffeetNeededStar = offeetNeededStar - WidthNeeded - WidthStarSprite / 2f;
		realOffeetStarStar = offeetStarStar - WidthStarSprite / 2f;
		
		// The width terms cancel, so this is always offeetNeededStar plus offeetStarStar, which is
		// 211.
		mySavedWidth = WidthNeeded + WidthStarSprite + realOffeetNeededStar + realOffeetStarStar;
		
		WidthStarLabel = myStarLabel.relativeSize.x * myStarLabel.cachedTransform.localScale.x;
	}
	
	void Update() 
	{
		//center text: hard code ftw
		WidthStarLabel = myStarLabel.relativeSize.x * myStarLabel.cachedTransform.localScale.x;
		
		// Example: a star label 40 wide gives a half width of 125.5, which puts Needed at -24.5,
		// the star sprite at 97.5 and the star label at 34.5.
		myCurrentHalfWidth = (WidthStarLabel + mySavedWidth) / 2f;
		
		myNeededPos.x = myCurrentHalfWidth - 150f;
		myStarSpritePos.x = myCurrentHalfWidth - offeetNeededStar + 150f;
		myStarLabelPos.x = myStarSpritePos.x - offeetStarStar - 30;
		
		myNeeded.cachedTransform.localPosition = myNeededPos;
		myStarLabel.cachedTransform.localPosition = myStarLabelPos;
		myStarSprite.localPosition = myStarSpritePos;
	}
	
	//calculates the positions without the fixed extra offsets
	public void CalculatePosition()
	{	
		//center text: hard code ftw
		WidthStarLabel = myStarLabel.relativeSize.x * myStarLabel.cachedTransform.localScale.x;
		
		// With the same 40-wide label this puts Needed at 125.5, the sprite at -52.5 and the label
		// at -85.5, and Update overwrites these on its next frame while enabled.
		myCurrentHalfWidth = (WidthStarLabel + mySavedWidth) / 2f;
		
		myNeededPos.x = myCurrentHalfWidth;
		myStarSpritePos.x = myCurrentHalfWidth - offeetNeededStar;
		myStarLabelPos.x = myStarSpritePos.x - offeetStarStar;
		
		myNeeded.cachedTransform.localPosition = myNeededPos;
		myStarLabel.cachedTransform.localPosition = myStarLabelPos;
		myStarSprite.localPosition = myStarSpritePos;
	}
}
