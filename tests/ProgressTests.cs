/*
 * Checks that GameManager progress survives a restart from the same saved prefs, that
 * ResetSaveData wipes it, and how the selected world and level steer GetNextScene and the stored
 * championship times.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void WonLevelIsKeptAcrossRestart()
	{
		string prefs = Play.Start();
		GameManager gm = Singletone<GameManager>.instance;
		gm.SetSelectedWorld(0);
		gm.SetSelectedLevel(1);
		gm.LevelComplete(25, 83);

		// After a restart from the same prefs, level 1 counts as won, and level 2 becomes both the
		// progress level and the selection.
		Play.Start(prefs);
		gm = Singletone<GameManager>.instance;
		Assert.True(gm.GetIsLevelComplete(1));
		Assert.False(gm.GetIsLevelComplete(2));
		Assert.Equal(2, gm.GetLevel());
		Assert.Equal(2, gm.GetSelectedLevel());
		gm.SetSelectedLevel(1);
		Assert.Equal(7, gm.GetNextScene());
		Assert.Equal(1, gm.GetNextScene());
		PlayerPrefs.SetInt("currentMoney2", 50);
		PlayerPrefs.SetInt("motorLevel2", 3);
		gm.ResetSaveData();
		Assert.False(gm.GetIsLevelComplete(1));
		Play.Start(prefs);
		Assert.Equal(0, Singletone<GameManager>.instance.currentMoney[2]);
		Assert.Equal(1, Singletone<GameManager>.instance.CarUpgrades[2].motorLevel);
	}

	[Fact]
	public void ReplayAndNextSceneFollowTheProgressWorld()
	{
		Play.Start(Play.Saved("worldUnlocked", 2, "levelUnlocked", 3));
		GameManager gm = Singletone<GameManager>.instance;
		gm.SetSelectedLevel(4);
		Assert.Equal(10, gm.GetNextScene());
		Assert.Equal(1, gm.GetSelectedWorld());
		gm.SetSelectedWorld(0);
		gm.SetSelectedLevel(3);
		Assert.Equal(9, gm.GetNextScene());
		gm.SetSelectedWorld(1);
		gm.SetSelectedLevel(3);
		Assert.Equal(1, gm.GetNextScene());
		gm.SetSelectedLevel(4);
		Assert.Equal(1, gm.GetNextScene());

		gm.SetSelectedWorld(1);
		gm.SetSelectedLevel(1);
		gm.LevelComplete(10, 50);
		Assert.Equal(3, gm.GetLevel());
		gm.SetSelectedLevel(1);
		gm.LevelComplete(10, 40);
		gm.SetSelectedLevel(1);
		gm.LevelComplete(10, 60);
		// Index 5 is world 1 level 1 (1*4+1); of the times 50, 40 and 60, the lowest, 40, is kept.
		Assert.Equal(40, gm.raceSuccessChampionshipTime[5]);
		gm.SetSelectedWorld(0);
		gm.SetSelectedLevel(4);
		gm.LevelComplete(10, 50);
		// Winning level 4 of an earlier world leaves the progress level at 3.
		Assert.Equal(3, gm.GetLevel());
	}
}
