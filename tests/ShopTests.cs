using System;
using System.Text.Json.Nodes;
using GoogleMobileAds.Api;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The shop opened from the world map: its cards, buying a pack from the billing service, free coins
/// and gems by video with their steps and cooldown, and the popups when no ad or no connection is
/// there.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// Waits out the launch, then opens the shop on tab 0, whose cards are the IAPCoins list;
	/// GemTab opens tab 1, whose cards are the IAPGems list.
	/// </summary>
	const string CoinTab = "wait 8;click UIIAPShop.manualShow 0;wait 1";
	const string GemTab = "wait 8;click UIIAPShop.manualShow 1;wait 1";
	/// <summary>
	/// Index 2 is the third card on each tab: the video card, with a reward and no price (IAPCoin2
	/// and IAPgem5 in the dumps).
	/// </summary>
	const string FreeCoins = "UIIAPShop.IAPTypeCards.IAPCoins.2";
	const string FreeGems = "UIIAPShop.IAPTypeCards.IAPGems.2";
	/// <summary>
	/// A fresh player starts with 300 coins and 10 gems, so each assertion's difference from these
	/// is what a step added.
	/// </summary>
	const string Coins = "meGameController.playerData.playerCurrencyStack._coins";
	const string Gems = "meGameController.playerData.playerCurrencyStack._gems";

	/// <summary>
	/// Repeats one video click and a 2 s wait `times` times; for example, Watch(FreeGems, 2) yields
	/// two click-and-wait pairs, and 0 yields an empty string.
	/// </summary>
	static string Watch(string card, int times)
	{
		return string.Concat(System.Linq.Enumerable.Repeat(";click " + card + ".watchvideoclick;wait 2", times));
	}

	[Fact]
	public void ShopShowsOneCardPerProductOnItsTabWithTheStorePrice()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			string output = run.Launch(CoinTab + ";texts;click UIIAPShop.toggleTabs 1;frames 1;texts;click UIIAPShop.manualShow 0;wait 1;print UIIAPShop.IAPTypeCards.IAPCoins.Count;print UIIAPShop.IAPTypeCards.IAPGems.Count");
			// Splits the output at the first gem-tab title: everything before it is the coin tab's
			// dump, everything from it on is the gem tab's. If the title is missing, IndexOf
			// returns -1 and Substring throws.
			string coinTab = output.Substring(0, output.IndexOf("Shop/ShopPopup/Title: Gems"));
			string gemTab = output.Substring(output.IndexOf("Shop/ShopPopup/Title: Gems"));

			// The first priority is the featured card, the others go in the grid; a video card has no price.
			Assert.Contains("CoinPanel/CoinFeatured/IAPCoin0/CardName: Pile of Coins", coinTab);
			Assert.Contains("CoinPanel/CoinFeatured/IAPCoin0/PriceRoot/Price: $0.99", coinTab);
			Assert.Contains("CoinPanel/CoinGrid/IAPCoin1/PriceRoot/Price: $2.49", coinTab);
			Assert.Contains("CoinPanel/CoinGrid/IAPCoin2/Reward: 30", coinTab);
			Assert.DoesNotContain("IAPCoin2/PriceRoot", coinTab);
			Assert.DoesNotContain("GemPanel", coinTab);
			Assert.Contains("GemPanel/GemFeatured/IAPgem3/PriceRoot/Price: $1.99", gemTab);
			Assert.Contains("GemPanel/GemGrid/IAPgem4/CardName: Chest of Gems", gemTab);
			Assert.Contains("GemPanel/GemGrid/IAPgem4/PriceRoot/Price: $4.99", gemTab);
			Assert.Contains("GemPanel/GemGrid/IAPgem5/Reward: 2", gemTab);
			// Limits the check to the gem tab's dump, which ends where the printed card counts
			// begin, after the shop has been reopened on tab 0.
			Assert.DoesNotContain("CoinPanel", gemTab.Substring(0, gemTab.IndexOf("UIIAPShop.IAPTypeCards")));
			// Opening the shop again builds no second set of cards.
			Assert.Equal("3", HostRun.Value(output, "UIIAPShop.IAPTypeCards.IAPCoins.Count"));
			Assert.Equal("3", HostRun.Value(output, "UIIAPShop.IAPTypeCards.IAPGems.Count"));
		}
	}

	[Fact]
	public void BuyingAPackTheBillingServiceDeclinesAddsNothing()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			string output = run.Launch(CoinTab + ";click UIIAPShop.IAPTypeCards.IAPCoins.0.buyproduxt;wait 1;print " + Coins + ";print meGameController.playerData.IAPRepeatCount;print meGameController.playerData.FirstIAP");

			Assert.Contains("analytics: IAP_Purchased xp_level=1 event_name=IAP_Screen_Failed cuisine_id=1 level=1 product_id=coins_small success=false", output);
			Assert.Contains("price=$0.99 iap_count=0", output);
			Assert.DoesNotContain("First_Iap", output);
			Assert.Equal("300", HostRun.Value(output, Coins));
			Assert.Equal("0", HostRun.Value(output, "meGameController.playerData.IAPRepeatCount"));
			Assert.Equal("False", HostRun.Value(output, "meGameController.playerData.FirstIAP"));
			// The trailing comma pins the value to exactly 300, so a value such as 3000 cannot
			// match.
			Assert.Contains("\"_coins\":300,", run.ReadSave());
		}
	}

	[Fact]
	public void APaidPurchaseWithoutAValidReceiptIsHeldBackAndAddsNothing()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			// Index 1 of the gem list is the first grid card (IAPgem4, $4.99); "pays" lets the
			// payment succeed, so the purchase reaches the receipt check.
			string output = run.Launch(GemTab + ";click UIIAPShop.IAPTypeCards.IAPGems.1.buyproduxt;wait 1;print " + Gems + ";print meGameController.playerData.IAPRepeatCount;print meGameController.playerData.FirstIAP", testSwitch: "pays");

			// Paid, the purchase reaches the receipt check, which holds it pending: no reward, and no
			// failure either.
			Assert.DoesNotContain("IAP_Purchased", output);
			Assert.DoesNotContain("First_Iap", output);
			Assert.Equal("10", HostRun.Value(output, Gems));
			Assert.Equal("0", HostRun.Value(output, "meGameController.playerData.IAPRepeatCount"));
			Assert.Equal("False", HostRun.Value(output, "meGameController.playerData.FirstIAP"));
		}
	}

	[Fact]
	public void AVideoAddsItsCardsRewardAndTheLastStepStartsTheCooldown()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			// Traced: one coin video adds 30 (300 to 330), then three gem videos add 2 each (10 to
			// 12, then 16). That is four successful videos in all, and the third gem video uses up
			// the card's three steps.
			string output = run.Launch(CoinTab + Watch(FreeCoins, 1) + ";print " + Coins + ";print UIRoot.root.CoinsText.text"
				+ ";click UIIAPShop.toggleTabs 1;frames 1" + Watch(FreeGems, 1) + ";print " + Gems + Watch(FreeGems, 2)
				+ ";print meGameController.playerData.sumVideoAdSuccess;texts;print " + FreeGems + ".VideoButton.activeSelf");

			Assert.Equal("330", HostRun.Value(output, Coins));
			Assert.Equal("330", HostRun.Value(output, "UIRoot.root.CoinsText.text"));
			Assert.Contains("analytics: Video_Ad_Watched xp_level=1 screen=IAP_Screen placement=IAP_Free_Coins", output);
			Assert.Contains(Gems + " = 12", output);
			Assert.Contains("UIRoot.GemsText: 16", output);
			Assert.Equal("4", HostRun.Value(output, "meGameController.playerData.sumVideoAdSuccess"));
			Assert.Contains("analytics: Video_Ads_3Plus xp_level=1 screen=IAP_Screen placement=IAP_Free_Gems", output);
			// Three steps of three: the video button gives way to the cooldown's countdown.
			Assert.Equal("False", HostRun.Value(output, FreeGems + ".VideoButton.activeSelf"));
			// Only the prefix is matched, so any seconds from 50 to 59 pass; this leaves a few
			// seconds between the cooldown's start and the dump.
			Assert.Contains("GemGrid/IAPgem5/VideoTimer/TimerText: 03:59:5", output);
			string save = run.ReadSave();
			Assert.Contains("{\"ID\":\"free_gems\",\"TimerStepCount\":3}", save);
			Assert.Contains("\"_gems\":16,", save);
			// The cooldown's start flag lives in the prefs, keyed by a prefix and the card ID,
			// which is why it outlasts a restart in the next test.
			Assert.Contains("\"StartedTimer10000free_gems\": 1", run.Prefs());
		}
	}

	[Fact]
	public void TheCooldownOutlastsARestartAndEndsOnceItsTimeHasPassed()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			// Three videos use up the gem card's steps, starting the cooldown, which the second
			// launch must still show.
			run.Launch(GemTab + Watch(FreeGems, 3));
			string blocked = run.Launch(GemTab + ";print " + FreeGems + ".VideoButton.activeSelf;print " + FreeGems + ".VideoTimer.activeSelf");

			Assert.Equal("False", HostRun.Value(blocked, FreeGems + ".VideoButton.activeSelf"));
			Assert.Equal("True", HostRun.Value(blocked, FreeGems + ".VideoTimer.activeSelf"));

			// The device's clock passes the cooldown (4 hours) since it started.
			JsonObject prefs = JsonNode.Parse(run.Prefs()).AsObject();
			string key = "10000free_gems";
			// Rebuilds the stored start time from its six prefs fields and moves it back 14401 s,
			// one second past the 14400 s of four hours, then writes the fields back.
			DateTime start = new DateTime((int)prefs["DateTimeY" + key], (int)prefs["DateTimeM" + key], (int)prefs["DateTimeD" + key],
				(int)prefs["DateTimeH" + key], (int)prefs["DateTimeMin" + key], (int)prefs["DateTimeS" + key]).AddSeconds(-14401);
			prefs["DateTimeY" + key] = start.Year;
			prefs["DateTimeM" + key] = start.Month;
			prefs["DateTimeD" + key] = start.Day;
			prefs["DateTimeH" + key] = start.Hour;
			prefs["DateTimeMin" + key] = start.Minute;
			prefs["DateTimeS" + key] = start.Second;
			run.WritePrefs(prefs.ToJsonString());

			// The button is back, and one more video raises the gems from 16 to 18 and restarts
			// the step count at 1.
			string output = run.Launch(GemTab + ";print " + FreeGems + ".VideoButton.activeSelf" + Watch(FreeGems, 1) + ";print " + Gems);

			Assert.Equal("True", HostRun.Value(output, FreeGems + ".VideoButton.activeSelf"));
			Assert.Equal("18", HostRun.Value(output, Gems));
			Assert.Contains("{\"ID\":\"free_gems\",\"TimerStepCount\":1}", run.ReadSave());
		}
	}

	[Fact]
	public void WithNoAdOrNoConnectionItsPopupShowsAndNothingIsAdded()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			// With "no-ads" every ad fails to load, so the ad popup shows rather than the
			// connection popup, and the step count stays 0.
			string noAds = run.Launch(GemTab + Watch(FreeGems, 1) + ";print " + Gems + ";print UIRoot.root.UIAds.root.activeSelf;print UIRoot.root.UIConnection.root.activeSelf", testSwitch: "no-ads");

			Assert.Equal("10", HostRun.Value(noAds, Gems));
			Assert.Equal("True", HostRun.Value(noAds, "UIRoot.root.UIAds.root.activeSelf"));
			Assert.Equal("False", HostRun.Value(noAds, "UIRoot.root.UIConnection.root.activeSelf"));
			Assert.Contains("analytics: Video_Ad_Failed xp_level=1 screen=Shop_screen level=1 cuisine_id=1 placement=IAP_Free_Gems", noAds);
			Assert.Contains("{\"ID\":\"free_gems\",\"TimerStepCount\":0}", run.ReadSave());
		}
		using (HostRun run = HostRun.PastTutorial())
		{
			// Offline, the connection popup shows for both the video and the purchase, and neither
			// the ad-failed nor the purchase event is sent.
			string offline = run.Launch(CoinTab + Watch(FreeCoins, 1) + ";print UIRoot.root.UIAds.root.activeSelf;print UIRoot.root.UIConnection.root.activeSelf"
				+ ";click UIRoot.root.UIConnection.Hide;click UIIAPShop.IAPTypeCards.IAPCoins.0.buyproduxt;wait 1;print " + Coins + ";print UIRoot.root.UIConnection.root.activeSelf", offline: true);

			Assert.Contains("UIRoot.root.UIAds.root.activeSelf = False", offline);
			// Shown by the video, closed, and shown again by the purchase.
			Assert.Equal(2, offline.Split("UIRoot.root.UIConnection.root.activeSelf = True").Length - 1);
			Assert.Equal("300", HostRun.Value(offline, Coins));
			Assert.DoesNotContain("Video_Ad_Failed", offline);
			Assert.DoesNotContain("IAP_Purchased", offline);
		}
	}
}

/// <summary>
/// A test's own switch of a stand-in, in the host's process: HostRun.Launch with a test switch loads
/// this assembly as a .NET startup hook, which runs this before the host's Main. "pays" makes the
/// billing stand-in pay; "no-ads" makes every ad fail to load.
/// </summary>
internal class StartupHook
{
	public static void Initialize()
	{
		switch (Environment.GetEnvironmentVariable("HOST_TEST_SWITCH"))
		{
			case "pays":
				StandardPurchasingModule.SetPaysForTests(true);
				break;
			case "no-ads":
				MobileAds.SetAdsAvailableForTests(false);
				break;
		}
	}
}
