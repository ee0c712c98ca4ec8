// Screen class behind CustomUtility.CurrentFovPlatform: callers adjust for iPhone 5 (16:9) and iPad (4:3),
// everything else (the 3:2 default) is FOVP_DEFAULT.
public enum FOVPlatform
{
	FOVP_DEFAULT = 0,
	FOVP_IPHONE5 = 1,
	FOVP_IPAD = 2
}
