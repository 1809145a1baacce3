using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashSceneStartsAndShowsItsTexts()
        {
            TestGame.Start("SplashScene");
            TestGame.Run("wait 3", "show");
            Assert.Contains("[scene] SplashScene", TestGame.Printed);
            Assert.Contains("[show] scene SplashScene", TestGame.Printed);
        }
    }
}
