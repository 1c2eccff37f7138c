// Stand-in for Unity IAP (billing service) and Unity Ads: only the types the game names. Nothing in
// the game buys, so nothing is ever paid.
namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
	}

	public interface IDetailedStoreListener : IStoreListener
	{
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>
	/// Named by a using directive only.
	/// </summary>
	public static class Advertisement
	{
	}
}
