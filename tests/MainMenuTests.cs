/*
 * Walks from the title to the menu through the real loop and checks that the buttons slide from
 * off-screen right to the title-safe left edge. It then checks that Play reaches gameplay by way
 * of LoadingState and that Exit closes the application.
 */
using System.Linq;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering.Gui;
using Microsoft.Xna.Framework.Input;
using TheTraverse.Gameplay;
using TheTraverse.LoadingScreen;
using TheTraverse.MainMenu;
using Xunit;

namespace TheTraverse.Tests
{
	public class MainMenuTests
	{
		/// <summary>
		/// Presses Enter on the title and waits until the menu's buttons have slid in.
		/// </summary>
		private static MenuRootScreen OpenMenu(GameRun run)
		{
			run.Until(() => run.State is MainMenuState);
			run.Frames(2);
			run.Keys.Add(Keys.Enter);
			run.Frames(1);
			run.Keys.Clear();
			MenuRootScreen menu = Application.SunBurn.GetManager<GuiManager>().Screens.OfType<MenuRootScreen>().Single();
			int left = run.App.GraphicsDevice.Viewport.TitleSafeArea.Left;
			// Right after Enter the exit button is still past the viewport's right edge.
			Assert.True(menu.GetButton("exit").X > run.App.GraphicsDevice.Viewport.Width);
			// Exact equality means the slide must land on the edge, not pass it; play and settings
			// must already be there.
			run.Until(() => menu.GetButton("exit").X == left);
			Assert.Equal(left, menu.GetButton("play").X);
			Assert.Equal(left, menu.GetButton("settings").X);
			return menu;
		}

		[Fact]
		public void EnterOnTheTitleSlidesTheMenuToTheTitleSafeLeft()
		{
			using (GameRun run = new GameRun())
			{
				OpenMenu(run);
			}
		}

		[Fact]
		public void PlayLoadsGameplayThroughTheLoadingState()
		{
			using (GameRun run = new GameRun())
			{
				run.Click(OpenMenu(run).GetButton("play"));
				run.Until(() => run.State is LoadingState);
				run.Until(() => run.State is GameplayState);
			}
		}

		[Fact]
		public void ExitEndsTheApplication()
		{
			using (GameRun run = new GameRun())
			{
				run.Click(OpenMenu(run).GetButton("exit"));
				// Click runs only two frames, so the exit must happen within them.
				Assert.True(run.Exited);
			}
		}
	}
}
