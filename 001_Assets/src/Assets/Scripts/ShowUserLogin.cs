/*
 * Toggles which of two login button objects is visible. OnEnable chooses from loginType, which is
 * forced to defaultLogin when bDefaultLogin is set. OnClick repeats the choice for the two named
 * types, and OnDisable hides both buttons.
 */
using UnityEngine;

public class ShowUserLogin : MonoBehaviour {
	const int defaultLogin = 0;
	const int sinaLogin = 1;
	const int tencentLogin = 2;
	public GameObject buttonSina;
	public GameObject btSinaLogin;
	public GameObject btTencentLogin;
	bool myHasClicked;
	public LoginType loginType;
	public bool bDefaultLogin;
	
	// Use this for initialization
	void Start () {
	}

	void OnEnable(){
	   // bDefaultLogin overrides whatever loginType was set in the inspector, and the field keeps
	   // the overridden value after this call.
	   if (bDefaultLogin) {
	       loginType = LoginType.defaultLogin;
	   }
			   
	   switch(loginType) {
	        case LoginType.SinaLogin:
			  btTencentLogin.SetActiveRecursively(false);
			  btSinaLogin.SetActiveRecursively(true);
			  break;
		     case LoginType.TencentLogin:
			  btTencentLogin.SetActiveRecursively(true);
			  btSinaLogin.SetActiveRecursively(false);
			  break;
			  
			// defaultLogin shows the same button as SinaLogin: btSinaLogin is on and
			// btTencentLogin is off.
			case LoginType.defaultLogin:
			  btTencentLogin.SetActiveRecursively(false);
			  btSinaLogin.SetActiveRecursively(true);
			  break;
		}
		myHasClicked = false;
	}
	void OnDisable(){
		Debug.Log("ShowSinaUser.....OnDisable");
	    btTencentLogin.SetActiveRecursively(false);
        btSinaLogin.SetActiveRecursively(false);
	}

	void OnClick () {
		// Unlike OnEnable, this switch has no defaultLogin case, so a click in that mode leaves
		// both buttons as they were.
		switch(loginType) {
	        case LoginType.SinaLogin:
			  btTencentLogin.SetActiveRecursively(false);
			  btSinaLogin.SetActiveRecursively(true);
			  break;
		     case LoginType.TencentLogin:
			  btTencentLogin.SetActiveRecursively(true);
			  btSinaLogin.SetActiveRecursively(false);
			  break;
		}
		
		if (myHasClicked) {
			return;
		}
		myHasClicked = true;
	}
	
	public void Activate()
	{

	}
}
