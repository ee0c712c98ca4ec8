// Stand-in for NGUI 2.x (UIAnchor): would pin its object to a screen side; only enabled is used, so it does nothing.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
