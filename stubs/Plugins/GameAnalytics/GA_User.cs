// Stand-in for GameAnalytics (GA_User): only its Gender enum is used.
public class GA_User
{
	public enum Gender
	{
		Unknown
	}
}
