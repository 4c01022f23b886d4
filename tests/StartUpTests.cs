/*
 * Checks what GameConfig does on a first start and on a start over damaged save files. This covers
 * the defaults, the three save files, the device-data event, and that a second GameConfig is
 * destroyed while the first stays Instance.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void FirstStartSetsDefaultsCreatesTheSaveFilesAndKeepsOneInstance()
	{
		StringWriter log = Scene.CaptureLog();
		GameConfig config = Scene.StartFresh();

		Assert.Same(config, GameConfig.Instance);
		// The path constants are joined to the data folder by plain string concatenation.
		foreach (string file in new[] { GameConfig.GameConfigFilePath, GameConfig.LoginConfigFilePath, GameConfig.UnsyncedDataFilePath })
		{
			Assert.True(File.Exists(Application.persistentDataPath + file), file);
		}
		Assert.Equal(0, config.CurrentCoins);
		Assert.Equal(3, config.CurrentHealthCounter);
		Assert.Equal(21, config.CurrentPoints);
		Assert.Equal(15, config.TotalPlayerAttributes.Power);
		Assert.True(config.IsMusicOn && config.ShouldShowInstructions);
		Assert.Equal(GameConfig.GameType.None, config.CurrentGameType);
		Assert.Contains("Analytics :: General_DeviceData :: DeviceName : ", log.ToString());

		GameObject second = new GameObject("second");
		second.AddComponent<GameConfig>();
		// A destroyed object converts to false, so this asserts that the second GameObject was
		// destroyed.
		Assert.False(second);
		Assert.Same(config, GameConfig.Instance);
	}

	[Fact]
	public void DamagedSaveFilesAreClosedAndTheStartGoesOnWithTheDefaults()
	{
		Scene.StartFresh();
		foreach (string file in new[] { GameConfig.GameConfigFilePath, GameConfig.LoginConfigFilePath, GameConfig.UnsyncedDataFilePath })
		{
			// Every save file is overwritten with text that is not JSON. The start must still log
			// device data and fall back to 3 health, and later changes must be saved over the
			// damaged files.
			File.WriteAllText(Application.persistentDataPath + file, "damaged");
		}
		StringWriter log = Scene.CaptureLog();
		GameConfig config = Scene.Restart();
		Assert.Contains("General_DeviceData", log.ToString());
		Assert.Equal(3, config.CurrentHealthCounter);

		config.IncreaseCurrentCoins(10);
		config.OnPlayFabLoginSuccess(LoginMethod.Google, "ann@mail.example", "ann");
		config = Scene.Restart();
		Assert.Equal(10, config.CurrentCoins);
		Assert.Equal("ann", config.UserName);
	}
}
