using UnityEngine;


public class MovingCoinData
{
	public Vector3 myPosition;
	public int myCount;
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
			MovingCoinData mc = (MovingCoinData) aMessage.UserData;

			Vector3 poss = myMoneyTransform.position;
			Vector3 pose = mc.myPosition;
			
			if (mc.myReverse)
			{
				pose = myMoneyTransform.position;
				poss = mc.myPosition;	
			}
			

				for (int i =0; i<mc.myCount; i++ )
				{
					GameObject g =(GameObject) GameObject.Instantiate(myCoinPrefab);
					MovingCoin mv = g.AddComponent<MovingCoin>();
					
					g.transform.parent = myTransform;
					mv.SetScale(ref poss, ref pose, ref mc.myStartScale, ref mc.myTargetScale, mc.myDelayTimer * i, mc.myUseStartZ);
									
				}
						
		}
			
		else if (aMessage.PMMessageType == PMMessageType.PM_MOVE_HEARTS)
		{
			MovingCoinData mc = (MovingCoinData) aMessage.UserData;

			Vector3 poss = myHeartTransform.position;
			Vector3 pose = mc.myPosition;
			
			if (mc.myReverse)
			{
				pose = myHeartTransform.position;
				poss = mc.myPosition;	
			}
			

				for (int i =0; i<mc.myCount; i++ )
				{
					GameObject g =(GameObject) GameObject.Instantiate(myHeartPrefab);
					MovingCoin mv = g.AddComponent<MovingCoin>();
					
					g.transform.parent = myTransform;
					mv.SetScale(ref poss, ref pose, ref mc.myStartScale, ref mc.myTargetScale, mc.myDelayTimer * i, mc.myUseStartZ);
									
				}
						
		}			
	}	
}
