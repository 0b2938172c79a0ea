using Xunit;

namespace WELRENIX.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainMenuShowsItsButtons()
		{
			string screen = HostRun.Run(HostRun.NewSaveDir(), "look");
			Assert.Contains("NewGame: [New Game]", screen);
			Assert.Contains("Quit: [Quit]", screen);
		}
	}
}
