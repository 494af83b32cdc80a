/*
 * Drives the pause menu through Host input. Level loads a fresh scene and finds the menu, then
 * each test presses Escape or clicks buttons by their label, runs frames, and checks the pause
 * flags, time scale, cursor state, drawn lines, and the values the sliders write.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PauseMenuTests
{
	static PauseMenu Level()
	{
		Program.Load();
		return GameObject.Find("PauseMenu").GetComponent<PauseMenu>();
	}

	[Fact]
	public void EscapePausesWithThePanelAndResumes()
	{
		PauseMenu menu = Level();
		Host.Press(KeyCode.Escape);
		Program.Run(0.05f);
		float time = Time.time;
		// These are 11 frames while paused. With timeScale at 0, Host.Frame adds nothing to
		// Time.time, so it must still equal the value read after the first frame.
		Program.Run(0.55f);
		Assert.True(Overlord.ME.isPaused);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(time, Time.time);
		Assert.False(Screen.lockCursor);
		Assert.True(Screen.showCursor);
		Assert.Contains("Box 0,0 1920x1080 \"\" a=0.75", Host.drawn);
		Assert.Contains("Button \"Resume\" a=1", Host.drawn);
		// Host resets slider to 0 each frame, so sliders are numbered in their drawing order.
		// Slider 3 shows mouseSens, whose default is 1.
		Assert.Contains("Slider 3 \"1\" a=1", Host.drawn);

		Host.Click("Resume");
		// Five frames, so the menu's transition is expected to be partway, inside 0.1 to 0.9.
		Program.Run(0.25f);
		float half = menu.transition;
		Assert.False(Overlord.ME.isPaused);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Screen.lockCursor);
		Assert.False(Screen.showCursor);
		Assert.InRange(half, 0.1f, 0.9f);

		Host.Press(KeyCode.Escape);
		Program.Run(0.05f);
		Assert.True(Overlord.ME.isPaused);
		// Pausing again mid-transition must continue from the value it had reached, not from 0.
		// The 12 frames that follow must bring it to 1.
		Assert.InRange(menu.transition, half, half + 0.1f);
		Program.Run(0.6f);
		Assert.Equal(1, menu.transition);
	}

	[Fact]
	public void LevelConcludedBlocksThePauseKey()
	{
		Level();
		Overlord.ME.levelConcluded = true;
		Host.Press(KeyCode.Escape);
		Program.Run(0.1f);
		Assert.False(Overlord.ME.isPaused);
	}

	[Fact]
	public void DesktopAndEditRulesShowOnlyWhenEnabled()
	{
		Level();
		// Load sets both flags to true, so the test clears them after loading and before opening
		// the menu.
		GameSession.ME.quitAppEnabled = GameSession.ME.cheatsEnabled = false;
		Host.Press(KeyCode.Escape);
		Program.Run(0.1f);
		Assert.DoesNotContain("Button \"Desktop\" a=1", Host.drawn);
		Assert.DoesNotContain("Button \"Edit Rules\" a=1", Host.drawn);

		GameSession.ME.quitAppEnabled = GameSession.ME.cheatsEnabled = true;
		Host.Click("Edit Rules");
		Program.Run(0.1f);
		// The Rule Editor box is expected at its quarter-screen rectangle, which shows that the
		// click toggled RuleEditor open.
		Assert.Contains("Box 480,270 960x540 \"Rule Editor\" a=1", Host.drawn);
		Host.Click("Desktop");
		Program.Run(0.05f);
		// Only Application.Quit sets Host.quit, so this confirms the Desktop button reached
		// QuitApp.
		Assert.True(Host.quit);
	}

	[Fact]
	public void MainMenuAndRestartLoadTheirLevels()
	{
		Level();
		GameSession session = GameSession.ME;
		Host.Press(KeyCode.Escape);
		Program.Run(0.1f);
		Host.Click("Restart Level");
		Program.Run(0.1f);
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.False(Overlord.ME.isPaused);
		Assert.Equal(1, Time.timeScale);

		Host.Press(KeyCode.Escape);
		Program.Run(0.1f);
		Host.Click("Main Menu");
		Program.Run(0.1f);
		// Build makes nothing for MainMenu, and Host.Frame kills every object not marked keep, so
		// Player is gone while the session survives.
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Player"));
		Assert.Same(session, GameSession.ME);
		Assert.True(session);
	}

	[Fact]
	public void MasterVolumeIsLiveAndSensitivityReachesThePlayerOnResume()
	{
		Level();
		PlayerCamControl player = GameObject.Find("Player").GetComponent<PlayerCamControl>();
		Host.Press(KeyCode.Escape);
		Program.Run(0.1f);
		Host.Drag(1, 0.7531f);
		Program.Run(0.1f);
		// The volume gets the exact dragged value, while the label shows it rounded to 0.75.
		Assert.Equal(0.7531f, AudioListener.volume);
		Assert.Contains("Label \"master volume: 0.75\" a=1", Host.drawn);
		Host.Drag(3, 2.5f);
		Program.Run(0.1f);
		// Dragging slider 3 changes only the prefs. The player picks up 2.5 once Resume is
		// clicked.
		Assert.Equal(1, player.sensOption);
		Assert.Equal(2.5f, GameSession.ME.userprefs.mouseSens);
		Host.Click("Resume");
		Program.Run(0.05f);
		Assert.Equal(2.5f, player.sensOption);
	}
}
