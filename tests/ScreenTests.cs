using Xunit;

namespace SYDAZA.Tests
{
    public class ScreenTests : Host
    {
        [Fact]
        public void StartUpLogoFadesInHoldsAndFadesOut()
        {
            int frames = 1;
            using (IPL ipl = new IPL(Graphics))
            {
                while (!ipl.Update())
                {
                    ipl.Render();
                    frames++;
                    Assert.True(frames < 1000);
                }
            }
            // 128 frames in, a hold of 60, 64 frames out.
            Assert.Equal(128 + 60 + 64, frames);
        }
    }
}
