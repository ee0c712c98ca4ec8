// A store purchase, as handed to FlurryHelper.LogPurchase*; those log nothing, so it carries no data.
public class InAppInfo
{
}
