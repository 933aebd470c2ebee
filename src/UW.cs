namespace UW
{
	/// <summary>
	/// BuyKeyPanel and BuyPowerPanel import the namespace UW and use nothing from it; this type only
	/// gives the namespace a home.
	/// </summary>
	internal static class NamespaceAnchor
	{
	}
}
