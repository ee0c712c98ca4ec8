using UnityEngine;

// Base of WorldMenuManager, a menu that animates while the game is paused (its tweens ignore the time scale);
// it needs nothing from here.
public class AnimationIgnoreTimeScale : MonoBehaviour
{
}
