/*
 * Holds an ad wall type set on the component and, on a click, matches its integer value against
 * seven constants numbered 0 to 6.
 */
using UnityEngine;
using Yodo1SDK;


public class ShowAwall : MonoBehaviour {
	
	public AwallType myAwallType;
	
	/// <summary>
	/// These values must equal AwallType's underlying integers, because the switch compares them
	/// with (int)myAwallType.
	/// </summary>
	const int VALDEDOR_ADWALL_IMMOB=0;
	const int VALDEDOR_ADWALL_DIANRU=1;
	const int VALDEDOR_ADWALL_YOUMI=2;
	const int VALDEDOR_ADWALL_Tapjoy=3;
	const int VALDEDOR_ADWALL_DoMob=4;
	const int VALDEDOR_ADWALL_ADER=5;
	const int VALDEDOR_ADWALL_AppDriver=6;
	
	
	// Use this for initialization
	void Awake () {
	}

    public void Start()
    {

    }

    void OnEnable()
    {
    }
	
	void OnClick()
	{
		switch((int)myAwallType)
		{
		case VALDEDOR_ADWALL_IMMOB:
			break;
			
		case VALDEDOR_ADWALL_DIANRU:
			break;
			
		case VALDEDOR_ADWALL_YOUMI:
			break;
			
		case VALDEDOR_ADWALL_Tapjoy:
			break;
			
		case VALDEDOR_ADWALL_DoMob:
			break;
			
		case VALDEDOR_ADWALL_ADER:
			break;
			
		case VALDEDOR_ADWALL_AppDriver:
			break;
		}
		
	}
}
