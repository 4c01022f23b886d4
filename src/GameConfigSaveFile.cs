/*
 * Holds the player's saved settings, attributes, coins, power-up counts, looks, challenge progress
 * and flags as public fields in one serializable record. GameplayStats is a struct, so the record
 * holds its own copy of the counters rather than a reference to them.
 */
using System;

[Serializable]
public class GameConfigSaveFile
{
	public bool IsMusicOn;
	public bool IsSFXOn;

	public float PrimaryPlayerAccuracy;
	public float PrimaryPlayerAgility;
	public float PrimaryPlayerPower;

	public float SecondaryPlayerAccuracy;
	public float SecondaryPlayerAgility;
	public float SecondaryPlayerPower;

	public int Coins;
	public int ProtectionCount;
	public int HealthCount;

	public GameplayStats PlayerGameplayStats;
	public int InvestmentCount;

	public GameConfig.AvatarGender Gender;
	public GameConfig.OutfitTypes Outfit;
	public GameConfig.RaquetTypes Racquet;
	public GameConfig.ShoeTypes Shoes;
	public GameConfig.SkinColor SkinColor;

	public int Challenge1UnlockedCounter;
	public int Challenge2UnlockedCounter;
	public int Challenge3UnlockedCounter;

	public bool ShouldShowInstructions;
	public int QuickTourCompletedCounter;

	public bool OnFBLikeComplete;
	public bool OnTwitterFollowComplete;
	public bool OnGooglePlusOneComplete;
	public bool OnRateUsComplete;

	public DateTime TriviaTimeLeft;
	public DateTime PlanYourGoalLeft;

	public bool SignedUpOnce;
}
