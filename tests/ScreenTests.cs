/*
 * Runs the start-up logo, title, mode select, ranking and credit screens frame by frame through
 * shared load, press, frame and tap helpers, checking the code each screen returns for a tap at
 * given coordinates. A code of 0 means the screen stays, and other codes pick the next screen; on
 * the ranking and credit screens the return button gives 1.
 */
using System.IO;
using Xunit;

namespace SYDAZA.Tests
{
    public class ScreenTests : Host
    {
        [Fact]
        public void StartUpLogoFadesInHoldsAndFadesOut()
        {
            // Starts at 1 because the Update that returns true ends the loop without adding a
            // frame; the bound of 1000 stops a logo that never ends.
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

        [Theory]
        [InlineData(860, 270, 1)]   // START
        [InlineData(720, 130, 2)]   // HIGH SCORE
        [InlineData(720, 400, 3)]   // CREDIT
        public void TitleButtonsChooseTheNextScreen(int x, int y, int code)
        {
            using (Title title = new Title(Graphics))
            {
                Loaded(title.Run);
                int se;
                Assert.Equal(code, Tap(title.Run, x, y, out se));
                // A tap on a title button asks for no sound through se.
                Assert.Equal(0, se);
            }
        }

        [Fact]
        public void TitleReleaseOverNoButtonChoosesNothingAndAsksForSound1()
        {
            using (Title title = new Title(Graphics))
            {
                Loaded(title.Run);
                int se;
                Down(title.Run, 400, 300, out se);
                // The frame after pressing over empty space returns 0; the next one also returns 0
                // and asks for sound 1.
                Assert.Equal(0, Frame(title.Run));
                Assert.Equal(0, Frame(title.Run, out se));
                Assert.Equal(1, se);
            }
        }

        [Theory]
        [InlineData(330, 220, 1)]   // mission
        [InlineData(630, 220, 2)]   // main
        [InlineData(870, 490, 3)]   // return
        public void ModeSelectButtonsChooseTheMode(int x, int y, int code)
        {
            using (ModeSelect select = new ModeSelect(Graphics, Shared<Graphic_Return>("BUT_return")))
            {
                Loaded(select.Run);
                Assert.Equal(code, Tap(select.Run, x, y));
            }
        }

        [Fact]
        public void HighScoresReadBackBestFirstAndReturn()
        {
            // The file is written directly and read back through SaveHighScore2 in the same
            // best-first order before the ranking screen is shown.
            File.WriteAllBytes(Path.Combine(Documents, "highScore.bin"), Int32s(90000, 7000, 5000, 3000, 1000, 500, 20));
            SaveHighScore2 scores = new SaveHighScore2();
            Load(scores.LoadData);
            Assert.Equal(new[] { 90000, 7000, 5000, 3000, 1000, 500, 20 },
                new[] { scores.Score(0), scores.Score(1), scores.Score(2), scores.Score(3), scores.Score(4), scores.Score(5), scores.Score(6) });

            using (Ranking ranking = new Ranking(Graphics, Shared<Graphic_Return>("BUT_return")))
            {
                // Loading returns 0, and the return button at (865, 489) gives 1.
                Assert.Equal(0, Loaded(ranking.Run));
                Assert.Equal(1, Tap(ranking.Run, 865, 489));
            }
        }

        [Fact]
        public void CreditsLoadAndReturn()
        {
            using (Credit credit = new Credit(Graphics, Shared<Graphic_Return>("BUT_return")))
            {
                Assert.Equal(0, Loaded(credit.Run));
                Assert.Equal(1, Tap(credit.Run, 875, 489));
            }
        }
    }
}
