using UnityEngine;

// The loading screen: RootSingleton keeps a reference to one (LoadingScreenManager), but nothing uses it.
public class LoadingScreenManager : MonoBehaviour
{
}
