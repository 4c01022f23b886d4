/*
 * Checks GameConfig's coins, power-up counters, experience points, ad counters, sound settings and
 * pause and quit analytics, each test on a fresh data folder from Scene.StartFresh. Results are
 * read through GameConfig's properties, and where an effect only shows in the log, through the
 * text captured by Scene.CaptureLog. For that reason CaptureLog must come before the call whose
 * log line is checked.
 */
using System.IO;
using Xunit;

public class EconomyTests
{
	[Fact]
	public void CoinsBuyPowerUpsThatAreUsedAndKept()
	{
		StringWriter log = Scene.CaptureLog();
		GameConfig config = Scene.StartFresh();
		// 1200 minus the three purchases minus 50 leaves 50, so the three items together cost
		// 1150; each counter goes from its default 3 to 4.
		config.IncreaseCurrentCoins(1200);
		Assert.Equal("success", config.OnBuyItem(GameConfig.BuyItem.Health));
		Assert.Equal("success", config.OnBuyItem(GameConfig.BuyItem.Protection));
		Assert.Equal("success", config.OnBuyItem(GameConfig.BuyItem.Investment));
		config.DecreaseCurrentCoins(50);
		Assert.Equal(50, config.CurrentCoins);
		Assert.Equal(new[] { 4, 4, 4 }, new[] { config.CurrentHealthCounter, config.CurrentProtectionCounter, config.CurrentInvestmentCounter });

		// Each use takes one from its counter and logs an analytics event named after the
		// power-up.
		config.OnHealthUsed();
		config.OnProtectionUsed();
		config.OnInvestmentUsed();
		foreach (string name in new[] { "Health", "Protection", "Investment" })
		{
			Assert.Contains("Analytics :: Event_Powerups_" + name + "Used", log.ToString());
		}
		// Restart builds a new scene on the same folder with no RequestToSaveFile call, so the
		// used counters (3) and the 50 coins must already be on disk.
		config = Scene.Restart();
		Assert.Equal(new[] { 3, 3, 3 }, new[] { config.CurrentHealthCounter, config.CurrentProtectionCounter, config.CurrentInvestmentCounter });
		Assert.Equal(50, config.CurrentCoins);
	}

	[Fact]
	public void BuyingWithTooFewCoinsChangesNothing()
	{
		GameConfig config = Scene.StartFresh();
		// One coin short: the buy must be refused with that text and leave both the coins and the
		// counter at their start values.
		config.IncreaseCurrentCoins(GameConfig.InvestmentCost - 1);

		Assert.Equal("insufficient funds", config.OnBuyItem(GameConfig.BuyItem.Investment));
		Assert.Equal(GameConfig.InvestmentCost - 1, config.CurrentCoins);
		Assert.Equal(3, config.CurrentInvestmentCounter);
	}

	[Fact]
	public void SubmittedXPMovesFromUnsyncedToServerXP()
	{
		GameConfig config = Scene.StartFresh();
		// 100 on the server plus 25 unsynced gives the total of 125; submitting moves the 25 into
		// ServerXP and empties the unsynced amount.
		config.UpdateServerXP(100);
		config.AddUnsyncedData(25);
		Assert.Equal(125, config.CurrentTotalExperiencePoints);

		config.OnXPSuccessfullySubmitted();
		Assert.Equal(125, config.ServerXP);
		Assert.Equal(0, config.UnsyncedData.AccumulatedXP);
	}

	[Fact]
	public void UnsyncedXPIsKeptForANewOrTheSamePlayerAndDroppedForAnother()
	{
		GameConfig config = Scene.StartFresh();
		// The unsynced 25 has no player id yet. The first id is adopted and kept, a repeat of it
		// changes nothing, and only a different id drops the XP to 0.
		config.AddUnsyncedData(25);
		config.CheckAndResetUnsyncedData("PF-1");
		config.CheckAndResetUnsyncedData("PF-1");
		Assert.Equal("PF-1", config.UnsyncedData.PlayFabID);
		Assert.Equal(25, config.UnsyncedData.AccumulatedXP);

		config.CheckAndResetUnsyncedData("PF-2");
		Assert.Equal("PF-2", config.UnsyncedData.PlayFabID);
		Assert.Equal(0, config.UnsyncedData.AccumulatedXP);
	}

	[Fact]
	public void AdsShowAtTheSecondMatchAndTheCountersStartAgain()
	{
		StringWriter log = Scene.CaptureLog();
		GameConfig config = Scene.StartFresh();
		// The setters act at the second step: one quick match shows no ad, while the second shows
		// the QuickMatch video ad. Each counter then goes back to 0, so their sum is 0.
		config.AdsQuickMatchCounter++;
		Assert.DoesNotContain("RewardedAds", log.ToString());
		config.AdsQuickMatchCounter++;
		config.AdsChallengeCounter += 2;
		config.AdsChampionshipCounter += 2;

		Assert.Equal(0, config.AdsQuickMatchCounter + config.AdsChallengeCounter + config.AdsChampionshipCounter);
		Assert.Contains("RewardedAds :: showing video ad for QuickMatch", log.ToString());
		Assert.Contains("RewardedAds :: showing video ad for Challenge", log.ToString());
		Assert.Contains("RewardedAds :: showing static interstitial ad", log.ToString());
		// Winning a championship shows one more interstitial, so the text appears twice; Split
		// yields one more part than there are occurrences.
		config.OnAdsChampionshipWon();
		Assert.Equal(2, log.ToString().Split("static interstitial").Length - 1);
	}

	[Fact]
	public void SoundSettingsMuteAndUnmuteTheAudioManager()
	{
		StringWriter log = Scene.CaptureLog();
		GameConfig config = Scene.StartFresh();
		// Setting the flags reaches AudioManager, whose log lines show the mute state of each
		// source.
		config.IsMusicOn = false;
		config.IsSFXOn = false;
		Assert.Contains("AudioManager :: Music muted : True", log.ToString());
		Assert.Contains("AudioManager :: SFX muted : True", log.ToString());

		config.IsMusicOn = true;
		config.IsSFXOn = true;
		Assert.Contains("AudioManager :: Music muted : False", log.ToString());
		Assert.Contains("AudioManager :: SFX muted : False", log.ToString());
	}

	[Fact]
	public void PauseAndQuitSendCoinsAndExperience()
	{
		StringWriter log = Scene.CaptureLog();
		GameConfig config = Scene.StartFresh();
		config.IncreaseCurrentCoins(70);
		config.AddUnsyncedData(30);

		// Scene.Send calls each component's method of that name; both events report the coins and
		// unsynced XP as Coins_70 and Exp_30.
		Scene.Send("OnApplicationPause");
		Scene.Send("OnApplicationQuit");
		Assert.Contains("Analytics :: Event_GameMinimized :: Coins : Coins_70 :: Exp : Exp_30", log.ToString());
		Assert.Contains("Analytics :: Event_GameQuit :: Coins : Coins_70 :: Exp : Exp_30", log.ToString());
	}
}
