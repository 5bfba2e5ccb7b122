using AppodealAds.Unity.Android;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity
{
	internal class AppodealAdsClientFactory
	{
		/// <summary>
		/// Always returns the Android client; no other platform is chosen here.
		/// </summary>
		internal static IAppodealAdsClient GetAppodealAdsClient()
		{
			return new AndroidAppodealClient ();
		}
	}
}
