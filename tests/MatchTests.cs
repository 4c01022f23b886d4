/*
 * Checks how GameConfig sets the AI opponent from the difficulty, a quick-match opponent and the
 * career tournament. It also checks how tournaments and shop items change the player, how gameplay
 * stats add up and how challenge levels unlock. Each test starts from the defaults of a fresh data
 * folder.
 */
using System.Reflection;
using Xunit;

public class MatchTests
{
	[Fact]
	public void DifficultyQuickMatchOpponentAndCareerOpponentSetTheAIAttributes()
	{
		GameConfig config = Scene.StartFresh();
		// Pro gives the AI an agility of 50, and Champ gives it a power of 75.
		config.CurrentGameDifficulty = GameConfig.GameDifficulty.Pro;
		Assert.Equal(50, config.CurrentAIAttributes.Agility);
		config.CurrentGameDifficulty = GameConfig.GameDifficulty.Champ;
		Assert.Equal(75, config.CurrentAIAttributes.Power);

		GameConfig.PhysicalAttribute looks = new GameConfig.PhysicalAttribute(GameConfig.AvatarGender.Female, GameConfig.OutfitTypes.Outfit3, GameConfig.RaquetTypes.Racquet2, GameConfig.ShoeTypes.Shoes4, GameConfig.SkinColor.Skin2);
		// The opponent's looks come back as the very object passed in, and its second attribute,
		// 41, comes back as agility.
		config.CurrentQuickMatchOpponentItem = new QuickMatchOpponentItem(looks, new GameConfig.Attributes(40, 41, 42));
		Assert.Same(looks, config.CurrentAIPhysicalAttribute);
		Assert.Equal(41, config.CurrentAIAttributes.Agility);

		// For tournament 2, each career attribute must lie between 31 and 34 inclusive, whatever
		// value comes out.
		config.CurrentTournamentID = 2;
		GameConfig.Attributes career = config.GetAICareerAttributesForCurrentTournament();
		foreach (float value in new[] { career.Accuracy, career.Agility, career.Power })
		{
			Assert.InRange(value, 15 + 10 + 6, 15 + 10 + 9);
		}
	}

	[Fact]
	public void CareerOpponentAttributesAreCappedAt90()
	{
		GameConfig config = Scene.StartFresh();
		// With these secondary attributes at tournament 9, every career attribute is asserted to
		// be exactly 90.
		config.SecondaryPlayerAttributes = new GameConfig.Attributes(50, 60, 70);
		config.CurrentTournamentID = 9;

		GameConfig.Attributes career = config.GetAICareerAttributesForCurrentTournament();
		Assert.Equal(90, career.Accuracy);
		Assert.Equal(90, career.Agility);
		Assert.Equal(90, career.Power);
	}

	[Fact]
	public void TournamentRaisesThePrimaryAttributesAndTheTotalAddsTheSecondary()
	{
		GameConfig config = Scene.StartFresh();
		// After tournament 3 the primary attributes are 15, 25 and 15. Adding the secondary 1, 2
		// and 3 gives a total of 16, 27 and 18, and the raised agility survives a restart.
		config.SecondaryPlayerAttributes = new GameConfig.Attributes(1, 2, 3);
		config.IncreasePlayerPrimaryAttributesAccordingToTournament(3);

		GameConfig.Attributes total = config.TotalPlayerAttributes;
		Assert.Equal(new[] { 16f, 27f, 18f }, new[] { total.Accuracy, total.Agility, total.Power });
		Assert.Equal(25, Scene.Restart().PrimaryPlayerAttributes.Agility);
	}

	[Fact]
	public void ShopItemsChangeOnlyTheirPartOfThePlayersLooks()
	{
		GameConfig config = Scene.StartFresh();
		// Shop ids are text such as "Shoes 2", which become the matching enum member; the outfit
		// and gender keep their defaults.
		config.UpdatePlayerPhysicalAttributeByTypeAndID(ShopItem.Type.Shoe, "Shoes 2");
		config.UpdatePlayerPhysicalAttributeByTypeAndID(ShopItem.Type.Racquet, "Racquet 3");

		GameConfig.PhysicalAttribute looks = config.CurrentPlayerPhysicalAttributes;
		Assert.Equal(GameConfig.ShoeTypes.Shoes2, looks.CurrentShoes);
		Assert.Equal(GameConfig.RaquetTypes.Racquet3, looks.CurrentRacket);
		Assert.Equal(GameConfig.OutfitTypes.Default, looks.CurrentOutfit);
		Assert.Equal(GameConfig.AvatarGender.Male, looks.CurrentGender);
	}

	[Fact]
	public void AddStatsAddsEachCounter()
	{
		GameConfig config = Scene.StartFresh();
		FieldInfo[] counters = typeof(GameplayStats).GetFields();
		// The struct is boxed into an object so that FieldInfo.SetValue changes that one copy; on
		// a struct variable it would change a temporary copy. Field i gets i + 1, and two AddStats
		// calls must give 2 * (i + 1) for all 14 counters.
		object stats = new GameplayStats();
		for (int i = 0; i < counters.Length; i++) { counters[i].SetValue(stats, i + 1); }

		config.AddStats((GameplayStats)stats);
		config.AddStats((GameplayStats)stats);
		Assert.Equal(14, counters.Length);
		for (int i = 0; i < counters.Length; i++) { Assert.Equal(2 * (i + 1), counters[i].GetValue(config.PlayerGameplayStats)); }
	}

	[Fact]
	public void NextChallengeLevelUnlocksOnlyFromTheHighestUnlockedOneAndNeverPast5()
	{
		GameConfig config = Scene.StartFresh();
		config.CurrentSubChallengeSelected = 0;
		// Challenge 1's counter starts at 1, like the others. Level 0, the highest unlocked,
		// raises it to 2, but the repeat does not; levels 1 to 3 then take it to 5, and levels 4
		// to 6 leave it there.
		config.IncrementChallengeUnlockedCounterByChallengeID(0);
		config.IncrementChallengeUnlockedCounterByChallengeID(0);
		Assert.Equal(2, config.Challenge1UnlockedCounter);

		for (int level = 1; level < 7; level++)
		{
			config.CurrentSubChallengeSelected = level;
			config.IncrementChallengeUnlockedCounterByChallengeID(0);
		}
		Assert.Equal(5, config.Challenge1UnlockedCounter);
		Assert.Equal(1, config.Challenge2UnlockedCounter);
		Assert.Equal(1, config.Challenge3UnlockedCounter);
	}
}
