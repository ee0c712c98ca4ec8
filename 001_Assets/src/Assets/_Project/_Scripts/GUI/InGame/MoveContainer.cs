/*
 * Listens for coin and heart move messages and, for each one, instantiates the matching prefab
 * myCount times under this container. Every copy gets a MovingCoin component set up with start and
 * target positions, scales and a staggered delay. One end of each path is the money or heart
 * anchor and the other is the position in the message. Subscriptions last only while the component
 * is enabled.
 */
using UnityEngine;


/// <summary>
/// Payload of PM_MOVE_COINS and PM_MOVE_HEARTS; the handler casts UserData to this type, so senders
/// must pass one.
/// </summary>
public class MovingCoinData
{
	public Vector3 myPosition;
	public int myCount;
	/// <summary>
	/// Copy i waits myDelayTimer * i, so five copies at 0.05 start at 0, 0.05, 0.10, 0.15 and 0.20
	/// seconds.
	/// </summary>
	public float myDelayTimer = 0.05f;	
	public bool myReverse;
	public bool myUseStartZ = true;
	
	public Vector3 myStartScale;
	public Vector3 myTargetScale;
}

public class MoveContainer : MonoBehaviour 
{
	public Transform myMoneyTransform;
	public GameObject myCoinPrefab;	
	
	public Transform myHeartTransform;
	public GameObject myHeartPrefab;	

	private Transform myTransform;
	
	void Awake()
	{	
		myTransform = transform;
	}
	
	void OnEnable()
	{
		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_MOVE_COINS);
		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_MOVE_HEARTS);	
	}
	
	void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_MOVE_COINS);
		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_MOVE_HEARTS);		
	}

	private void ReciveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_MOVE_COINS)
		{
			MovingCoinData lCoinData = (MovingCoinData) aMessage.UserData;

			Vector3 lStartPos = myMoneyTransform.position;
			Vector3 lTargetPos = lCoinData.myPosition;
			
			// Reverse swaps the ends, so copies travel from the message position to the money
			// anchor instead of away from it.
			if (lCoinData.myReverse)
			{
				lTargetPos = myMoneyTransform.position;
				lStartPos = lCoinData.myPosition;	
			}
			

				// A count of zero or less spawns nothing.
				for (int i =0; i<lCoinData.myCount; i++ )
				{
					GameObject lCoin =(GameObject) GameObject.Instantiate(myCoinPrefab);
					MovingCoin lMovingCoin = lCoin.AddComponent<MovingCoin>();
					
					lCoin.transform.parent = myTransform;
					lMovingCoin.SetScale(ref lStartPos, ref lTargetPos, ref lCoinData.myStartScale, ref lCoinData.myTargetScale, lCoinData.myDelayTimer * i, lCoinData.myUseStartZ);
									
				}
						
		}
			
		else if (aMessage.PMMessageType == PMMessageType.PM_MOVE_HEARTS)
		{
			MovingCoinData lCoinData = (MovingCoinData) aMessage.UserData;

			Vector3 lStartPos = myHeartTransform.position;
			Vector3 lTargetPos = lCoinData.myPosition;
			
			if (lCoinData.myReverse)
			{
				lTargetPos = myHeartTransform.position;
				lStartPos = lCoinData.myPosition;	
			}
			

				for (int i =0; i<lCoinData.myCount; i++ )
				{
					GameObject lHeart =(GameObject) GameObject.Instantiate(myHeartPrefab);
					MovingCoin lMovingCoin = lHeart.AddComponent<MovingCoin>();
					
					lHeart.transform.parent = myTransform;
					lMovingCoin.SetScale(ref lStartPos, ref lTargetPos, ref lCoinData.myStartScale, ref lCoinData.myTargetScale, lCoinData.myDelayTimer * i, lCoinData.myUseStartZ);
									
				}
						
		}			
	}	
}
