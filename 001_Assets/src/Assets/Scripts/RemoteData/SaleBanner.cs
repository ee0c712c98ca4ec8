using UnityEngine;

/// <summary>
/// Shown only when the stored Show_Sale_Banner flag is nonzero, in which case it displays the
/// stored sale percentage.
/// </summary>
public class SaleBanner : MonoBehaviour
{
    public UILabel myProcentageLabel;

	void OnEnable()
    {
        // An unset key also reads as 0, which hides the banner.
        if (PlayerPrefs.GetInt("Show_Sale_Banner") == 0)
        {
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            myProcentageLabel.text = PlayerPrefs.GetString("Show_Sale_Procentage");
        }
    }
}
