/*
 * Checks the collabo round in the main game and in mission 3, each test running once with a
 * MainGame and once with a MissionGame through IGame. A 2x2 block of dogs puts the game into
 * COLLABO_IN on the first frame. Tapping the four fish partners moves it to COLLABO_ANIME and
 * counts one DogFish collabo. Letting the timer lapse after two taps gives COLLABO_BAD and 80
 * points.
 */
using Sub;
using Xunit;

namespace SYDAZA.Tests
{
    public class CollaboTests : Host
    {
        // A 2x2 block of dogs in the top-left corner; fish (3) partner them at (3,0), (7,1), (5,2), (3,3).
        private static readonly int[] DogBlock = { 1, 0, 0, 0, 1, 0, 1, 1, 0, 7, 5, -1 };
        /// <summary>
        /// Each row is a (column, row) cell for Board.X and Board.Y, tapped in this order.
        /// </summary>
        private static readonly int[,] Fish = { { 3, 0 }, { 7, 1 }, { 5, 2 }, { 3, 3 } };

        private static IGame Start(bool mission)
        {
            // Mission 3 (a score of 30000) is not met by one collabo.
            IGame game = mission ? (IGame)PlayMission(3, DogBlock) : Play(DogBlock);
            // One frame after the game is ready is enough for the dog block to put it into
            // COLLABO_IN.
            Frame(game.Frame);
            Assert.Equal(DRAW_STATE.COLLABO_IN, game.State);
            return game;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FourPartnersGatheredInTimeScoreTheCollabo(bool mission)
        {
            using (IGame game = Start(mission))
            {
                for (int i = 0; i < 4; i++)
                    Tap(game.Frame, Board.X(Fish[i, 0]), Board.Y(Fish[i, 1]));
                Assert.Equal(DRAW_STATE.COLLABO_ANIME, game.State);
                // The success score for one collabo plus 80, the same 80 the failing case is left
                // with.
                Assert.Equal(game.Collabo.SuccScore(1) + 80, game.Score.Score);
                Assert.Equal(1, game.Score.MazeSum);
                Assert.Equal(1, game.Score.Maze(Collabo_Pattern.DogFish));

                bool banner = false;
                // Frames run until play resumes or another collabo starts; banner records whether
                // the collabo's State reached 3 on the way.
                Run(game.Frame, ret =>
                {
                    banner |= game.Collabo.State == 3;
                    return game.State == DRAW_STATE.GAME || game.State == DRAW_STATE.COLLABO_IN;
                });
                Assert.True(banner);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RunningOutOfTimeWithSomeTappedFailsFor80Points(bool mission)
        {
            using (IGame game = Start(mission))
            {
                Tap(game.Frame, Board.X(Fish[0, 0]), Board.Y(Fish[0, 1]));
                Tap(game.Frame, Board.X(Fish[1, 0]), Board.Y(Fish[1, 1]));
                Assert.Equal(2, game.Collabo.Count);
                // One short of Time_Limit, so that the single Frame call that follows ends the
                // collabo in COLLABO_BAD.
                game.Collabo.Time = game.Collabo.Time_Limit - 1;
                Frame(game.Frame);
                Assert.Equal(DRAW_STATE.COLLABO_BAD, game.State);
                // The score is read one frame after COLLABO_BAD, and no collabo is counted.
                Frame(game.Frame);
                Assert.Equal(80, game.Score.Score);
                Assert.Equal(0, game.Score.MazeSum);
                Run(game, DRAW_STATE.GAME);
            }
        }
    }
}
