/*
 * Caches its object's UILabel and an empty float list with capacity three; enabling does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecondsFromStars : MonoBehaviour
{

    private List<float> myTimes;
    private UILabel myLabel;

	void Awake() 
	{
        myTimes = new List<float>(3);

        myLabel = GetComponent<UILabel>();
	}

	void OnEnable() 
	{
	
	}
	
}
