// Stand-in for the IGAWorks Android plugin (IgaworksUnityAOS: sessions, user id, Adpopcorn offer-wall): session starts
// and ends are logged; opening the offer-wall logs it and closes it at once with nothing earned, then calls OnClosedOfferwallPage (once the
// offer-wall listener is set). Rewards are only those a test queues with AddPendingRewardForTest:
// getClientPendingRewardItems hands each to OnGetRewardInfo (once the reward listener is set), and
// didGiveRewardItem answers OnDidGiveRewardItemRequestResult with true once per queued reward key, false otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static Action OnClosedOfferwallPage;
		public static Action<string, string, string, string, string> OnGetRewardInfo; // campaign key, name, quantity, cv, reward key
		public static Action<bool, string> OnDidGiveRewardItemRequestResult; // success, reward key

		static bool offerwallListener, rewardListener;
		static string userId = "";
		static readonly List<string[]> pending = new List<string[]>();

		public static void InitPlugin() { }

		/// <summary>Test only: the server now holds this reward for the player (as if an offer was completed).</summary>
		public static void AddPendingRewardForTest(string campaignKey, string campaignName, string quantity, string cv, string rewardKey)
		{
			pending.Add(new[] { campaignKey, campaignName, quantity, cv, rewardKey });
		}

		public static class Common
		{
			public static void startSession() { Debug.Log("Igaworks: session started"); }
			public static void endSession() { Debug.Log("Igaworks: session ended"); }
			public static void setUserId(string id) { userId = id; }
		}

		public static class Adpopcorn
		{
			public static void setAdpopcornOfferwallEventListener() { offerwallListener = true; }
			public static void setClientRewardEventListener() { rewardListener = true; }
			public static void openDialogTypeOfferwall() { openOfferwall(); }

			public static void openOfferwall()
			{
				Debug.Log("Adpopcorn: offer-wall opened for " + userId + " and closed, nothing earned");
				if (offerwallListener && OnClosedOfferwallPage != null) OnClosedOfferwallPage();
			}

			public static void getClientPendingRewardItems()
			{
				if (!rewardListener || OnGetRewardInfo == null) return;
				foreach (string[] r in pending.ToArray()) OnGetRewardInfo(r[0], r[1], r[2], r[3], r[4]);
			}

			public static void didGiveRewardItem(string cv, string rewardKey)
			{
				bool ok = pending.RemoveAll(r => r[3] == cv && r[4] == rewardKey) > 0;
				if (rewardListener && OnDidGiveRewardItemRequestResult != null) OnDidGiveRewardItemRequestResult(ok, rewardKey);
			}
		}
	}
}
