using Xunit;

namespace GarviDor.Tests
{
    // J1: launcher -> Setup -> SplashView -> database, version check, notices -> first screen.
    public class StartJobTests
    {
        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void FreshInstallStartsOnLoginConfirmation(string head)
        {
            using (var run = new DeviceRun())
            {
                var screen = run.Play(head, "screen\n");
                Assert.Contains("Activity: GarviDor.Droid.Views.LoginConfirmView", screen);
            }
        }
    }
}
