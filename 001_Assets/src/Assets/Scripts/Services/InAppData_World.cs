/// <summary>
/// Pairs a product identifier string with a parameterless action delegate.
/// </summary>
internal struct InAppData_World
{
	public string myProductIdentifier;
	public System.Action myFunction;
}
