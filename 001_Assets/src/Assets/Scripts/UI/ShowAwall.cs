using UnityEngine;
using Yodo1SDK;


public class ShowAwall : MonoBehaviour {
	
	public AwallType myAwallType;
	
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
		case 0:
			break;
			
		case 1:
			break;
			
		case 2:
			break;
			
		case 3:
			break;
			
		case 4:
			break;
			
		case 5:
			break;
			
		case 6:
			break;
		}
		
	}
}
