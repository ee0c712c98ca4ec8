using UnityEngine;

/// <summary>
/// On each enable, fills the sale percentage, title and description labels with strings stored in
/// PlayerPrefs.
/// </summary>
public class AmuletSalePresentation : MonoBehaviour
{
    public UILabel myProcentLabel;
    public UILabel myTitleLabel;
    public UILabel myDescLabel;

    void OnEnable()
    {
        myProcentLabel.text = PlayerPrefs.GetString("Show_Sale_Procentage");
        myTitleLabel.text = PlayerPrefs.GetString("Sale_Title");
        myDescLabel.text = PlayerPrefs.GetString("Sale_Description");
    }
}
