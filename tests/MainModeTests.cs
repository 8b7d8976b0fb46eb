/*
 * Drives the main game through the screen as a player would. The tests cover sliding panels toward
 * the empty slot and the sound each tap asks for, and a slide that completes four in a row, then
 * its refill. They also cover the pause menu's buttons, the time-over result and retry. Returning
 * from the result saves the score into the high scores and the collabo counts. Each test starts
 * from Play with the slot at (7, 5) plus its own cells. It checks the state, the board, the
 * frame's return code or the files in the test's own Documents folder.
 */
using System.IO;
using Sub;
using Xunit;

namespace SYDAZA.Tests
{
    public class MainModeTests : Host
    {
        [Fact]
        public void ATapInLineWithTheSlotSlidesThePanelsAndOneOffItAsksForSound3()
        {
            using (MainGame game = Play(7, 5, -1))
            {
                int se;
                // (3, 5) shares row 5 with the slot, so the panels from (3, 5) to (6, 5) shift one
                // step right and (3, 5) becomes the slot; the frame asks for sound 2.
                Down(game.Frame, Board.X(3), Board.Y(5), out se);
                Assert.Equal(2, se);
                Assert.Equal(DRAW_STATE.GAME_MOTION, game.State);
                Assert.Equal(PANEL.SPACE, game.Field[3, 5].type);
                Assert.Equal(PANEL.Rabbit, game.Field[4, 5].type);   // was at (3, 5)
                Assert.Equal(PANEL.Sheep, game.Field[7, 5].type);    // was at (6, 5)
                Run(game, DRAW_STATE.GAME);
                Frame(game.Frame);                                  // the finger is lifted,
                Frame(game.Frame);                                  // and the touch ends

                // The board is kept as types so that a tap which moves nothing can be compared
                // cell by cell.
                PANEL[,] before = Types(game.Field);
                // The slot is now at (3, 5), and (1, 1) shares neither its row nor its column, so
                // nothing moves and sound 3 is asked for.
                Down(game.Frame, Board.X(1), Board.Y(1), out se);
                Assert.Equal(3, se);
                Assert.Equal(DRAW_STATE.GAME, game.State);
                Assert.Equal(before, Types(game.Field));
            }
        }

        [Fact]
        public void ASlideThatMakesFourInARowClearsItScoresAndRefills()
        {
            // Row 0 holds three sheep-cats (5) and the slot; (3, 1) is a 5 too.
            using (MainGame game = Play(0, 0, 5, 1, 0, 5, 2, 0, 5, 3, 0, -1, 7, 5, 0))
            {
                // (3, 1) is straight below the slot at (3, 0), so its 5 slides up and completes
                // four 5s across row 0. (7, 5) is set to 0 where the pattern would put a 5.
                Down(game.Frame, Board.X(3), Board.Y(1), out int se);
                Run(game.Frame, ret => game.Score.Score > 0);
                Assert.Equal(40, game.Score.Score);
                Assert.Equal(2, game.Collabo.Level);
                // When the score is first seen, the four cells of row 0 are still marked clear.
                Assert.True(game.Field[0, 0].clear && game.Field[3, 0].clear);

                // Once GAME returns, every cell of row 0 holds a drawn panel again, and (3, 1) is
                // the slot the slide left.
                Run(game, DRAW_STATE.GAME);
                for (int x = 0; x < 4; x++)
                {
                    Assert.True(game.Field[x, 0].draw);
                    Assert.False(game.Field[x, 0].clear);
                    Assert.NotEqual(PANEL.SPACE, game.Field[x, 0].type);
                }
                Assert.Equal(PANEL.SPACE, game.Field[3, 1].type);
            }
        }

        [Fact]
        public void PausePlayAndGoToTitleWithNoThenYes()
        {
            using (MainGame game = Play(7, 5, -1))
            {
                // (877, 367) pauses play and, in the pause menu, resumes it; each frame spent
                // paused returns 16.
                Tap(game.Frame, 877, 367);
                Assert.Equal(16, Frame(game.Frame));
                Assert.Equal(DRAW_STATE.POSE, game.State);

                Tap(game.Frame, 877, 367);                        // play
                Assert.Equal(DRAW_STATE.GAME, game.State);

                Tap(game.Frame, 877, 367);
                // Choosing the title asks for a yes or no; no keeps the pause menu and yes makes
                // the frame return 1.
                Assert.Equal(16, Tap(game.Frame, 540, 272));      // go to title
                Assert.Equal(16, Tap(game.Frame, 555, 200));      // no
                Assert.Equal(DRAW_STATE.POSE, game.State);
                Assert.Equal(16, Tap(game.Frame, 540, 272));
                Assert.Equal(1, Tap(game.Frame, 555, 350));       // yes
            }
        }

        [Fact]
        public void TimeOverLeadsToTheResultWhoseReturnSavesTheScoreInRank()
        {
            // The game loads seven high scores, highest first, and eight collabo counts from this
            // test's Documents folder.
            File.WriteAllBytes(Path.Combine(Documents, "highScore.bin"), Int32s(9000, 7000, 5000, 3000, 1000, 500, 100));
            File.WriteAllBytes(Path.Combine(Documents, "collaboCount.bin"), Int32s(1, 2, 3, 4, 5, 6, 7, 8));
            using (MainGame game = Play(7, 5, -1))
            {
                // 4000 falls between the saved 5000 and 3000, so saving it should push 3000, 1000
                // and 500 down a place and drop 100.
                game.Score.ScoreUp(4000);
                game.Score.MazeUp(Collabo_Pattern.RabbitSheep);   // as a collabo success does
                // Elapse at Limit ends play on the next frame with TIME_OVER and sound 8; the
                // frame that reaches RESULT returns 10.
                game.Timer.Elapse = game.Timer.Limit;
                int se;
                Frame(game.Frame, out se);
                Assert.Equal(DRAW_STATE.TIME_OVER, game.State);
                Assert.Equal(8, se);
                Assert.Equal(10, Run(game.Frame, ret => game.State == DRAW_STATE.RESULT));

                // (865, 489) is the result screen's return button; frames then run until one
                // returns 1.
                Tap(game.Frame, 865, 489);
                Assert.Equal(DRAW_STATE.NEXT_TITLE, game.State);
                Run(game.Frame, ret => ret == 1);
            }
            // Read back through the /Documents link that Host points at this test's folder. The
            // second collabo count rose from 2 to 3 for the one RabbitSheep collabo.
            Assert.Equal(Int32s(9000, 7000, 5000, 4000, 3000, 1000, 500), File.ReadAllBytes("/Documents/highScore.bin"));
            Assert.Equal(Int32s(1, 3, 3, 4, 5, 6, 7, 8), File.ReadAllBytes("/Documents/collaboCount.bin"));
        }

        [Fact]
        public void RetryOnTheResultStartsANewGame()
        {
            using (MainGame game = Play(7, 5, -1))
            {
                game.Score.ScoreUp(4000);
                game.Timer.Elapse = game.Timer.Limit;
                Run(game, DRAW_STATE.RESULT);
                int se;
                // Retry at (865, 55) gives NEXT_TRY on the frame after the finger goes down.
                // Frames then run until one returns 13, and the new game starts with score and
                // elapsed time at zero.
                Down(game.Frame, 865, 55, out se);
                Frame(game.Frame);
                Assert.Equal(DRAW_STATE.NEXT_TRY, game.State);
                Run(game.Frame, ret => ret == 13);
                Run(game, DRAW_STATE.START);
                Assert.Equal(0, game.Score.Score);
                Assert.Equal(0, game.Timer.Elapse);
            }
        }

        /// <summary>
        /// Copies each cell's type into an 8x6 grid, so Assert.Equal compares the boards as PANEL
        /// values.
        /// </summary>
        private static PANEL[,] Types(PazzlePanel[,] field)
        {
            PANEL[,] types = new PANEL[8, 6];
            for (int x = 0; x < 8; x++)
                for (int y = 0; y < 6; y++)
                    types[x, y] = field[x, y].type;
            return types;
        }
    }
}
