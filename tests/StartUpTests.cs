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
		Assert.False(second);
		Assert.Same(config, GameConfig.Instance);
	}
}
