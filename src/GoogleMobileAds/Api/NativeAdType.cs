namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Native ad kinds; CustomTemplate, at 0, is the only member.
	/// </summary>
	public enum NativeAdType
	{
		CustomTemplate = 0
	}
}
