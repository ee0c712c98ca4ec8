using UnityEngine;

// The "rate us" prompt, a component of the MainAppInit object (RootSingleton.RateOurGameManager). It was meant to
// show the prompt at random moments so it does not come up too often; nothing asks it to, so it does nothing.
public class iOSRateOurGameManager : MonoBehaviour
{
}
