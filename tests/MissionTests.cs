/*
 * Plays missions picked on the select screen. Mission 3 is reached by score and writes the mission
 * record and the collabo counts before the select screen returns. Missions 1, 2, 4 and 5 each
 * reach CLEAR one frame after the test sets the value its goal checks.
 */
using System.IO;
using Sub;
using Xunit;

namespace SYDAZA.Tests
{
    public class MissionTests : Host
    {
        [Fact]
        public void AMissionReachedIsSavedAndTheSelectScreenReturns()
        {
            File.WriteAllBytes(Path.Combine(Documents, "collaboCount.bin"), Int32s(1, 2, 3, 4, 5, 6, 7, 8));
            // Mission 3: a score of 30000. A slide up at (3, 1) makes four 5s in row 0.
            using (MissionGame game = PlayMission(3, 0, 0, 5, 1, 0, 5, 2, 0, 5, 3, 0, -1, 7, 5, 0))
            {
                // 29960 plus the 40 that four in a row scores makes exactly 30000.
                game.Score.ScoreUp(29960);
                game.Score.MazeUp(Collabo_Pattern.DogFish);   // as a collabo success does
                int se;
                Down(game.Frame, Board.X(3), Board.Y(1), out se);
                Run(game, DRAW_STATE.CLEAR);
                Assert.Equal(30000, game.Score.Score);
                Run(game, DRAW_STATE.SELECT);
                // mission.bin has one byte per mission, and only the third, for mission 3, is set.
                Assert.Equal(new byte[] { 0, 0, 1, 0, 0 }, File.ReadAllBytes("/Documents/mission.bin"));
                // The seventh count rose from 7 to 8 for the one DogFish collabo.
                Assert.Equal(Int32s(1, 2, 3, 4, 5, 6, 8, 8), File.ReadAllBytes("/Documents/collaboCount.bin"));

                // (875, 489) leaves the select screen with a return code of 1.
                Assert.Equal(1, Tap(game.Frame, 875, 489));
            }
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(4)]
        [InlineData(5)]
        public void EachMissionClearsOnItsOwnGoal(int mission)
        {
            using (MissionGame game = PlayMission(mission, 7, 5, -1))
            {
                // One frame in GAME first, so the mission is shown not to clear before its value
                // is set.
                Frame(game.Frame);
                Assert.Equal(DRAW_STATE.GAME, game.State);
                switch (mission)
                {
                    // Each case sets only the value the test expects to meet that mission: collabo
                    // level 9, three BearCat collabos, Elapse at 0, or a combo of 2.
                    case 1: game.Collabo.Level = 9; break;
                    case 2: for (int i = 0; i < 3; i++) game.Score.MazeUp(Collabo_Pattern.BearCat); break;
                    case 4: game.Timer.Elapse = 0; break;
                    case 5: game.Collabo.Combo = 2; break;
                }
                Frame(game.Frame);
                Assert.Equal(DRAW_STATE.CLEAR, game.State);
            }
        }
    }
}
