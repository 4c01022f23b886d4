/*
 * Checks that what a player earns, signs in with and marks as done is still there after
 * Scene.Restart, which starts GameConfig again on the same data folder. It also checks that
 * LogOutUser removes the sign-in data.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ProgressIsKeptAcrossStarts()
	{
		GameConfig config = Scene.StartFresh();
		config.IncreaseCurrentCoins(400);
		// 400 coins, less the protection, plus 1000 later gives 1050, so protection costs 350; its
		// counter goes from 3 to 4.
		config.OnBuyItem(GameConfig.BuyItem.Protection);
		// Tournament 9 raises the primary accuracy to 25. Challenge id 2 is the third challenge,
		// whose counter goes to 2, and the XP totals 100 + 40 = 140.
		config.IncreasePlayerPrimaryAttributesAccordingToTournament(9);
		config.AddStats(new GameplayStats { iSmashCount = 7 });
		config.UpdatePlayerPhysicalAttributeByTypeAndID(ShopItem.Type.Outfit, "Outfit 2");
		config.IncrementChallengeUnlockedCounterByChallengeID(2);
		config.UpdateServerXP(100);
		config.AddUnsyncedData(40);
		config.SignedUpOnce = true;
		config.IncreaseCurrentCoins(1000);
		config.OnGoogleLinkedSuccessfully();
		config.RequestToSaveFile();

		config = Scene.Restart();
		Assert.Equal(1050, config.CurrentCoins);
		Assert.Equal(4, config.CurrentProtectionCounter);
		Assert.Equal(25, config.PrimaryPlayerAttributes.Accuracy);
		Assert.Equal(7, config.PlayerGameplayStats.iSmashCount);
		Assert.Equal(GameConfig.OutfitTypes.Outfit2, config.CurrentPlayerPhysicalAttributes.CurrentOutfit);
		Assert.Equal(2, config.Challenge3UnlockedCounter);
		Assert.Equal(140, config.CurrentTotalExperiencePoints);
		Assert.True(config.SignedUpOnce);
		Assert.True(config.IsGoogleLinked);
	}

	[Fact]
	public void SignInIsKeptAndLogOutClearsIt()
	{
		StringWriter log = Scene.CaptureLog();
		GameConfig config = Scene.StartFresh();
		config.AddUnsyncedData(30);
		PlayFabManager.Instance.PlayFabID = "PF-1";
		// Signs in by e-mail with the PlayFab id already set; after a restart the unsynced 30 XP
		// carries that id, and the user name has gone to analytics.
		config.OnPlayFabLoginSuccess(LoginMethod.Email, "ann@mail.example", "ann", "secret");
		config.OnFacebookLinkedSuccessfully();
		config.RequestPostProfileData(new GameConfig.ProfileData { profileData = new GameConfig.SubProfileData() });
		Assert.Contains("Analytics :: user name : ann", log.ToString());

		config = Scene.Restart();
		Assert.True(config.IsLoggedInToPlayFab && config.IsFacebookLinked);
		Assert.Equal(LoginMethod.Email, config.LoginMethodUsed);
		Assert.Equal("ann", config.UserName);
		Assert.Equal("PF-1", config.UnsyncedData.PlayFabID);
		Assert.Equal(30, config.CurrentTotalExperiencePoints);

		// Logging out deletes the login file and the profile key in PlayerPrefs, where GetString
		// gives "" for a missing key. After a restart, the sign-in, the e-mail and the unsynced XP
		// are all gone.
		config.LogOutUser();
		Assert.False(File.Exists(Application.persistentDataPath + GameConfig.LoginConfigFilePath));
		Assert.Equal("", PlayerPrefs.GetString(GameConfig.PROFILEDATA_TAG));
		config = Scene.Restart();
		Assert.False(config.IsLoggedInToPlayFab);
		Assert.Equal("", config.EmailAddress);
		Assert.Equal(0, config.CurrentTotalExperiencePoints);
	}

	[Fact]
	public void TutorialSocialAndDailyFlagsAreKept()
	{
		GameConfig config = Scene.StartFresh();
		Assert.True(config.IsTriviaActive && config.IsPlanYourGoalActive);
		config.ShouldShowInstructions = false;
		config.QuickTourCompletedCounter = 2;
		config.OnFBLikeComplete = true;
		config.OnTwitterFollowComplete = true;
		config.OnGooglePlusOneComplete = true;
		config.OnRateUsComplete = true;
		// Trivia and plan-your-goal start active; once clicked for the day, they stay inactive
		// after a restart.
		config.OnTriviaClickedForDay();
		config.OnPlanYourGoalClickedForDay();

		config = Scene.Restart();
		Assert.False(config.ShouldShowInstructions);
		Assert.Equal(2, config.QuickTourCompletedCounter);
		Assert.True(config.OnFBLikeComplete && config.OnTwitterFollowComplete && config.OnGooglePlusOneComplete && config.OnRateUsComplete);
		Assert.False(config.IsTriviaActive);
		Assert.False(config.IsPlanYourGoalActive);
	}
}
