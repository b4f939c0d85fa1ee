/*
 * Checks the save files from a fresh launch. The three save files are written under the returned
 * data path, a new save starts with 0 gold in universe 1 with only Knight unlocked, and Save
 * followed by Init reads the 1234 gold back with 4 party equipment entries and 10 hero presets.
 * Moving to the next universe and then calling Init lands on floor 1, and one upgrade of skill 0
 * on a new hero gives that skill level 0 and leaves skill 1 at -1.
 */
using System.IO;
using Xunit;

public class SaveTests
{
	[Fact]
	public void LaunchOnEmptyFolderCreatesTheSavesAndInitReadsThemBack()
	{
		string data = Launch.Fresh();
		foreach (string file in new[] { GameDataManager.SAVED_GAME_PATH, GameDataManager.SAVED_EQUIPMENT_PATH, GameDataManager.SAVED_EQUIPMENT_PRESET_PATH })
		{
			Assert.True(File.Exists(data + file), file);
		}
		NewSavedGame saved = GameDataManager.Instance.GetNewSavedGame();
		Assert.Equal(0, saved.GetGold());
		Assert.Equal(1, saved.currentUniverse);
		Assert.True(saved.heroUnlocks[GameContants.HeroClass.Knight.Value]);
		Assert.False(saved.heroUnlocks[GameContants.HeroClass.Thief.Value]);

		saved.ModifyGold(1234);
		GameDataManager.Instance.Save();
		GameDataManager.Instance.Init();

		Assert.Equal(1234, GameDataManager.Instance.GetNewSavedGame().GetGold());
		Assert.Equal(4, GameDataManager.Instance.GetSavedInventory().partyMemberEquipments.Count);
		Assert.Equal(10, GameDataManager.Instance.GetSavedEquipmentPreset().savedEquipmentForHeroes.Count);
	}

	[Fact]
	public void NextUniverseStartsAgainOnFloorOneAfterARestart()
	{
		Launch.Fresh();
		GameDataManager.Instance.ProceedToTheNextUniverse();
		GameDataManager.Instance.Init();

		Assert.Equal(1, GameDataManager.Instance.GetNewSavedGame().GetCurrentFloor());
	}

	[Fact]
	public void ANewHeroLevelsOneSkillAlone()
	{
		Launch.Fresh();
		HeroData hero = new HeroData();
		hero.FirstInit();
		hero.UpgradeSkill(0);

		Assert.Equal(0, hero.GetSkillLevel(0));
		Assert.Equal(-1, hero.GetSkillLevel(1));
	}
}
