// The store: ad items and their cooldowns and fallbacks, jewel items, purchases (answered unpaid unless the test
// completes one), the offer-wall's rewards, the OneStore manager, and the store's texts.
using System.Text;
using GoogleMobileAds.Api;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : GameTest
{
	// Play with server time on, the store open on its item tab, the start's messages read.
	void OpenStore()
	{
		// Server time is started before Play so the game sees it as on from its start, which the
		// next assertion checks; the ad cooldowns read in these tests depend on it.
		StartTimeServer();
		Play();
		Do("wait 2");
		Assert.True(Game.GetNetworkManager().IsServerTimeOn());
		Do("click STORE/PanelButton");
		// The start's queued boxes are closed here, so a later Messages call returns only the
		// texts the test itself caused.
		Messages();
	}

	// Every queued message, each read and closed with OK.
	static string Messages()
	{
		var sb = new StringBuilder();
		// At most 20 boxes are read, with a 0.3 s wait before each, so the loop ends after about 6
		// s even if boxes keep coming. It stops at the first wait that finds the box hidden, so
		// with no box at all it returns an empty string.
		for (int i = 0; i < 20; i++)
		{
			Do("wait 0.3");
			if (!Scene.MsgBox.activeSelf) break;
			sb.Append(Game.GetMsgBoxManager().MsgBoxText.text).Append('\n');
			Do("click MsgBox/OK");
		}
		return sb.ToString();
	}

	// The record's fields that the game keeps internal.
	static int[] Buffs => Player.record.PlayerBuffs;
	static int[] Daily => Player.record.DailyDatas;
	/// <summary>
	/// True once the stored check time for t has passed, as judged by IsTimeCheck; false while that
	/// item is cooling down.
	/// </summary>
	static bool Ready(UI.CHECKTIME t) => Player.record.IsTimeCheck(Player.record.CheckTimes[(int)t]);
	static GreateValue Gold => Player.record.Gold.CurrentGValue;

	// The price label of a row of the item tab.
	static string Price(int row) =>
		Scene.UIMgr.GetStoreUI().StorePanels[0].transform.GetChild(row).GetComponentsInChildren<UnityEngine.UI.Text>()[2].text;

	[Fact]
	public void AdItemsPayThenCoolDownAndJewelItemsSpendJewelsOrRefuse()
	{
		OpenStore();
		var r = Player.record;
		// Before any ad has been watched, the first row shows the watch-ad label rather than a
		// countdown.
		Assert.Equal("광고 보기", Price(0));
		int jewel = r.Jewel;
		Do("click ItemPanel/StoreLine/StoreButton 1");
		// A range is asserted rather than an exact amount, since the paid jewels vary between 10
		// and 12.
		Assert.InRange(r.Jewel - jewel, 10, 12);
		Do("wait 1.2");
		// A countdown starting "09:5" means nine minutes and fifty-odd seconds remain, so a
		// cooldown of about ten minutes has just begun.
		Assert.StartsWith("09:5", Price(0));
		jewel = r.Jewel;
		Do("click ItemPanel/StoreLine/StoreButton 1");	// cooling down: nothing
		Assert.Equal(jewel, r.Jewel);

		// Gold starts below the ad's gold, so the rise checked next can only come from the ad
		// paying.
		Assert.True(Gold < Game.GetQuestManager().GetAdsGold());
		Do("click ItemPanel/StoreLine/StoreButton 2");	// AdMob for a player who never paid
		Assert.True(Gold >= Game.GetQuestManager().GetAdsGold());
		Assert.False(Ready(UI.CHECKTIME.ADS_GOLD));
		Do("click ItemPanel/StoreLine/StoreButton 3");
		Do("click ItemPanel/StoreLine/StoreButton 4");
		Assert.InRange(Buffs[(int)PLAYER.BUFF.SPEED_BUFF], 2900, 6000);
		Assert.InRange(Buffs[(int)PLAYER.BUFF.ATTACK_BUFF], 2900, 6000);
		Assert.False(Ready(UI.CHECKTIME.ADS_POWER));

		// With 900 jewels, the 800-jewel chest leaves 100, the second chest is refused, and the
		// 50-jewel buff leaves 50.
		r.Jewel = 900;
		Do("click ItemPanel/StoreLine/StoreButton 9");	// gold chest, 800 jewels
		Assert.Equal(100, r.Jewel);
		Do("click ItemPanel/StoreLine/StoreButton 9");	// refused: jewels short
		Assert.Equal(100, r.Jewel);
		Do("click ItemPanel/StoreLine/StoreButton 7");	// critical buff, 50 jewels
		Assert.Equal(50, r.Jewel);
		Assert.InRange(Buffs[(int)PLAYER.BUFF.CRITICAL_BUFF], 17900, 18000);
	}

	[Fact]
	public void WithNoAdFifteenFreeAdsADayPayThenAMessageSaysNone()
	{
		// Both ad sources are made to fail. These are static flags, so the finally block restores
		// them for the other tests.
		Advertisement.Ready = false;
		MobileAds.NoFill = true;
		try
		{
			OpenStore();
			var r = Player.record;
			int jewel = r.Jewel;
			Do("click ItemPanel/StoreLine/StoreButton 1");
			Do("click ItemPanel/StoreLine/StoreButton 3");	// while the first ad is still sought
			Do("wait 1.5");
			Assert.InRange(r.Jewel - jewel, 10, 12);
			// Daily[0] counts today's free ads; a value of 1 matches the "(1/15)" text checked
			// below.
			Assert.Equal(1, Daily[0]);
			string m = Messages();
			Assert.Contains("광고가 이미 재생 중입니다.", m);
			Assert.Contains("(1/15)", m);

			// AdMob has no video: each try counts a failure and pays nothing; after five, Unity Ads' free ads pay.
			for (int i = 1; i <= 5; i++)
			{
				Do("click ItemPanel/StoreLine/StoreButton 2");
				Assert.Equal(i, r.GetRecordData(PLAYER.RECORD.ADS_FAIL));
				Assert.True(Ready(UI.CHECKTIME.ADS_GOLD));
			}
			Assert.Contains("지금은 볼 수 있는 광고가 없습니다.", Messages());
			Do("click ItemPanel/StoreLine/StoreButton 2");
			Do("wait 1.5");
			Assert.Equal(2, Daily[0]);
			Assert.False(Ready(UI.CHECKTIME.ADS_GOLD));
			Messages();

			// Setting the count to the daily limit makes the next ad request fail, so the attack
			// buff stays 0 and the box shows only the no-ad text.
			Daily[0] = UnityAds.FREE_ADS_COUNT;
			Do("click ItemPanel/StoreLine/StoreButton 4");
			Do("wait 1.5");
			Assert.Equal(0, Buffs[(int)PLAYER.BUFF.ATTACK_BUFF]);
			Assert.Equal("지금은 볼 수 있는 광고가 없습니다.\n", Messages());
		}
		finally { Advertisement.Ready = true; MobileAds.NoFill = false; }
	}

	[Fact]
	public void PurchasesAreAnsweredUnpaidAndACompletedOnePaysItsProduct()
	{
		OpenStore();
		var r = Player.record;
		int jewel = r.Jewel; long point = r.Point;
		Do("click StoreButtonObj/PanelButton 2");
		for (int i = 1; i <= 5; i++) Do($"click JewelPanel/StoreLine/StoreButton {i}");
		Do("click StoreButtonObj/PanelButton 3");
		// None of these eight purchase clicks may change jewels, points or the paid flag, or queue
		// any message.
		for (int i = 1; i <= 3; i++) Do($"click PackagePanel/StoreLine/StoreButton {i}");
		Assert.Equal(jewel, r.Jewel);
		Assert.Equal(point, r.Point);
		Assert.False(r.bPayment);
		Assert.Equal("", Messages());

		// Completing this product pays 500 jewels, marks the player as paying, and sets the
		// critical buff counter to 12000.
		UnityPurchasing.CompletePurchaseForTest("archer3_jewel2900");
		Assert.Equal(jewel + 500, r.Jewel);
		Assert.True(r.bPayment);
		Assert.Equal(12000, Buffs[(int)PLAYER.BUFF.CRITICAL_BUFF]);
		UnityPurchasing.CompletePurchaseForTest("archer3_cho");
		// This package adds 1100 jewels on top of the earlier 500 (1600 in all) and 20000 points.
		Assert.Equal(jewel + 1600, r.Jewel);
		Assert.Equal(point + 20000, r.Point);
		string m = Messages();
		Assert.Contains("500 보석 아이템 지급 및 버프 지급", m);
		Assert.Contains("초심자 패키지 지급", m);

		Advertisement.Ready = false;	// a paying player's gold ad goes to Unity Ads (here its free ads), not AdMob
		try { Do("click StoreButtonObj/PanelButton 1"); Do("click ItemPanel/StoreLine/StoreButton 2"); Do("wait 1.5"); }
		finally { Advertisement.Ready = true; }
		// A daily count of 1 shows the gold ad was paid through the free-ad path.
		Assert.Equal(1, Daily[0]);
		Assert.False(Ready(UI.CHECKTIME.ADS_GOLD));
	}

	[Fact]
	public void OfferWallPaysNothingOnCloseAndEachRewardKeyOnce()
	{
		OpenStore();
		var r = Player.record;
		int jewel = r.Jewel;
		Do("click StoreButtonObj/PanelButton 4");
		// With no pending reward, the offer-wall tab pays nothing and the item panel stays
		// current.
		Assert.Equal(jewel, r.Jewel);
		Assert.Equal(UI.STOREPANEL.ITEM, Scene.UIMgr.GetStoreUI().CurrentStorePanel);

		IgaworksUnityPluginAOS.AddPendingRewardForTest("c1", "campaign", "30", "cv1", "key1");
		Do("click StoreButtonObj/PanelButton 4");
		Assert.Equal(jewel + 30, r.Jewel);
		Assert.Contains("보석 지급 30", Messages());
		// The same reward key is queued again; it must pay nothing and show the already-received
		// text.
		IgaworksUnityPluginAOS.AddPendingRewardForTest("c1", "campaign", "30", "cv1", "key1");
		Do("click StoreButtonObj/PanelButton 4");
		Assert.Equal(jewel + 30, r.Jewel);
		Assert.Contains("이미 받은 보상입니다.", Messages());
	}

	[Fact]
	public void OneStorePaymentIsAnErrorUntilATestSendsSuccess()
	{
		Play();
		var r = Player.record;
		int jewel = r.Jewel; long point = r.Point;
		var onestore = Game.GetComponentInChildren<OneStoreInAppManager>();
		// Only Play is needed here, not the store. The payment request logs PaymentError and pays
		// nothing until the test completes the payment.
		Assert.Contains("PaymentError", Logged(() => onestore.RequestPaymenet(5)));
		Assert.Equal(jewel, r.Jewel);
		Assert.False(r.bPayment);
		AndroidJavaObject.CompletePaymentForTest();
		Assert.Equal(jewel + 100, r.Jewel);
		Assert.Equal(point + 5000, r.Point);
		Assert.True(r.bPayment);
	}

	[Fact]
	public void TextsFollowTheLanguageAndPricesCountDownEachSecond()
	{
		OpenStore();
		string s = Do("screen");
		Assert.Contains("StoreName: 무료 보석", s);
		Assert.Contains($"StoreScript: {Game.GetQuestManager().GetAdsGold()} 골드를 받습니다.", s);
		Do("click ItemPanel/StoreLine/StoreButton 1");
		Do("wait 1.1");
		string before = Price(0);
		Do("wait 3");
		// Each label is read as mm:ss and parsed as hh:mm:ss. For example, "09:58" becomes
		// 00:09:58, or 598 s. The two readings taken 3 s apart must differ by 2 to 4 s.
		Assert.InRange(System.TimeSpan.Parse("00:" + before).TotalSeconds - System.TimeSpan.Parse("00:" + Price(0)).TotalSeconds, 2, 4);

		// The language is switched from the ranking panel, and then the store is opened again so
		// its texts are rebuilt.
		Do("click RANKING/PanelButton");
		Do("click EnglishButton");
		Do("click STORE/PanelButton");
		s = Do("screen");
		Assert.Contains("StoreName: Free Gems", s);
		Assert.Contains("PanelButtonText: Package", s);
		Assert.Contains($"StoreScript: {Game.GetQuestManager().GetJewelGold2()} gold for gems.", s);
		Do("click StoreButtonObj/PanelButton 2");
		Assert.Contains("PointText: $0.99", Do("screen"));
	}
}
