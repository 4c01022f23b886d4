/*
 * Keeps the game's lasting player and session state in one component that survives scene loads:
 * settings, player and opponent stats, coins, power-up counts, gameplay stats, challenge progress,
 * login details and XP not yet sent to the server. Awake first sets defaults and then overlays
 * them with three binary files under Application.persistentDataPath (game config, login data,
 * unsynced XP), plus server link data and pending profile data cached in PlayerPrefs. Most setters
 * that change saved state raise _isDirty, and RequestToSaveFile writes the config file only while
 * that flag is set but rewrites the unsynced XP file on every call. Pending XP is tied to one
 * PlayFab ID and is dropped when a different account logs in.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Facebook.Unity;

public class GameConfig : MonoBehaviour {

	#region enums_n_sub_classes
	/// <summary>
	/// Each difficulty maps to a fixed AI stat preset built in Awake (Novice 25, Pro 50, Champ 75
	/// on every stat); the CurrentGameDifficulty setter does the swap.
	/// </summary>
	public enum GameDifficulty { Novice, Pro, Champ };

	public enum GameType
	{
		None,
		QuickMatch,
		Championship,
		Training,
		Challenges}
	;

	public enum CourtType
	{
		Indoor1,
		Indoor2,
		Outdoor}
	;

	/// <summary>
	/// Power-ups sold through OnBuyItem; each one has its own cost constant, counter, purchase
	/// handler and use method.
	/// </summary>
	public enum BuyItem{Health, Investment, Protection};

	public enum AvatarGender{Male, Female};
	public enum OutfitTypes{Default, Outfit1, Outfit2, Outfit3, Outfit4, Outfit5};
	public enum RaquetTypes{Default, Raquet1, Racquet2, Racquet3, Racquet4, Racquet5};
	public enum ShoeTypes{Default, Shoes1, Shoes2, Shoes3, Shoes4, Shoes5};
	public enum SkinColor{Skin1, Skin2, Skin3};

	/// <summary>
	/// Read-only trio of stats: every change in this class builds a new instance instead of editing
	/// one, so a reference handed out keeps its values.
	/// </summary>
	public class Attributes{
		float _fAccuracy;
		float _fAgility;
		float _fPower;
		
		public Attributes( float a_fAccuracy, float a_fAgility, float a_fPower)
		{
			_fAccuracy = a_fAccuracy;
			_fAgility = a_fAgility;
			_fPower = a_fPower;
		}
		public float Accuracy
		{
			get { return _fAccuracy; }
		}
		public float Agility
		{
			get { return _fAgility; }
		}
		public float Power
		{
			get { return _fPower; }
		}
		
		public override string ToString () 
		{
			return " Accuracy : " + Accuracy + " :: Agility : " + Agility + " :: Power : " + Power;
		}

	}

	/// <summary>
	/// Marked Serializable because BinaryFormatter writes it, through UnsyncedDataClass, into the
	/// unsynced data file.
	/// </summary>
	[Serializable]
	public class UnsyncedServerData
	{
		public string PlayFabID;
		public int AccumulatedXP;

		/// <summary>
		/// An empty ID means no owner yet; CheckAndResetUnsyncedData then claims the record for the
		/// next login instead of wiping its XP.
		/// </summary>
		public UnsyncedServerData ()
		{
			PlayFabID = "";
			AccumulatedXP = 0;
		}
	}

	/// <summary>
	/// Read-only appearance selection; changing one part means building a whole new instance, as
	/// UpdatePlayerPhysicalAttributeByTypeAndID does.
	/// </summary>
	public class PhysicalAttribute{
		AvatarGender _eGender;
		OutfitTypes _eOutfit;
		RaquetTypes _eRacquet;
		ShoeTypes _eShoes;
		SkinColor _eSkinColor;
		
		public PhysicalAttribute( AvatarGender a_eGender, OutfitTypes a_eOutfit, RaquetTypes a_eRacquet, ShoeTypes a_eShoes, SkinColor a_eSkinColor)
		{
			_eGender = a_eGender;
			_eOutfit = a_eOutfit;
			_eRacquet = a_eRacquet;
			_eShoes = a_eShoes;
			_eSkinColor = a_eSkinColor;
		}

		public OutfitTypes CurrentOutfit
		{
			get { return _eOutfit; }
		}
		public RaquetTypes CurrentRacket
		{
			get { return _eRacquet; }
		}
		public ShoeTypes CurrentShoes
		{
			get { return _eShoes; }
		}
		public SkinColor CurrentSkinColor
		{
			get { return _eSkinColor; }
		}
		public AvatarGender CurrentGender
		{
			get { return _eGender; }
		}
		
		public override string ToString () 
		{
			return "Gender : " + _eGender + " :: Outfit : " + CurrentOutfit + " :: Racket : " + CurrentRacket + " :: Shoes : " + CurrentShoes + " :: SkinColor : " + CurrentSkinColor;
		}
	}
	#endregion

	#region files_data
	/// <summary>
	/// Each name is appended straight to Application.persistentDataPath, which is why each one
	/// begins with a slash.
	/// </summary>
	public const string GameConfigFilePath = "/GameConfigFile.belmerex";
	public const string LoginConfigFilePath = "/LoginDataFile.belmerex";
	public const string UnsyncedDataFilePath = "/UnsyncedData.belmerex";
	/// <summary>
	/// Raised by setters that change saved state and cleared only at the end of SaveFile; while it
	/// is false, RequestToSaveFile skips the config file.
	/// </summary>
	bool _isDirty = false;
	#endregion

	/// <summary>
	/// Fixed presets created in Awake; _currentAIAttributes points at one of them or at a
	/// quick-match opponent's stats.
	/// </summary>
	Attributes _noviceAttributes;
	Attributes _proAttributes;
	Attributes _champAttributes;
	Attributes _currentAIAttributes;
	GameDifficulty _currentGameDifficulty;
	
	#region setter_getter_variables
	
	/// <summary>
	/// The value must not be null, because the setter logs it through ToString.
	/// SetAIPhysicalAttributesByType also uses this setter for quick-match opponents.
	/// </summary>
	public Attributes CurrentAIAttributes {get {return _currentAIAttributes;} set {_currentAIAttributes = value; 
			Debug.Log("AI Attributes manually set to : " + _currentAIAttributes.ToString());}}
	
	/// <summary>
	/// Career opponent stats: each stat is the player's total stat plus 10 plus a random step from
	/// the current tournament's band, capped at 90. Example: tournament 2 has band 6 to 9; with
	/// total accuracy 40 and a step of 7.3, accuracy is 57.3, and with a total of 80 the sum passes
	/// 90 and is cut to 90. Each stat draws its own step, so the three usually differ.
	/// </summary>
	public Attributes GetAICareerAttributesForCurrentTournament()
	{
		float agilityStep = UnityEngine.Random.Range (GetMinimumValueForCurrentTournamentID(), GetMaximumValueForCurrentTournamentID());
		float accuracyStep = UnityEngine.Random.Range (GetMinimumValueForCurrentTournamentID(), GetMaximumValueForCurrentTournamentID());
		float powerStep = UnityEngine.Random.Range (GetMinimumValueForCurrentTournamentID(), GetMaximumValueForCurrentTournamentID());
		
		float accuracy = Instance.TotalPlayerAttributes.Accuracy + 10.0f +  accuracyStep;
		float agility = Instance.TotalPlayerAttributes.Agility + 10.0f + agilityStep;
		float power = Instance.TotalPlayerAttributes.Power + 10.0f + powerStep;
		// Only an upper cap is applied; there is no lower bound.
		accuracy = accuracy > 90 ? 90 : accuracy;
		agility = agility > 90 ? 90 : agility;
		power = power > 90 ? 90 : power;
		return new Attributes(accuracy, agility, power);
	}

	/// <summary>
	/// Random-step bands indexed by CurrentTournamentID, so valid IDs run 0 to 9. Each band's
	/// maximum is the next band's minimum, so opponents get stronger with each tournament; the
	/// bands widen from 3 to 4 at index 7 and to 5 at index 9.
	/// </summary>
	int[] CAREER_OPPONENT_MINIMUM_STEP_VALUES = {0, 3 , 6 , 9 ,12 ,15, 18, 22, 26, 30};
	int[] CAREER_OPPONENT_MAXIMUM_STEP_VALUES = {3, 6 , 9 ,12 ,15 ,18, 22, 26, 30, 35};

	/// <summary>
	/// Both bounds come back as float, so Random.Range uses its float overload and yields
	/// fractional steps with an inclusive maximum, not whole numbers.
	/// </summary>
	float GetMinimumValueForCurrentTournamentID()
	{
		return CAREER_OPPONENT_MINIMUM_STEP_VALUES[CurrentTournamentID];
	}

	float GetMaximumValueForCurrentTournamentID()
	{
		return CAREER_OPPONENT_MAXIMUM_STEP_VALUES[CurrentTournamentID];
	}

	/// <summary>
	/// Setting the difficulty also replaces the AI stats with the matching preset, which overwrites
	/// anything assigned through CurrentAIAttributes or a quick-match opponent; set the difficulty
	/// first if both are needed.
	/// </summary>
	public GameDifficulty CurrentGameDifficulty { get { return _currentGameDifficulty; } 
		set 
		{ 
			_currentGameDifficulty = value; 
			switch(_currentGameDifficulty)
			{
				case GameDifficulty.Novice:	_currentAIAttributes = _noviceAttributes; break;
				case GameDifficulty.Pro:	_currentAIAttributes = _proAttributes; break;
				case GameDifficulty.Champ:	_currentAIAttributes = _champAttributes; break;
			}
			Debug.Log("Current Difficulty Settings :: Difficulty : " + _currentGameDifficulty); } }
	
	
	/// <summary>
	/// Match-length settings; Awake starts them at 1 set and 21 points, and neither one is written
	/// to the config file.
	/// </summary>
	int _iCurrentSets;
	public int CurrentSets { get { return _iCurrentSets; } set { _iCurrentSets = value; Debug.Log("Current Sets set to : " + _iCurrentSets); } }
	int _iCurrentPoints;
	public int CurrentPoints { get { return _iCurrentPoints; } set { _iCurrentPoints = value; Debug.Log("Current Points set to : " + _iCurrentPoints); } }
	
	
	CourtType _eGameCourtType;
	public CourtType GameCourtType { get { return _eGameCourtType; } set { _eGameCourtType = value; Debug.Log("Current Game Court set to : " + _eGameCourtType); } }
	
	/// <summary>
	/// Primary stats start at 15 each and grow with tournaments, secondary stats start at 0 as a
	/// separate bonus, and both are saved; TotalPlayerAttributes adds them together.
	/// </summary>
	Attributes _primaryPlayerAttributes;
	/// <summary>
	/// One stat gain per tournament ID, filled with ten entries in Awake, so tournament IDs here
	/// also run 0 to 9.
	/// </summary>
	List<Attributes> m_lstTournamentIncreaseValues;
	public Attributes PrimaryPlayerAttributes { get { return _primaryPlayerAttributes; } set { _primaryPlayerAttributes = value; Debug.Log("Primary Player Attributes set to :: " + _primaryPlayerAttributes.ToString());  _isDirty = true;} }

	/// <summary>
	/// Adds the given tournament's gain to the primary stats and saves at once. Example: tournament
	/// 0 adds 5 agility, so 15/15/15 becomes 15/20/15; entry 9 adds 10 to all three. It uses the
	/// parameter, not CurrentTournamentID.
	/// </summary>
	public void IncreasePlayerPrimaryAttributesAccordingToTournament(int tournamentId)
	{
		float accuracy = PrimaryPlayerAttributes.Accuracy + m_lstTournamentIncreaseValues[tournamentId].Accuracy;
		float agility = PrimaryPlayerAttributes.Agility + m_lstTournamentIncreaseValues[tournamentId].Agility;
		float power = PrimaryPlayerAttributes.Power + m_lstTournamentIncreaseValues[tournamentId].Power;

		PrimaryPlayerAttributes = new Attributes(accuracy, agility, power);
		_isDirty = true;

		// Writes the config file, because the flag was just set, and also rewrites the unsynced XP
		// file.
		RequestToSaveFile();
	}


	Attributes _secondaryPlayerAttributes;
	public Attributes SecondaryPlayerAttributes { get { return _secondaryPlayerAttributes; } set { _secondaryPlayerAttributes = value; Debug.Log("Secondary Player Attributes set to :: " + _secondaryPlayerAttributes.ToString()); _isDirty = true;} }
	
	/// <summary>
	/// Built fresh on every read from primary plus secondary. Example: primary 20/15/15 and
	/// secondary 5/0/0 give 25/15/15.
	/// </summary>
	public Attributes TotalPlayerAttributes { get { return new Attributes (PrimaryPlayerAttributes.Accuracy + SecondaryPlayerAttributes.Accuracy, PrimaryPlayerAttributes.Agility + SecondaryPlayerAttributes.Agility, PrimaryPlayerAttributes.Power + SecondaryPlayerAttributes.Power); } }
	
	GameType _eCurrentGameType;
	public GameType CurrentGameType { get { return _eCurrentGameType; } set { _eCurrentGameType = value; Debug.Log("Current Game Type set to : " + _eCurrentGameType);  } }
	
	int _iCurrentCoins;
	/// <summary>
	/// The private setter makes outside code go through IncreaseCurrentCoins, DecreaseCurrentCoins
	/// or a purchase. Purchase handlers write the backing field directly, so they skip this log.
	/// </summary>
	public int CurrentCoins { get { return _iCurrentCoins; } private set { _iCurrentCoins = value; Debug.Log("Current Coins the user has : " + _iCurrentCoins);  } }
	
	/// <summary>
	/// Marks the change dirty but does not save; coins reach disk on the next RequestToSaveFile.
	/// </summary>
	public void IncreaseCurrentCoins(int value)
	{
		CurrentCoins += value;
		_isDirty = true;
	}
	
	/// <summary>
	/// No lower bound is applied here; OnBuyItem is the path that checks the balance before
	/// spending.
	/// </summary>
	public void DecreaseCurrentCoins(int value)
	{
		CurrentCoins -= value;
		_isDirty = true;
	}

	/// <summary>
	/// XP the server has already confirmed. It is stored in the unsynced data file, not the config
	/// file, and CurrentTotalExperiencePoints adds the pending XP to it.
	/// </summary>
	int _iServerXP;
	public int ServerXP {get{return _iServerXP;}private set{_iServerXP = value;} }

	/// <summary>
	/// Overwrites rather than adds, and does not save by itself.
	/// </summary>
	public void UpdateServerXP(int value)
	{
		_iServerXP = value;
		_isDirty = true;
	}

	UnsyncedServerData _unsyncedData;
	public UnsyncedServerData UnsyncedData {get{ return _unsyncedData;}}

	/// <summary>
	/// Adds XP that has not yet been sent; it reaches disk on the next RequestToSaveFile, which
	/// always rewrites the unsynced file.
	/// </summary>
	public void AddUnsyncedData(int a_iXP)
	{
		_unsyncedData.AccumulatedXP += a_iXP;
		_isDirty = true;
	}

	/// <summary>
	/// Call only after the server has accepted the pending XP: moves it into ServerXP, then zeroes
	/// and saves it. Example: ServerXP 1200 and pending 300 become 1500 and 0, so
	/// CurrentTotalExperiencePoints stays 1500 across the call.
	/// </summary>
	public void OnXPSuccessfullySubmitted()
	{
		ServerXP += _unsyncedData.AccumulatedXP;
		ResetUnsyncedDataToZeroForCurrentUser();
	}

	/// <summary>
	/// Zeroes only the XP and keeps the PlayFabID owner.
	/// </summary>
	public void ResetUnsyncedDataToZeroForCurrentUser()
	{
		_unsyncedData.AccumulatedXP = 0;
		_isDirty = true;
		RequestToSaveFile();
	}

	/// <summary>
	/// Three cases. With no stored owner, the record is claimed without touching its XP, so XP
	/// earned before the first login goes to this account. With the same ID, nothing changes. With
	/// a different ID, the pending XP is discarded and a fresh record starts for the new ID;
	/// ServerXP is left as it is.
	/// </summary>
	public void CheckAndResetUnsyncedData(string a_strPlayFabID)
	{
		if(string.IsNullOrEmpty(_unsyncedData.PlayFabID))
		{
			_unsyncedData .PlayFabID = a_strPlayFabID;
			Debug.Log("GameConfig :: New PlayFabID " + _unsyncedData.PlayFabID);
			_isDirty = true;
			RequestToSaveFile();

		}
		else if(string.Compare(_unsyncedData.PlayFabID, a_strPlayFabID) == 0)
		{
			Debug.Log("Same user logged in as last time");
		}
		else
		{
			Debug.Log("GameConfig :: Old PlayFabID " + _unsyncedData.PlayFabID);
			_unsyncedData = new UnsyncedServerData();
			_unsyncedData.PlayFabID = a_strPlayFabID;
			Debug.Log("GameConfig :: New PlayFabID " + _unsyncedData.PlayFabID);
			_isDirty = true;
			RequestToSaveFile();
		}
	}
	/// <summary>
	/// Confirmed XP plus XP still waiting to be submitted.
	/// </summary>
	public int CurrentTotalExperiencePoints { get { return (ServerXP + UnsyncedData.AccumulatedXP);} }

	/// <summary>
	/// Checks the balance against the item's cost, and the purchase handler then deducts,
	/// increments the counter and saves. Example: with 300 coins, Protection (350) returns
	/// "insufficient funds", while Health (250) succeeds and leaves 50. "error" comes back only for
	/// a value outside the enum.
	/// </summary>
	public string OnBuyItem (BuyItem itemToBuy)
	{
		switch (itemToBuy)
		{
		case BuyItem.Health: 	if(_iCurrentCoins >= HealthCost) { OnHealthPurchased(); return "success"; }
								else return "insufficient funds";
		case BuyItem.Protection:if(_iCurrentCoins >= ProtectionCost) { OnProtectionPurchased(); return "success"; }
								else return "insufficient funds";
		case BuyItem.Investment :	if(_iCurrentCoins >= InvestmentCost){ OnInvestmentPurchased(); return "success"; }
									else return "insufficient funds";
		}

		return "error";
	}
	
	/// <summary>
	/// Costs: Health 250, Protection 350, Investment 500.
	/// </summary>
	public const int HealthCost = 250;
	int _iCurrentHealthCounter;
	public int CurrentHealthCounter { get { return _iCurrentHealthCounter; } set { _iCurrentHealthCounter = value;  Debug.Log("Current Health Counter the user has : " + _iCurrentHealthCounter);  } }
	
	/// <summary>
	/// Subtracts from the backing field with no balance check of its own, so it relies on OnBuyItem
	/// having checked first.
	/// </summary>
	void OnHealthPurchased ()
	{
		_iCurrentCoins -= HealthCost;
		_iCurrentHealthCounter++;
		_isDirty = true;
		RequestToSaveFile();
	}

	/// <summary>
	/// Decrements without a check for zero, so callers confirm that a power-up is left before using
	/// one; Awake starts each counter at 3.
	/// </summary>
	public void OnHealthUsed()
	{
		DFAnalyticsManager.CustomEvent ("Event_Powerups_HealthUsed");
		_iCurrentHealthCounter--;
		_isDirty = true;
		RequestToSaveFile();
	}
	
	public const int InvestmentCost = 500;
	int _iCurrentInvestmentCounter;
	public int CurrentInvestmentCounter { get { return _iCurrentInvestmentCounter; } set { _iCurrentInvestmentCounter = value;  Debug.Log("Current Investment Counter the user has : " + _iCurrentInvestmentCounter);  } }
	
	void OnInvestmentPurchased ()
	{
		_iCurrentCoins -= InvestmentCost;
		_iCurrentInvestmentCounter++;
		_isDirty = true;
		RequestToSaveFile();
	}

	public void OnInvestmentUsed()
	{
		DFAnalyticsManager.CustomEvent ("Event_Powerups_InvestmentUsed");
		_iCurrentInvestmentCounter--;
		_isDirty = true;
		RequestToSaveFile();
	}
	
	public const int ProtectionCost = 350;
	int _iCurrentProtectionCounter;
	public int CurrentProtectionCounter { get { return _iCurrentProtectionCounter; } set { _iCurrentProtectionCounter = value;  Debug.Log("Current Protection Counter the user has : " + _iCurrentProtectionCounter);  } }
	
	void OnProtectionPurchased ()
	{
		_iCurrentCoins -= ProtectionCost;
		_iCurrentProtectionCounter++;
		_isDirty = true;
		RequestToSaveFile();
	}
	public void OnProtectionUsed()
	{
		DFAnalyticsManager.CustomEvent ("Event_Powerups_ProtectionUsed");
		_iCurrentProtectionCounter--;
		_isDirty = true;
		RequestToSaveFile();
	}
	
	/// <summary>
	/// The main appearance is saved in the config file. The quick-match appearance is separate, is
	/// not saved and goes back to defaults at each launch.
	/// </summary>
	PhysicalAttribute _currentPlayerPhysicalAttributes;
	PhysicalAttribute _currentPlayerQuickMatchPhysicalAttributes;
	public PhysicalAttribute CurrentPlayerPhysicalAttributes { get { return _currentPlayerPhysicalAttributes; } set { _currentPlayerPhysicalAttributes = value; Debug.Log("Setting Current Player Physical Attributes to :: " + _currentPlayerPhysicalAttributes.ToString());  _isDirty = true;} }
	
	public PhysicalAttribute CurrentPlayerQuickMatchPhysicalAttributes { get { return _currentPlayerQuickMatchPhysicalAttributes; } set { _currentPlayerQuickMatchPhysicalAttributes = value;} }
	
	PhysicalAttribute _currentAIPhysicalAttribute;
	QuickMatchOpponentItem _currentQuickMatchOpponentItem;
	int _iCurrentQuickMatchOpponentNumber;
	public PhysicalAttribute CurrentAIPhysicalAttribute { get { return _currentAIPhysicalAttribute; } set { _currentAIPhysicalAttribute = value;} }
	/// <summary>
	/// Assigning an opponent copies its appearance and stats into the AI fields; a later
	/// CurrentGameDifficulty assignment would replace those stats.
	/// </summary>
	public QuickMatchOpponentItem CurrentQuickMatchOpponentItem { get { return _currentQuickMatchOpponentItem; } set { _currentQuickMatchOpponentItem = value; SetAIPhysicalAttributesByType(_currentQuickMatchOpponentItem);	} }
	public int CurrentQuickMatchOpponentNumber { get { return _iCurrentQuickMatchOpponentNumber; } set { _iCurrentQuickMatchOpponentNumber = value;} }


	void SetAIPhysicalAttributesByType(QuickMatchOpponentItem a_quickMatchOpponent)
	{
		_currentAIPhysicalAttribute = a_quickMatchOpponent.PhysicalAttributes;
		CurrentAIAttributes = a_quickMatchOpponent.Attributes;
	}
	
	
	bool _bIsMusicOn;
	/// <summary>
	/// Each change tells AudioManager to switch music off or on and marks the change dirty without
	/// saving. LoadFile writes the backing field directly, so loading saved settings does not call
	/// AudioManager.
	/// </summary>
	public bool IsMusicOn{ get{ return _bIsMusicOn;} set{ _bIsMusicOn = value; Debug.Log("Music set to  : " + _bIsMusicOn); _isDirty = true;
			if(!_bIsMusicOn)
			{
				AudioManager.Instance.OnMusicSwitchedOff();
			}
			else
			{
				AudioManager.Instance.OnMusicSwitchedOn();
			}
		} }
	
	bool _bIsSFXOn;
	/// <summary>
	/// Same pattern as IsMusicOn, for sound effects.
	/// </summary>
	public bool IsSFXOn{ get{ return _bIsSFXOn;} set{ _bIsSFXOn = value; Debug.Log("SFX set to  : " + _bIsSFXOn); _isDirty = true;
			if(!_bIsSFXOn)
			{
				AudioManager.Instance.OnSFXSwitchedOff();
			}
			else
			{
				AudioManager.Instance.OnSFXSwitchedOn();
			} } }
	
	GameplayStats _playerGameplayStats;
	public GameplayStats PlayerGameplayStats { get{ return _playerGameplayStats;} private set{ _playerGameplayStats = value; _isDirty = true;
			Debug.Log("PlayerGameplayStats set to : " + _playerGameplayStats.ToString());} }
	
	/// <summary>
	/// Copies the stored stats to a local, adds each counter from the match, then assigns the
	/// result back through the private setter, which logs and marks it dirty; that write-back is
	/// what stores the sums if GameplayStats is a value type. Example: iSmashCount 12 plus 3 gives
	/// 15.
	/// </summary>
	public void AddStats(GameplayStats stats)
	{
		GameplayStats playerStats = _playerGameplayStats;
		Debug.Log("Adding Stats :: Old Stats : " + playerStats);
		playerStats.iProtectionCount += stats.iProtectionCount;
		playerStats.iSmashCount += stats.iSmashCount;
		playerStats.iBackhandCount += stats.iBackhandCount;
		playerStats.iForehandCount += stats.iForehandCount;
		playerStats.iLoftCount += stats.iLoftCount;
		playerStats.iNetCount += stats.iNetCount;
		playerStats.iOutCount += stats.iOutCount;
		playerStats.iVeryEarlyCount += stats.iVeryEarlyCount;
		playerStats.iEarlyCount += stats.iEarlyCount;
		playerStats.iGoodCount += stats.iGoodCount;
		playerStats.iLateCount += stats.iLateCount;
		playerStats.iVeryLateCount += stats.iVeryLateCount;
		playerStats.iMissCount += stats.iMissCount;
		playerStats.iHealthCount += stats.iHealthCount;
		Debug.Log("Adding Stats :: New Stats : " + playerStats);
		PlayerGameplayStats = playerStats;
		_isDirty = true;
	}
	
	bool _bDidPlayerWinLastMatch;
	public bool DidPlayerWinLastMatch { get{ return _bDidPlayerWinLastMatch;} set{ _bDidPlayerWinLastMatch = value; Debug.Log("DidPlayerWinLastMatch changed to : " + _bDidPlayerWinLastMatch);} }
	
	int _iCurrentTournamentID;
	/// <summary>
	/// Indexes the step tables, so it must be 0 to 9 whenever
	/// GetAICareerAttributesForCurrentTournament runs; it is not saved.
	/// </summary>
	public int CurrentTournamentID { get{ return _iCurrentTournamentID;} set{ _iCurrentTournamentID = value; Debug.Log("CurrentTournamentID set to : " + _iCurrentTournamentID);} }
	
	string m_strCurrentTournamentName;
	public string CurrentTournamentName { get{ return m_strCurrentTournamentName; } set { m_strCurrentTournamentName = value; } }
	
	bool m_bDidDominateChallengeMatch;
	public bool DidDominateChallengeMatch { get{ return m_bDidDominateChallengeMatch; } set { m_bDidDominateChallengeMatch = value;} }
	
	int m_iChallenge1UnlockedCounter;
	int m_iChallenge2UnlockedCounter;
	int m_iChallenge3UnlockedCounter;
	public int Challenge1UnlockedCounter { get { return m_iChallenge1UnlockedCounter;} }
	public int Challenge2UnlockedCounter { get { return m_iChallenge2UnlockedCounter;} }
	public int Challenge3UnlockedCounter { get { return m_iChallenge3UnlockedCounter;} }
	
	/// <summary>
	/// Unlocks the next sub-challenge only when the player clears the highest one unlocked so far,
	/// up to 5. A counter of n opens indices 0 to n-1. Example: with counter 2, clearing
	/// sub-challenge 1 raises it to 3, while replaying 0 leaves it at 2. Set
	/// CurrentSubChallengeSelected before calling; IDs other than 0 to 2 do nothing, and nothing is
	/// saved here.
	/// </summary>
	public void IncrementChallengeUnlockedCounterByChallengeID(int a_iChallengeID)
	{
		switch(a_iChallengeID)
		{
		case 0: 	if(_iCurrentSubChallengeSelected >= (m_iChallenge1UnlockedCounter-1) )
					{ if(m_iChallenge1UnlockedCounter < 5) { m_iChallenge1UnlockedCounter++; } _isDirty = true;} break;
		case 1: 	if(_iCurrentSubChallengeSelected >= (m_iChallenge2UnlockedCounter-1) )
					{ if(m_iChallenge2UnlockedCounter < 5) { m_iChallenge2UnlockedCounter++; } _isDirty = true;} break;
		case 2: 	if(_iCurrentSubChallengeSelected >= (m_iChallenge3UnlockedCounter-1) )
					{ if(m_iChallenge3UnlockedCounter < 5) { m_iChallenge3UnlockedCounter++; } _isDirty = true;} break;
		}
	}
	
	int _iCurrentChallengeSelected;
	public int CurrentChallengeSelected { get { return _iCurrentChallengeSelected; } set { _iCurrentChallengeSelected = value;} }
	int _iCurrentSubChallengeSelected;
	public int CurrentSubChallengeSelected { get { return _iCurrentSubChallengeSelected; } set { _iCurrentSubChallengeSelected = value; Debug.Log("Current Challenge Difficulty set to : " + _iCurrentSubChallengeSelected);} }
	#endregion

	#region Login_Methods
	/// <summary>
	/// Lives only in memory for this run, while IsLoggedInToPlayFab is restored from the login file
	/// and can be true at launch before any login happens.
	/// </summary>
	bool m_bIsLoggedInForCurrentSession;
	public bool IsLoggedInForCurrentSession{ get { return m_bIsLoggedInForCurrentSession;} set { m_bIsLoggedInForCurrentSession = value;}}

	bool m_bIsLoggedInToPlayFab;
	public bool IsLoggedInToPlayFab
	{
		get
		{
			return m_bIsLoggedInToPlayFab;
		}
	}
	/// <summary>
	/// Details from the last successful login, restored by LoadLoginFile; Password stays empty when
	/// the caller uses the default argument.
	/// </summary>
	string m_strEmailAddress;	public string EmailAddress { get { return m_strEmailAddress;}}
	string m_strPassword;		public string Password { get { return m_strPassword;}}
	string m_strUserName;		public string UserName { get { return m_strUserName;}}
	LoginMethod m_loginMethodUsed;
	public LoginMethod LoginMethodUsed 
	{ 
		get 
		{ return m_loginMethodUsed; } 
		set { m_loginMethodUsed = value; }
	}
	

	bool m_bIsFacebookLinked;
	bool m_bIsGoogleLinked;
	public bool IsFacebookLinked
	{
		get
		{ return m_bIsFacebookLinked; }
		set { m_bIsFacebookLinked = value; }
	}

	public bool IsGoogleLinked
	{
		get
		{ return m_bIsGoogleLinked; }
		set { m_bIsGoogleLinked = value; }
	}

	/// <summary>
	/// Kept only in memory and cleared on logout.
	/// </summary>
	Sprite m_sFacebookPicture; 
	public Sprite FacebookPicture { get { return m_sFacebookPicture;} set { m_sFacebookPicture = value;} }
	

	bool m_bSignedUpOnce;
	/// <summary>
	/// The setter writes the config file at once.
	/// </summary>
	public bool SignedUpOnce { get { return m_bSignedUpOnce; }
		set { m_bSignedUpOnce = value; _isDirty = true; RequestToSaveFile(); } }

	/// <summary>
	/// Stores the login details, ties pending XP to the current PlayFab ID, then writes the config,
	/// unsynced and login files. PlayFabManager.Instance.PlayFabID must already be set. The fields
	/// are assigned before SaveLoginFile, so the file holds the new values.
	/// </summary>
	public void OnPlayFabLoginSuccess(LoginMethod a_loginMethod, string a_strEmail, string a_strUsername, string a_strPassword = "")
	{
		m_loginMethodUsed = a_loginMethod;
		m_strEmailAddress = a_strEmail;
		m_strPassword = a_strPassword;
		m_strUserName = a_strUsername;

		DFAnalyticsManager.SetUserName(a_strUsername);

		m_bIsLoggedInToPlayFab = true;
		m_bIsLoggedInForCurrentSession = true;

		CheckAndResetUnsyncedData(PlayFabManager.Instance.PlayFabID);

		_isDirty = true;
		RequestToSaveFile();
		SaveLoginFile();
	}

	/// <summary>
	/// Link flags are kept only in the login file, not the config file.
	/// </summary>
	public void OnFacebookLinkedSuccessfully()
	{
		m_bIsFacebookLinked = true;
		SaveLoginFile();
	}

	public void OnGoogleLinkedSuccessfully()
	{
		m_bIsGoogleLinked = true;
		SaveLoginFile();
	}

	/// <summary>
	/// Deletes the login file, clears credentials and links, and drops both confirmed and pending
	/// XP. It then saves, so the unsynced file holds zero XP and no owner. The cached profile JSON
	/// is removed from PlayerPrefs, but its submitted flag and the coins and other config values
	/// stay.
	/// </summary>
	public void LogOutUser()
	{
		DeleteLoginFile();
		m_loginMethodUsed = LoginMethod.None;
		m_strEmailAddress = string.Empty;
		m_strPassword = string.Empty;
		m_strUserName = string.Empty;
		m_sFacebookPicture  = null;
		m_bIsGoogleLinked = false;
		m_bIsFacebookLinked = false;

		_iServerXP = 0;
		_unsyncedData = new UnsyncedServerData();

		_isDirty = true;
		RequestToSaveFile();
		m_bIsLoggedInToPlayFab = false;

		IsLoggedInForCurrentSession = false;
		
		PlayerPrefs.DeleteKey(PROFILEDATA_TAG);
	}
	
	/// <summary>
	/// File.Create truncates any existing file, so each call replaces the whole login record with
	/// the current fields.
	/// </summary>
	void SaveLoginFile ()
	{
		BinaryFormatter formatter = new BinaryFormatter();
		FileStream fileStream = File.Create (Application.persistentDataPath + LoginConfigFilePath);
		
		LoginData loginData = new LoginData();
		loginData.Email = EmailAddress;
		loginData.Password = Password;
		loginData.Username = UserName;
		loginData.IsLoggedIn = IsLoggedInToPlayFab;
		loginData.LoginMethodUsed = m_loginMethodUsed;
		loginData.IsFacebookLinked = m_bIsFacebookLinked;
		loginData.IsGoogleLinked = m_bIsGoogleLinked;
		
		formatter.Serialize(fileStream, loginData);
		fileStream.Close ();
	}
	
	LoginData LocalCopyOfLoginData;
	/// <summary>
	/// A readable file overwrites the login fields. An unreadable one is logged and leaves the
	/// Awake defaults, and the file stays on disk until the next save. A missing file is created
	/// from the defaults.
	/// </summary>
	void LoadLoginFile ()
	{
		if(File.Exists(Application.persistentDataPath + LoginConfigFilePath))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			FileStream fileStream = File.Open(Application.persistentDataPath + LoginConfigFilePath, FileMode.Open);
			
			try
			{
				LocalCopyOfLoginData = (LoginData)formatter.Deserialize(fileStream);
			}
			catch(Exception e)
			{
				Debug.Log("LoginConfigFile can't be read. Keeping the defaults : " + e.Message);
				fileStream.Close();
				return;
			}
			
			fileStream.Close();
			
			m_strEmailAddress = LocalCopyOfLoginData.Email;
			m_strPassword = LocalCopyOfLoginData.Password;
			m_strUserName = LocalCopyOfLoginData.Username;
			m_bIsLoggedInToPlayFab = LocalCopyOfLoginData.IsLoggedIn;
			m_loginMethodUsed = LocalCopyOfLoginData.LoginMethodUsed;
			m_bIsFacebookLinked = LocalCopyOfLoginData.IsFacebookLinked;
			m_bIsGoogleLinked = LocalCopyOfLoginData.IsGoogleLinked;
		}
		else
		{
			Debug.Log("LoginConfigFile doesn't exist. Creating one right now");
			SaveLoginFile ();
		}
	}

	void DeleteLoginFile()
	{
		if (File.Exists (Application.persistentDataPath + LoginConfigFilePath)) 
		{
			File.Delete (Application.persistentDataPath + LoginConfigFilePath);		
		}
	}
	#endregion

	#region tutorial_variables
	
	/// <summary>
	/// Both tutorial setters write the config file at once.
	/// </summary>
	bool m_bShouldShowInstructions;
	public bool ShouldShowInstructions 
	{ 
		get { return m_bShouldShowInstructions; } 
		set { m_bShouldShowInstructions = value; _isDirty = true;
			RequestToSaveFile();  } 
	}
	
	int m_iQuickTourCompletedCounter;
	public int QuickTourCompletedCounter 
	{ 
		get { return m_iQuickTourCompletedCounter; } 
		set { m_iQuickTourCompletedCounter = value; _isDirty = true;
			RequestToSaveFile(); } 
	}
	
	/// <summary>
	/// Not saved; it starts at 0 on every launch.
	/// </summary>
	int m_iChampionshipMatchNumber;
	public int ChampionshipMatchNumber { get { return m_iChampionshipMatchNumber;} set { m_iChampionshipMatchNumber = value;} }
	
	bool m_bHasShownQuickTourThisSession;
	public bool HasShownQuickTourThisSession{ get { return m_bHasShownQuickTourThisSession;} set { m_bHasShownQuickTourThisSession = value; } }
	#endregion
	
	#region singleton_references

	/// <summary>
	/// Set by the first Awake to run; later copies destroy themselves.
	/// </summary>
	static GameConfig _instance;
	public static GameConfig Instance { get { return _instance;} }
	
	GameConfigSaveFile LocalCopyOfConfigData;
	UnsyncedDataClass LocalCopyOfUnsyncedData;

	bool m_bNextPressed;
	public bool NextPressed { get { return m_bNextPressed; } set { m_bNextPressed = value; } }
	
	bool m_bShouldChangeQuickMatchOpponent;
	public bool ShouldChangeQuickMatchOpponent { get { return m_bShouldChangeQuickMatchOpponent; } set { m_bShouldChangeQuickMatchOpponent = value; } }
	
	
	/// <summary>
	/// Social and rating flags are saved in the config file, and each setter writes it at once.
	/// </summary>
	bool m_bOnFBLikeComplete;
	bool m_bOnTwitterFollowComplete;
	bool m_bOnGooglePlusOneComplete;
	bool m_bOnRateUsComplete;
	public bool OnFBLikeComplete{ get { return m_bOnFBLikeComplete;} set { m_bOnFBLikeComplete = value; _isDirty = true; RequestToSaveFile();} }
	public bool OnTwitterFollowComplete{ get { return m_bOnTwitterFollowComplete;} set { m_bOnTwitterFollowComplete = value; _isDirty = true; RequestToSaveFile();} }
	public bool OnGooglePlusOneComplete{ get { return m_bOnGooglePlusOneComplete;} set { m_bOnGooglePlusOneComplete = value; _isDirty = true; RequestToSaveFile();} }
	public bool OnRateUsComplete{ get { return m_bOnRateUsComplete;} set { m_bOnRateUsComplete = value; _isDirty = true; RequestToSaveFile();} }
	
	/// <summary>
	/// Stores the moment trivia becomes available again, not a remaining duration. It is active
	/// whenever the local clock has passed that moment, so the default DateTime value makes it
	/// active. Example: a click at 18:00 keeps it inactive until 18:00 the next day; changing the
	/// device clock shifts this.
	/// </summary>
	DateTime m_dtTriviaTimeLeft;
	bool m_bIsTriviaActive;
	public bool IsTriviaActive { get {
			return DateTime.Now > m_dtTriviaTimeLeft;
		}}
	public void OnTriviaClickedForDay()
	{
		m_dtTriviaTimeLeft = DateTime.Now.AddDays (1);
		_isDirty = true; 
		RequestToSaveFile();
	}
	
	DateTime m_dtPlanYourGoalLeft;
	bool m_bIsPlanYourGoalActive;
	public bool IsPlanYourGoalActive { get {
			return DateTime.Now > m_dtPlanYourGoalLeft;
		}}
	/// <summary>
	/// Same 24-hour lockout as trivia, using its own stored moment.
	/// </summary>
	public void OnPlanYourGoalClickedForDay()
	{
		m_dtPlanYourGoalLeft = DateTime.Now.AddDays (1);
		_isDirty = true; 
		RequestToSaveFile();
	}
	
	
	// External Scripts required Game Start data

	bool m_bIsFirstTimeGameOpened;
	/// <summary>
	/// Not saved; Awake sets it to true.
	/// </summary>
	public bool IsFirstTimeGameOpened { get{ return m_bIsFirstTimeGameOpened;} set { m_bIsFirstTimeGameOpened = value;} }
	#endregion
	
	
	/// <summary>
	/// The first instance keeps itself and survives scene loads, and any later duplicate destroys
	/// its GameObject and returns before touching state. Defaults are then set before the loads, so
	/// saved values override them and anything unreadable falls back to them.
	/// </summary>
	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}
		else
		if(_instance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		
		// Keeps the device screen from dimming or sleeping while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		_playerGameplayStats = new GameplayStats ();
		
		_eCurrentGameType = GameType.None;
		
		_isDirty = false;

		_iCurrentCoins = 0;
		_iServerXP = 0;
		// Created before LoadUnsyncedDataFile, so a missing file is written as an empty record
		// with no owner.
		_unsyncedData = new UnsyncedServerData();
		_bIsMusicOn = true;
		_bIsSFXOn = true;
		
		_currentPlayerPhysicalAttributes = new PhysicalAttribute (AvatarGender.Male,OutfitTypes.Default, RaquetTypes.Default, ShoeTypes.Default, SkinColor.Skin1);

		_currentPlayerQuickMatchPhysicalAttributes = new PhysicalAttribute (AvatarGender.Male,OutfitTypes.Default, RaquetTypes.Default, ShoeTypes.Default, SkinColor.Skin1);
		
		_noviceAttributes = new Attributes (25, 25, 25);
		_proAttributes = new Attributes (50, 50, 50);
		_champAttributes = new Attributes (75, 75, 75);
		
		_currentAIAttributes = _noviceAttributes;
		
		_iCurrentSets = 1;
		_iCurrentPoints = 21;
		
		_primaryPlayerAttributes = new Attributes(15, 15, 15);
		_secondaryPlayerAttributes = new Attributes(0, 0, 0);
		
		_iCurrentProtectionCounter = 3;
		_iCurrentHealthCounter = 3;
		_iCurrentInvestmentCounter = 3;
		
		_currentAIPhysicalAttribute = new PhysicalAttribute(AvatarGender.Male, OutfitTypes.Default, RaquetTypes.Default, ShoeTypes.Default, SkinColor.Skin1);
		
		m_iChallenge1UnlockedCounter = 1;
		m_iChallenge2UnlockedCounter = 1;
		m_iChallenge3UnlockedCounter = 1;
		
		m_strEmailAddress = string.Empty;
		m_strPassword = string.Empty;
		m_strUserName = string.Empty;
		m_loginMethodUsed = LoginMethod.None;
		m_bIsLoggedInToPlayFab = false;
		m_bIsFacebookLinked = false;
		m_bIsGoogleLinked = false;
		
		m_bShouldShowInstructions = true;
		
		// Ten gains indexed by tournament ID: the first three add 5 to one stat each, the next six
		// add 10 to one stat, cycling agility, accuracy, power, and the last adds 10 to all three.
		m_lstTournamentIncreaseValues = new List<Attributes>();
		m_lstTournamentIncreaseValues.Add(new Attributes(0,5,0));
		m_lstTournamentIncreaseValues.Add(new Attributes(5,0,0));
		m_lstTournamentIncreaseValues.Add(new Attributes(0,0,5));
		m_lstTournamentIncreaseValues.Add(new Attributes(0,10,0));
		m_lstTournamentIncreaseValues.Add(new Attributes(10,0,0));
		m_lstTournamentIncreaseValues.Add(new Attributes(0,0,10));
		m_lstTournamentIncreaseValues.Add(new Attributes(0,10,0));
		m_lstTournamentIncreaseValues.Add(new Attributes(10,0,0));
		m_lstTournamentIncreaseValues.Add(new Attributes(0,0,10));
		m_lstTournamentIncreaseValues.Add(new Attributes(10,10,10));
		
		m_iChampionshipMatchNumber = 0;
		
		m_iQuickTourCompletedCounter = 0;
		m_bHasShownQuickTourThisSession = false;
		 
		m_bNextPressed = false;
		
		// External Script Required Variables
		m_bOnFBLikeComplete = false;
		m_bOnTwitterFollowComplete = false;
		m_bOnGooglePlusOneComplete = false;
		m_bOnRateUsComplete = false;
		
		m_bIsFirstTimeGameOpened = true;

		// Ad counters start at 0 on every launch; they are not saved.
		m_iAdsChallengeCounter = 0;
		m_iAdsChallengeLostCounter = 0;
		m_iAdsChampionshipCounter = 0;
		m_iAdsQuickMatchCounter = 0;

		m_bDidDominateChallengeMatch = false;
		m_bSignedUpOnce = false;

		// The login file is loaded before the config file and unsynced file; none of the three
		// loads depends on another's result.
		LoadLoginFile ();

		LoadFile ();
		LoadUnsyncedDataFile ();

		// Loads cached server data first, so the link properties work at once; the coroutine
		// replaces it and refreshes the cache if the download succeeds.
		LoadServerDataFromPrefs ();
		StartCoroutine (LoadLinksFromServer ());
		// Resends profile data if an earlier post did not complete successfully.
		CheckProfileDataSubmitted ();

		// Sends device details to DFAnalyticsManager once per launch.
		var deviceData = new Dictionary <string, object> ();
		deviceData.Add ("DeviceName", SystemInfo.deviceName);
		deviceData.Add ("DeviceModel", SystemInfo.deviceModel);
		deviceData.Add ("DeviceType", SystemInfo.deviceType);
		deviceData.Add ("OS", SystemInfo.operatingSystem);
		deviceData.Add ("OSFamily", SystemInfo.operatingSystemFamily);
		DFAnalyticsManager.CustomEvent ("General_DeviceData", deviceData);
	}
	
	void Start () 
	{      
		
	}

	/// <summary>
	/// Sends coins and total XP to analytics; nothing is saved here, so what is on disk is whatever
	/// earlier save calls wrote.
	/// </summary>
	void OnApplicationPause ()
	{
		var gameMinimizedData = new Dictionary <string, object>();
		gameMinimizedData.Add ("Coins", "Coins_" + CurrentCoins.ToString());
		gameMinimizedData.Add ("Exp", "Exp_" + CurrentTotalExperiencePoints.ToString());
		DFAnalyticsManager.CustomEvent ("Event_GameMinimized", gameMinimizedData);
	}

	/// <summary>
	/// Same analytics report as on pause, for quitting; it does not save either.
	/// </summary>
	void OnApplicationQuit ()
	{
		var gameQuitData = new Dictionary <string, object>();
		gameQuitData.Add ("Coins", "Coins_" + CurrentCoins.ToString());
		gameQuitData.Add ("Exp", "Exp_" + CurrentTotalExperiencePoints.ToString());
		DFAnalyticsManager.CustomEvent ("Event_GameQuit", gameQuitData);
	}
	/// <summary>
	/// The config file is written only when something has marked it dirty, but the unsynced XP file
	/// is rewritten on every call.
	/// </summary>
	public void RequestToSaveFile()
	{
		if(_isDirty)
		{
			SaveFile ();
		}

		SaveUnSyncedDataFile ();
	}
	
	/// <summary>
	/// Writes a snapshot of every saved field and clears the dirty flag. Sets, points, difficulty,
	/// tournament ID, quick-match appearance and ad counters are not in it, and XP goes to the
	/// unsynced file instead.
	/// </summary>
	void SaveFile ()
	{
		BinaryFormatter formatter = new BinaryFormatter();
		FileStream fileStream = File.Create (Application.persistentDataPath + GameConfigFilePath);
		
		GameConfigSaveFile fileToSave = new GameConfigSaveFile ();
		
		fileToSave.IsMusicOn = IsMusicOn;
		fileToSave.IsSFXOn = IsSFXOn;
		
		fileToSave.PrimaryPlayerAccuracy = PrimaryPlayerAttributes.Accuracy;
		fileToSave.PrimaryPlayerAgility = PrimaryPlayerAttributes.Agility;
		fileToSave.PrimaryPlayerPower = PrimaryPlayerAttributes.Power;
		
		fileToSave.SecondaryPlayerAccuracy = SecondaryPlayerAttributes.Accuracy;
		fileToSave.SecondaryPlayerAgility = SecondaryPlayerAttributes.Agility;
		fileToSave.SecondaryPlayerPower = SecondaryPlayerAttributes.Power;
		
		fileToSave.Coins = CurrentCoins;
		fileToSave.ProtectionCount = CurrentProtectionCounter;
		fileToSave.HealthCount = CurrentHealthCounter;
		
		fileToSave.PlayerGameplayStats = PlayerGameplayStats;
		fileToSave.InvestmentCount = CurrentInvestmentCounter;
		
		fileToSave.Gender = CurrentPlayerPhysicalAttributes.CurrentGender;
		fileToSave.Outfit = CurrentPlayerPhysicalAttributes.CurrentOutfit;
		fileToSave.Racquet = CurrentPlayerPhysicalAttributes.CurrentRacket;
		fileToSave.Shoes = CurrentPlayerPhysicalAttributes.CurrentShoes;
		fileToSave.SkinColor = CurrentPlayerPhysicalAttributes.CurrentSkinColor;
		
		fileToSave.Challenge1UnlockedCounter = Challenge1UnlockedCounter;
		fileToSave.Challenge2UnlockedCounter = Challenge2UnlockedCounter;
		fileToSave.Challenge3UnlockedCounter = Challenge3UnlockedCounter;
		
		fileToSave.ShouldShowInstructions = ShouldShowInstructions;
		fileToSave.QuickTourCompletedCounter = QuickTourCompletedCounter;
		
		fileToSave.OnFBLikeComplete = OnFBLikeComplete;
		fileToSave.OnTwitterFollowComplete = OnTwitterFollowComplete;
		fileToSave.OnGooglePlusOneComplete = OnGooglePlusOneComplete;
		fileToSave.OnRateUsComplete = OnRateUsComplete;
		
		fileToSave.TriviaTimeLeft = m_dtTriviaTimeLeft;
		fileToSave.PlanYourGoalLeft = m_dtPlanYourGoalLeft;

		fileToSave.SignedUpOnce = SignedUpOnce;

		formatter.Serialize(fileStream, fileToSave);
		fileStream.Close ();
		
		_isDirty = false;
	}
	
	/// <summary>
	/// Mirror of SaveFile: any field added there must be read back here. Values go to backing
	/// fields, so setter side effects such as logging, AudioManager calls and the dirty flag do not
	/// run. An unreadable file keeps the defaults, and a missing one is created from them.
	/// </summary>
	void LoadFile ()
	{
		if(File.Exists(Application.persistentDataPath + GameConfigFilePath))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			FileStream fileStream = File.Open(Application.persistentDataPath + GameConfigFilePath, FileMode.Open);
			
			try
			{
				LocalCopyOfConfigData = (GameConfigSaveFile)formatter.Deserialize(fileStream);
			}
			catch(Exception e)
			{
				Debug.Log("GameConfigSaveFile can't be read. Keeping the defaults : " + e.Message);
				fileStream.Close();
				return;
			}
			
			fileStream.Close();
			
			_bIsMusicOn = LocalCopyOfConfigData.IsMusicOn;
			_bIsSFXOn = LocalCopyOfConfigData.IsSFXOn;
			_primaryPlayerAttributes = new Attributes( LocalCopyOfConfigData.PrimaryPlayerAccuracy, LocalCopyOfConfigData.PrimaryPlayerAgility, LocalCopyOfConfigData.PrimaryPlayerPower);
			_secondaryPlayerAttributes = new Attributes( LocalCopyOfConfigData.SecondaryPlayerAccuracy, LocalCopyOfConfigData.SecondaryPlayerAgility, LocalCopyOfConfigData.SecondaryPlayerPower);
			
			_iCurrentCoins = LocalCopyOfConfigData.Coins;
			_iCurrentHealthCounter = LocalCopyOfConfigData.HealthCount;
			_iCurrentProtectionCounter = LocalCopyOfConfigData.ProtectionCount;

			_playerGameplayStats = LocalCopyOfConfigData.PlayerGameplayStats;
			
			_iCurrentInvestmentCounter = LocalCopyOfConfigData.InvestmentCount;
			
			_currentPlayerPhysicalAttributes = new PhysicalAttribute (LocalCopyOfConfigData.Gender, LocalCopyOfConfigData.Outfit, LocalCopyOfConfigData.Racquet, LocalCopyOfConfigData.Shoes, LocalCopyOfConfigData.SkinColor);
			
			m_iChallenge1UnlockedCounter = LocalCopyOfConfigData.Challenge1UnlockedCounter;
			m_iChallenge2UnlockedCounter = LocalCopyOfConfigData.Challenge2UnlockedCounter;
			m_iChallenge3UnlockedCounter = LocalCopyOfConfigData.Challenge3UnlockedCounter;
			
			m_bShouldShowInstructions = LocalCopyOfConfigData.ShouldShowInstructions;
			m_iQuickTourCompletedCounter = LocalCopyOfConfigData.QuickTourCompletedCounter;
			
			m_bOnFBLikeComplete = LocalCopyOfConfigData.OnFBLikeComplete;
			m_bOnTwitterFollowComplete = LocalCopyOfConfigData.OnTwitterFollowComplete;
			m_bOnGooglePlusOneComplete = LocalCopyOfConfigData.OnGooglePlusOneComplete;
			m_bOnRateUsComplete = LocalCopyOfConfigData.OnRateUsComplete;
			
			m_dtTriviaTimeLeft = LocalCopyOfConfigData.TriviaTimeLeft;
			m_dtPlanYourGoalLeft = LocalCopyOfConfigData.PlanYourGoalLeft;
			m_bSignedUpOnce = LocalCopyOfConfigData.SignedUpOnce;
		}
		else
		{
			Debug.Log("GameConfigSaveFile doesn't exist. Creating one right now");
			SaveFile ();
		}
	}

	/// <summary>
	/// Restores confirmed XP and the pending record, with its owner ID, using the same fallbacks as
	/// LoadFile.
	/// </summary>
	void LoadUnsyncedDataFile ()
	{
		if(File.Exists(Application.persistentDataPath + UnsyncedDataFilePath))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			FileStream fileStream = File.Open(Application.persistentDataPath + UnsyncedDataFilePath, FileMode.Open);
			
			try
			{
				LocalCopyOfUnsyncedData = (UnsyncedDataClass)formatter.Deserialize(fileStream);
			}
			catch(Exception e)
			{
				Debug.Log("UnsyncedDataFile can't be read. Keeping the defaults : " + e.Message);
				fileStream.Close();
				return;
			}
			
			fileStream.Close();
			

			_iServerXP = LocalCopyOfUnsyncedData.ServerXP;
			// Replaces the whole record, including the PlayFabID that CheckAndResetUnsyncedData
			// compares at login.
			_unsyncedData = LocalCopyOfUnsyncedData.UnsyncedData;
		}
		else
		{
			Debug.Log("UnsyncedDataFile doesn't exist. Creating one right now");
			SaveUnSyncedDataFile ();
		}
	}

	void SaveUnSyncedDataFile ()
	{
		BinaryFormatter formatter = new BinaryFormatter();
		FileStream fileStream = File.Create (Application.persistentDataPath + UnsyncedDataFilePath);
		
		UnsyncedDataClass fileToSave = new UnsyncedDataClass ();

		fileToSave.ServerXP = ServerXP;
		fileToSave.UnsyncedData = _unsyncedData;
		
		formatter.Serialize(fileStream, fileToSave);
		fileStream.Close ();
	}

	void DeleteFile()
	{
		File.Delete (Application.persistentDataPath + GameConfigFilePath);
	}

	/// <summary>
	/// Changes one slot and keeps the others. Names must match exactly, and any unmatched name
	/// selects the fifth item, so "Shoes 9" gives Shoes5. Other item types leave the appearance as
	/// it was but still assign it through the setter, which marks it dirty without saving.
	/// </summary>
	public void UpdatePlayerPhysicalAttributeByTypeAndID(ShopItem.Type type, string itemName)
	{
		ShoeTypes shoes = CurrentPlayerPhysicalAttributes.CurrentShoes;
		AvatarGender gender = CurrentPlayerPhysicalAttributes.CurrentGender;
		OutfitTypes outfit = CurrentPlayerPhysicalAttributes.CurrentOutfit;
		RaquetTypes racquet = CurrentPlayerPhysicalAttributes.CurrentRacket;
		SkinColor skin = CurrentPlayerPhysicalAttributes.CurrentSkinColor;

		switch (type)
		{
		case ShopItem.Type.Shoe: 		if(itemName == "Shoes 1"){shoes = ShoeTypes.Shoes1; }
										else if(itemName == "Shoes 2"){shoes = ShoeTypes.Shoes2; }
										else if(itemName == "Shoes 3"){shoes = ShoeTypes.Shoes3; }
										else if(itemName == "Shoes 4"){shoes = ShoeTypes.Shoes4; }
										else { shoes = ShoeTypes.Shoes5; }
											break;
		case ShopItem.Type.Racquet: 	if(itemName == "Racquet 1"){racquet = RaquetTypes.Raquet1; }
										else if(itemName == "Racquet 2"){racquet = RaquetTypes.Racquet2; }
										else if(itemName == "Racquet 3"){racquet = RaquetTypes.Racquet3; }
										else if(itemName == "Racquet 4"){racquet = RaquetTypes.Racquet4; }
										else { racquet = RaquetTypes.Racquet5; }
										break;
		case ShopItem.Type.Outfit: 		if(itemName == "Outfit 1"){outfit = OutfitTypes.Outfit1; }
										else if(itemName == "Outfit 2"){outfit = OutfitTypes.Outfit2; }
										else if(itemName == "Outfit 3"){outfit = OutfitTypes.Outfit3; }
										else if(itemName == "Outfit 4"){outfit = OutfitTypes.Outfit4; }
										else { outfit = OutfitTypes.Outfit5; }
										break;
		}

		CurrentPlayerPhysicalAttributes = new PhysicalAttribute(gender, outfit, racquet, shoes, skin);
	}

	/// <summary>
	/// Round-robin positions: each read returns the next entry and wraps to the first. Example:
	/// with three entries, reads give 0, 1, 2, 0. Each list needs at least one entry; the fallback
	/// data supplies one.
	/// </summary>
	int mYoutubeUrlNum,mFacebookUrlNum,mTwitterUrlNum,mGooglePlusUrlNum;
	public string YoutubeUrl
	{
		get{
			if(mYoutubeUrlNum >= _serverData.urlList.Length)
			{
				mYoutubeUrlNum = 0;
			}
			return _serverData.urlList[mYoutubeUrlNum++];
		}
	}

	public string FacebookUrl
	{
		get{
			if(mFacebookUrlNum >= _serverData.FacebookList.Length)
			{
				mFacebookUrlNum = 0;
			}
			return _serverData.FacebookList[mFacebookUrlNum++];
		}
	}

	public string TwitterUrl
	{
		get{
			if(mTwitterUrlNum >= _serverData.TwitterList.Length)
			{
				mTwitterUrlNum = 0;
			}
			return _serverData.TwitterList[mTwitterUrlNum++];
		}
	}

	public string GooglePlusUrl
	{
		get{
			if(mGooglePlusUrlNum >= _serverData.GooglePlusList.Length)
			{
				mGooglePlusUrlNum = 0;
			}
			return _serverData.GooglePlusList[mGooglePlusUrlNum++];
		}
	}

	/// <summary>
	/// The setter changes only memory; SaveServerData writes it to PlayerPrefs.
	/// </summary>
	public NotificationData[] NotificationList
	{
		get{
			return _serverData.NotificationList;
		}
		set{
			_serverData.NotificationList = value;
		}
	}

	/// <summary>
	/// Reads the second entry, so StoreList needs at least two items; the fallback supplies two
	/// empty strings.
	/// </summary>
	public string StoreLink
	{
		get{
			return _serverData.StoreList[1];
		}
	}

	/// <summary>
	/// JsonUtility needs the Serializable mark and public fields; each field name is the JSON key.
	/// </summary>
	[System.Serializable]
	public class NotificationData
	{
		public string Title;
		public string Message;
		public bool IsRead;
		public long Time;

		public NotificationData(){}
	}

	/// <summary>
	/// Field names must match the downloaded JSON keys exactly, because JsonUtility maps by field
	/// name.
	/// </summary>
	[Serializable]
	class ServerData
	{
		public string[] urlList;
		public NotificationData[] NotificationList;
		public string[] FacebookList;
		public string[] TwitterList;
		public string[] GooglePlusList;
		public string[] StoreList;

		public ServerData (){}
	}
	ServerData _serverData;

	/// <summary>
	/// On error, reloads the PlayerPrefs cache, which keeps the last good data or the built-in
	/// fallback. On success, parses the text and caches the raw response for the next launch.
	/// </summary>
	public IEnumerator LoadLinksFromServer()
	{
		WWW request = new WWW("https://game-links.example/.json");
		yield return request;

		if(request.error != null)
		{
			Debug.Log("request error: " + request.error);
			LoadServerDataFromPrefs();
		}else{
			string responseText = request.text;
			Debug.Log("request success");
			Debug.Log("returned data" + responseText);

			_serverData = JsonUtility.FromJson<ServerData>(responseText);
			PlayerPrefs.SetString(SERVER_TAG, responseText);
		}
	}

	/// <summary>
	/// PlayerPrefs.GetString returns an empty string for a missing key, so an empty cache builds
	/// fallback data with one entry per link list and two store entries. The three social lists
	/// share one single-entry array.
	/// </summary>
	void LoadServerDataFromPrefs()
	{
		string responseText = PlayerPrefs.GetString(SERVER_TAG);
		if(responseText == null || responseText.Equals(string.Empty))
		{
			_serverData = new ServerData();
			_serverData.urlList = new string[]{"https://www.youtube.com/watch?v=DH2gYB2GdD4"};
			_serverData.NotificationList = new NotificationData[]{};
			_serverData.FacebookList = _serverData.TwitterList = _serverData.GooglePlusList = new string[]{string.Empty};
			_serverData.StoreList = new string[]{string.Empty, string.Empty};
		}
		else
		{
			_serverData = JsonUtility.FromJson<ServerData>(responseText);
		}
	}

	/// <summary>
	/// Caches the in-memory data, for example after NotificationList changes, under the key
	/// LoadServerDataFromPrefs reads; the next successful download overwrites it.
	/// </summary>
	public void SaveServerData()
	{
		string jsonText = JsonUtility.ToJson(_serverData);
		PlayerPrefs.SetString(SERVER_TAG, jsonText);
	}

	/// <summary>
	/// Field names become the keys in the posted JSON.
	/// </summary>
	[Serializable]
	public class SubProfileData 
	{
		public string Age;
		public string Email;
		public string Date;
		public string Gender;
		public string Mobile;
		public string UserName;
		public string Pincode;
		public string Country;
		public string SignUP;
		public string Platform;
		public string Device;

		public SubProfileData (){		}
	}
	
	[Serializable]
	public class ProfileData 
	{
		public SubProfileData profileData;
		public string PlayFabId;
		
		public ProfileData (){		}
	}
	
	public const string SERVER_TAG = "ServerData";
	public const string PROFILEDATA_TAG = "ProfileData";
	public const string PROFILEDATA_HAS_SUBMITTED_TAG = "ProfileData_HasSubmitted";

	/// <summary>
	/// Runs the coroutine on this component, which survives scene loads, so the post can finish
	/// after the scene changes.
	/// </summary>
	public void RequestPostProfileData(ProfileData a_profileData)
	{
		StartCoroutine(PostProfileData(a_profileData));
	}

	/// <summary>
	/// Sets the platform to "Android" and fills in the device model. It caches the JSON with the
	/// submitted flag at 0 before sending, so a failed or interrupted post is retried at the next
	/// launch, and sets the flag to 1 only on success. ProfileHandler is checked because it may not
	/// exist in the current scene.
	/// </summary>
	private IEnumerator PostProfileData(ProfileData pData) 
	{
		string postProfileURL = "https://uat.profile-service.example/IntegrationService/IntegrationService.svc/updateInfoDetails";

		pData.profileData.Platform = "Android";
		pData.profileData.Device = SystemInfo.deviceModel;

		string jsonString = JsonUtility.ToJson(pData);
		PlayerPrefs.SetString(PROFILEDATA_TAG, jsonString);
		PlayerPrefs.SetInt(PROFILEDATA_HAS_SUBMITTED_TAG, 0);

		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		Dictionary<string, string> postHeader = new Dictionary<string, string>();
		postHeader.Add("Content-Type", "application/json");
		WWW request = new WWW(postProfileURL, encoding.GetBytes(jsonString), postHeader);
		Debug.Log("GameConfig :: PostProfileData :: Sending data");
		yield return request; 

		if(request.error != null)
		{
			Debug.Log("request error: " + request.error);
			if(ProfileHandler.Instance)
			{
				ProfileHandler.Instance.OnPostProfileDataFailed();
			}
		}
		else
		{
			string responseText = request.text;
			Debug.Log("request success");
			Debug.Log("returned data" + responseText);
			if(ProfileHandler.Instance)
			{
				ProfileHandler.Instance.OnPostProfileDataSuccess();
			}
			PlayerPrefs.SetInt(PROFILEDATA_HAS_SUBMITTED_TAG, 1);
		}
	}

	/// <summary>
	/// Runs from Awake; a cached profile whose flag is still 0 is posted again.
	/// </summary>
	void CheckProfileDataSubmitted()
	{
		string jsonString = PlayerPrefs.GetString(PROFILEDATA_TAG);
		if(!string.IsNullOrEmpty(jsonString) && PlayerPrefs.GetInt(PROFILEDATA_HAS_SUBMITTED_TAG) == 0)
		{
			ProfileData pData = JsonUtility.FromJson<ProfileData>(jsonString);
			RequestPostProfileData(pData);
		}
	}

	/// <summary>
	/// Each of the first three ad counters fires its ad once it reaches 2 and then resets. Example:
	/// setting it to 1 does nothing, and setting it to 2 shows the ad and returns it to 0.
	/// AdsChallengeLostCounter only stores its value.
	/// </summary>
	int m_iAdsQuickMatchCounter;
	public int AdsQuickMatchCounter { get { return m_iAdsQuickMatchCounter ;} set 
		{ m_iAdsQuickMatchCounter = value; 
			if(m_iAdsQuickMatchCounter >= 2)
			{
				RewardedAds.instance.ShowVideoAd (VideoAdSource.QuickMatch);
				m_iAdsQuickMatchCounter = 0;
			}
		} }
	int m_iAdsChampionshipCounter;
	public int AdsChampionshipCounter { get { return m_iAdsChampionshipCounter ;} set 
		{ m_iAdsChampionshipCounter = value; if(m_iAdsChampionshipCounter >= 2)
			{
				RewardedAds.instance.ShowStaticInterstitialAd();
				m_iAdsChampionshipCounter = 0;
			}
		} }
	int m_iAdsChallengeCounter;
	public int AdsChallengeCounter { get { return m_iAdsChallengeCounter ;} set 
		{ m_iAdsChallengeCounter = value; if(m_iAdsChallengeCounter >= 2)
			{
				RewardedAds.instance.ShowVideoAd (VideoAdSource.Challenge);
				m_iAdsChallengeCounter = 0;
			}
		} }
	int m_iAdsChallengeLostCounter;
	public int AdsChallengeLostCounter { get { return m_iAdsChallengeLostCounter ;} set 
		{ m_iAdsChallengeLostCounter = value;} }

	/// <summary>
	/// Shows the interstitial on every call, with no counter.
	/// </summary>
	public void OnAdsChampionshipWon()
	{
			RewardedAds.instance.ShowStaticInterstitialAd();
	}
}
