/// <summary>
/// Lists the available login choices: a default login plus two alternatives, with defaultLogin as
/// value 0.
/// </summary>
public enum LoginType
{
	
	defaultLogin,
	SinaLogin,
	TencentLogin
	
}
