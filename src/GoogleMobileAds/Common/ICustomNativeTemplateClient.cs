/*
 * Contract for a custom native template ad: reading its template id, text and image assets by key,
 * and reporting clicks and impressions.
 */
namespace GoogleMobileAds.Common
{
	using System.Collections.Generic;
	using GoogleMobileAds.Api;
	
	public interface ICustomNativeTemplateClient
	{
		string GetTemplateId();

		byte[] GetImageByteArray(string key);

		List<string> GetAvailableAssetNames();

		string GetText(string key);

		void PerformClick(string assetName);

		void RecordImpression();
	}
}
