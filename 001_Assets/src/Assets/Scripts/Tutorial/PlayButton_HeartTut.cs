/*
 * Forwards the first click after each enable to HeartTutorial.Clicked; later clicks are ignored
 * until the next enable.
 */
using UnityEngine;

public class PlayButton_HeartTut : MonoBehaviour 
{
    public HeartTutorial myHeartTutorial;
    bool hasClicked;

    void OnEnable()
    {
        hasClicked = false;
    }
    
    void OnClick()
    {
        if(hasClicked == true)
        {
            return;
        }
        
        hasClicked = true;
        
        myHeartTutorial.Clicked();
    }
}
