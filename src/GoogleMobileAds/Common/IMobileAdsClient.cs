/*
 * Contract for initializing the ads SDK with an app id and setting app volume or mute.
 */
namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;
	
	public interface IMobileAdsClient
	{
		void Initialize(string appId);

		void SetApplicationVolume(float volume);

		void SetApplicationMuted(bool muted);
	}
}
