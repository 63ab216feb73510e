/*
 * The first state after GameRun's opening frame is the intro splash, which must hand over to the
 * main menu within 600 frames.
 */
using TheTraverse.Intro;
using TheTraverse.MainMenu;
using Xunit;

namespace TheTraverse.Tests
{
	public class StartTests
	{
		[Fact]
		public void IntroSplashHandsOverToMainMenu()
		{
			using (GameRun run = new GameRun())
			{
				Assert.IsType<IntroGameState>(run.State);
				run.Until(() => run.State is MainMenuState);
			}
		}
	}
}
