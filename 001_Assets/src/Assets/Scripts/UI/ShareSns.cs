using UnityEngine;

public class ShareSns : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    void OnClick()
    {
    }
}
