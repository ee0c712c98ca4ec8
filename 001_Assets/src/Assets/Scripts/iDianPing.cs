/*
 * Opens the fixed address in m_url through Application.OpenURL on each click.
 */
using UnityEngine;

public class iDianPing : MonoBehaviour {
	private string m_url = "http://promo.example?from=studio";
	
	// Use this for initialization
	void Start () {
	}
	
	void OnClick () {
		Application.OpenURL(m_url);
	}
}
