// Stand-in for NGUI 2.x (UISlicedSprite): a nine-sliced sprite; same state as UISprite.
public class UISlicedSprite : UISprite
{
}
