using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void M1_boot_reads_unlocks_and_saves_first_run_audio()
	{
		PreviewLabs.PlayerPrefs.SetInt("uR3", 1);
		StartMenu();
		Assert.Equal(1, Menuu.unlockedRace[0]);
		Assert.Equal(1, Menuu.unlockedRace[3]);
		Assert.Equal(0, Menuu.unlockedRace[4]);
		Assert.Equal(1, Pref("musicInit"));
		Assert.Equal("1", Text(Menu.txtMusic));
		Assert.Equal("2", Text(Menu.txtSound));
		Assert.True(Menu.menuMain.activeSelf);
	}

	[Fact]
	public void M3_create_a_character_enters_the_game()
	{
		NewCharacter(2, "Zed");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Zed", PreviewLabs.PlayerPrefs.GetString("2名称"));
		Assert.Equal("Zed", Text(Game.txtName));
		Assert.NotNull(MenuScript.player);
	}

	[Fact]
	public void M4_continue_a_saved_character_loads_its_items()
	{
		SavedCharacter(1, 0, 5, 60, 3);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Ann", Text(Game.txtName));
		Assert.Equal("i/i60", Shown(Game.invIcon[5]));
		Assert.Equal("3", Game.txtQ[5].text);
	}
}
