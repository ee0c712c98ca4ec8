/*
 * Row of world-indicator dots. The child at the 1-based myWorldIndex shows "Shop_Dot", and a
 * PM_CHANGE_WOLRD_DOTS message moves the highlight by an offset from that dot. myLastValue
 * remembers which child is highlighted so the old one can be reset.
 */
using UnityEngine;

public class LevelDots : MonoBehaviour 
{
	public int myWorldIndex;
	int myLastValue = 0;
	Transform myTransform;
	// Use this for initialization
	void Awake () 
	{
		// Converts the inspector value to a 0-based child index, so 2 becomes child 1. This runs
		// once, in Awake.
		myWorldIndex--;
		myLastValue = myWorldIndex;
		transform.GetChild( myWorldIndex ).GetComponent<UISprite>().spriteName = "Shop_Dot";	
		myTransform = transform;
	}
	
	void OnEnable()
	{
		Postmaster.GetInstance().AddSubsriber( this.ReciveMessage, PMMessageType.PM_CHANGE_WOLRD_DOTS );
		myTransform.GetChild( myLastValue ).GetComponent<UISprite>().spriteName = "Shop_Dot_UnChecked";
		myTransform.GetChild( myWorldIndex ).GetComponent<UISprite>().spriteName = "Shop_Dot";
		myLastValue = myWorldIndex;
	}
	
	void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber( this.ReciveMessage, PMMessageType.PM_CHANGE_WOLRD_DOTS );
	}
		
	private void ReciveMessage( EventMessage aMessage )
	{
		if ( aMessage.PMMessageType == PMMessageType.PM_CHANGE_WOLRD_DOTS )
		{
			int worldOffset = (int)aMessage.UserData;
			
			if( worldOffset == 0 )
			{
				myTransform.GetChild( myLastValue ).GetComponent<UISprite>().spriteName = "Shop_Dot_UnChecked";
				myTransform.GetChild( myWorldIndex ).GetComponent<UISprite>().spriteName = "Shop_Dot";
				myLastValue = myWorldIndex;
			}
			else
			{
				myTransform.GetChild( myLastValue ).GetComponent<UISprite>().spriteName = "Shop_Dot_UnChecked";
				// Example: with myWorldIndex 1 and offset 1, child 2 is highlighted, and both the
				// previous dot and the home dot are unhighlighted.
				myTransform.GetChild( myWorldIndex + worldOffset ).GetComponent<UISprite>().spriteName = "Shop_Dot";
				myTransform.GetChild( myWorldIndex ).GetComponent<UISprite>().spriteName = "Shop_Dot_UnChecked";
				myLastValue = myWorldIndex + worldOffset;
			}			
		}
	}	
}
