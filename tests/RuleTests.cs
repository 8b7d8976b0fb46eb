/*
 * Pins down the game's rule classes with xUnit facts: the high-score, mission-flag and
 * collabo-count save files, raw file load and save, the collabo matcher, and the score, tension,
 * timer, counter, fade, button and sound-marker rules. Each save test keeps the same order:
 * construct the save object, which is expected to have left default bytes on disk, load it, change
 * it, call its save method, spin until SaveEndChack is true, call FileMove, and only then compare
 * bytes. The collabo tests lay 8 by 6 boards indexed [x, y] and reset the shared matcher with
 * MatchClear between cases.
 */
using System;
using System.IO;
using Sub;
using Xunit;

namespace SYDAZA.Tests
{
    public class SaveRuleTests : Host
    {
        [Fact]
        public void HighScoresStartAtOnesKeepTheBestSevenInOrderAndRoundTrip()
        {
            SaveHighScore2 high = new SaveHighScore2();
            // A fresh SaveHighScore2 is expected to have written seven ones before anything is
            // loaded, so every real score beats the defaults.
            Assert.Equal(Int32s(1, 1, 1, 1, 1, 1, 1), File.ReadAllBytes("/Documents/highScore.bin"));
            Load(high.LoadData);
            // Eight scores for seven slots: all the loaded ones are pushed out, both 50s stay, and
            // 2 is the score dropped, leaving 700, 300, 50, 50, 20, 10, 5 from best down.
            foreach (int score in new[] { 50, 700, 50, 300, 20, 10, 5, 2 })
                high.Update(score);
            high.SaveScore();
            // The bytes are compared only after SaveEndChack has turned true and FileMove has run.
            while (!high.SaveEndChack()) { }
            high.FileMove();

            // A second object loads from disk, so the read-back shows what was written rather than
            // what the first object held.
            SaveHighScore2 again = new SaveHighScore2();
            Load(again.LoadData);
            int[] read = new int[7];
            for (int i = 0; i < 7; i++)
                read[i] = again.Score(i);
            Assert.Equal(new[] { 700, 300, 50, 50, 20, 10, 5 }, read);
        }

        [Fact]
        public void MissionFlagsStartClearedReadAnyNonZeroAsClearAndSaveAsOnes()
        {
            SaveMissionCrear2 missions = new SaveMissionCrear2();
            // The default mission file is five zero bytes, one flag per mission.
            Assert.Equal(new byte[5], File.ReadAllBytes("/Documents/mission.bin"));
            // Index 1 holds 7 rather than 1, to show that any non-zero byte reads as cleared.
            File.WriteAllBytes("/Documents/mission.bin", new byte[] { 0, 7, 0, 0, 0 });

            // Rebuilt after the overwrite so that its load sees the edited bytes.
            missions = new SaveMissionCrear2();
            Load(missions.LoadData);
            Assert.False(missions.ClearFlag(0));
            Assert.True(missions.ClearFlag(1));
            missions.Clear(4);
            // Index 5 lies past the five flags: the saved file stays five bytes, only index 4 is
            // newly set, and the 7 at index 1 comes back as 1.
            missions.Clear(5);
            missions.SaveData();
            while (!missions.SaveEndChack()) { }
            missions.FileMove();
            Assert.Equal(new byte[] { 0, 1, 0, 0, 1 }, File.ReadAllBytes("/Documents/mission.bin"));
        }

        [Fact]
        public void CollaboCountsStartAtOnesAndAddOnlyAFullSetOfEight()
        {
            SaveAllCount_collabo2 counts = new SaveAllCount_collabo2();
            Assert.Equal(Int32s(1, 1, 1, 1, 1, 1, 1, 1), File.ReadAllBytes("/Documents/collaboCount.bin"));
            Load(counts.LoadData);
            // A set of seven counts is ignored; only the following set of eight is added, giving 1
            // + i in each slot and 1 + 300 = 301 in the last.
            counts.Count(new[] { 5, 5, 5, 5, 5, 5, 5 });
            counts.Count(new[] { 0, 1, 2, 3, 4, 5, 6, 300 });
            counts.SaveCollabo();
            while (!counts.SaveEndChack()) { }
            counts.FileMove();
            Assert.Equal(Int32s(1, 2, 3, 4, 5, 6, 7, 301), File.ReadAllBytes("/Documents/collaboCount.bin"));
        }

        [Fact]
        public void FilesSaveAndLoadAsExactlyTheirBytes()
        {
            byte[] data = Int32s(7, 6, 5);
            Save.SaveFile save = new Save.SaveFile("/Documents/bytes.bin", data);
            // Both file classes report completion through a flag, so the test spins on it before
            // reading the buffer.
            while (!save.WriteFlag) { }
            Assert.Equal(data, save.GetBuffer());
            Rpg.LoadFile load = new Rpg.LoadFile("/Documents/bytes.bin");
            while (!load.LoadFlag) { }
            Assert.Equal(data, load.GetBuffer());
        }

        [Fact]
        public void ALoadDisposedWhileReadingStopsAndClosesTheFile()
        {
            // 4 << 20 is 4,194,304 zero bytes.
            File.WriteAllBytes("/Documents/big.bin", new byte[4 << 20]);
            new Rpg.LoadFile("/Documents/big.bin").Dispose();
            // Once the read's stream is closed, the file can be opened for sole use.
            for (int tries = 1; ; tries++)
            {
                try
                {
                    using (new FileStream("/Documents/big.bin", FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                        break;
                }
                catch (IOException) when (tries < 100)
                {
                    System.Threading.Thread.Sleep(20);
                }
            }
        }
    }

    public class CollaboRuleTests : Host
    {
        /// <summary>
        /// Each entry names a Collabo_Pattern member and is matched against both orders of a
        /// panel-type pair, so DogFish covers a dog block with a fish partner and a fish block with
        /// a dog partner.
        /// </summary>
        private static readonly string[] Pairs =
            { "DogFish", "DogSheep", "RabbitFish", "RabbitSheep", "RabbitCat", "RabbitBear", "BearFish", "BearCat" };

        /// <summary>A collabo state as a finished collabo leaves it (the tap count is shared by every game).</summary>
        private static Collabo_system NewCollabo()
        {
            Collabo_system crc = new Collabo_system();
            crc.MatchClear();
            return crc;
        }

        /// <summary>A board with a 2x2 block of type in the top-left corner, found by CollaboChack.</summary>
        private static PazzlePanel[,] Block(Collabo_system crc, PANEL type, params int[] cells)
        {
            PazzlePanel[,] field = new PazzlePanel[8, 6];
            // Extra cells come as triples of x, y and panel type, as in the bear and dog layout
            // below.
            Board.Lay(field, cells);
            // i % 2 and i / 2 put the block on (0,0), (1,0), (0,1) and (1,1), overwriting whatever
            // was laid there.
            for (int i = 0; i < 4; i++)
                field[i % 2, i / 2] = new PazzlePanel(type);
            Assert.True(crc.CollaboChack(ref field, 8, 6));
            return field;
        }

        [Fact]
        public void TwoByTwoBlocksAreFoundAndTheTopLeftOneIsKept()
        {
            Collabo_system crc = NewCollabo();
            PazzlePanel[,] field = new PazzlePanel[8, 6];
            Board.Lay(field);
            // The plain layout holds no 2x2 block of one type.
            Assert.False(crc.CollaboChack(ref field, 8, 6));

            // Bears at (2..3, 1..2), dogs at (5..6, 3..4).
            Board.Lay(field, 2, 1, 2, 3, 1, 2, 2, 2, 2, 3, 2, 2, 5, 3, 0, 6, 3, 0, 5, 4, 0, 6, 4, 0);
            Assert.True(crc.CollaboChack(ref field, 8, 6));
            // Only the bear block is kept: BasePos(3) is its top-left cell and BasePos(0) its
            // bottom-right.
            Assert.Equal(new POSITION(2, 1), crc.BasePos(3));
            Assert.Equal(new POSITION(3, 2), crc.BasePos(0));
        }

        [Fact]
        public void EightPartnerPairsEachWayGiveTheirPattern()
        {
            Collabo_system crc = NewCollabo();
            // Every ordered pair of distinct non-SPACE types is tried as a block of b with one m
            // at (7,0); MatchChack and Input count it only when the pair is in Pairs, and the
            // pattern is the same whichever type forms the block.
            foreach (PANEL b in Enum.GetValues(typeof(PANEL)))
            {
                if (b == PANEL.SPACE) continue;
                foreach (PANEL m in Enum.GetValues(typeof(PANEL)))
                {
                    if (m == PANEL.SPACE || m == b) continue;
                    string name = Array.Find(Pairs, p => p == b.ToString() + m || p == m.ToString() + b);
                    PazzlePanel[,] field = Block(crc, b, 7, 0, (int)m);
                    Assert.Equal(name != null, crc.MatchChack(m));
                    crc.Input(new POSITION(7, 0), ref field, 8, 6);
                    Assert.Equal(name != null ? 1 : 0, crc.Count);
                    if (name != null)
                        Assert.Equal(Enum.Parse(typeof(Collabo_Pattern), name), crc.CollaboSuc(crc.CollaboID()));
                    // MatchClear brings the count back to zero before the next pair.
                    crc.MatchClear();
                }
            }
        }

        [Fact]
        public void OnlyNewPanelsOfTheFirstPartnerTypeCountAndFourEndTheGathering()
        {
            Collabo_system crc = NewCollabo();
            // Dogs; fish (3) at (3,0), (7,1), (5,2), (3,3); a sheep (4) at (4,0).
            PazzlePanel[,] field = Block(crc, PANEL.Dog);
            // The dog tap, the repeated fish and the sheep all leave the count at 1: once a fish
            // is taken the partner type is fixed, and a cell counts only once.
            Assert.False(crc.Input(new POSITION(0, 0), ref field, 8, 6));   // a dog
            Assert.False(crc.Input(new POSITION(3, 0), ref field, 8, 6));
            Assert.False(crc.Input(new POSITION(3, 0), ref field, 8, 6));   // the same fish
            Assert.False(crc.Input(new POSITION(4, 0), ref field, 8, 6));   // a sheep
            Assert.Equal(1, crc.Count);
            Assert.False(crc.Input(new POSITION(7, 1), ref field, 8, 6));
            Assert.False(crc.Input(new POSITION(5, 2), ref field, 8, 6));
            // The fourth distinct fish is the first Input to return true.
            Assert.True(crc.Input(new POSITION(3, 3), ref field, 8, 6));
        }

        [Fact]
        public void ScoreAndTimeRewardsCoverLevelsOneToNineAndTheLevelStopsAtNine()
        {
            Collabo_system crc = NewCollabo();
            // Rewards cover levels 1 to 9, from 1000 to 20000 points and 900 to 5400 time; levels
            // 0 and 10 give 0 for both.
            Assert.Equal(new[] { 0, 1000, 20000, 0 }, new[] { crc.SuccScore(0), crc.SuccScore(1), crc.SuccScore(9), crc.SuccScore(10) });
            Assert.Equal(new[] { 0, 900, 5400, 0 }, new[] { crc.SuccTime(0), crc.SuccTime(1), crc.SuccTime(9), crc.SuccTime(10) });
            // From 8, two LevelUp calls reach 9 and stay there.
            crc.Level = 8;
            crc.LevelUp();
            crc.LevelUp();
            Assert.Equal(9, crc.Level);
        }
    }

    public class CounterRuleTests : Host
    {
        [Fact]
        public void TensionRisesAtEachBorderAndNeverFalls()
        {
            GameTension tension = new GameTension();
            Assert.Equal(5, tension.Pattern());
            Assert.False(tension.Update(14999));
            // 14999 falls just short of the first border and 15000 reaches it, giving tension 1
            // and mass 100 while the pattern stays 5.
            Assert.True(tension.Update(15000));
            Assert.Equal(new[] { 1, 100, 5 }, new[] { tension.Tension, tension.Mass, tension.Pattern() });
            // 95000 passes two borders in one call, landing on tension 3, mass 140 and pattern 6.
            Assert.True(tension.Update(95000));
            Assert.Equal(new[] { 3, 140, 6 }, new[] { tension.Tension, tension.Mass, tension.Pattern() });
            // A lower score returns false and leaves the level as it was; later, 540000 is past
            // 510000 but reaches no further border.
            Assert.False(tension.Update(0));
            Assert.Equal(3, tension.Tension);
            Assert.True(tension.Update(510000));
            Assert.Equal(new[] { 17, 340 }, new[] { tension.Tension, tension.Mass });
            Assert.False(tension.Update(540000));
            Assert.Equal(17, tension.Tension);
        }

        [Fact]
        public void ScoreStopsAtItsCapAndTheMostGatheredPatternKeepsTheFirstOnTies()
        {
            Score_Control score = new Score_Control();
            // With all counts zero the result is RabbitFish; with one BearCat and one DogSheep,
            // BearCat is kept, and a second DogSheep takes the lead.
            Assert.Equal(Collabo_Pattern.RabbitFish, score.MostMaze());
            score.MazeUp(Collabo_Pattern.BearCat);
            score.MazeUp(Collabo_Pattern.DogSheep);
            Assert.Equal(Collabo_Pattern.BearCat, score.MostMaze());
            score.MazeUp(Collabo_Pattern.DogSheep);
            score.MazeSumUp();
            score.MazeSumUp();
            Assert.Equal(Collabo_Pattern.DogSheep, score.MostMaze());
            // MazeSum reads 3 here, after three MazeUp and two MazeSumUp calls.
            Assert.Equal(3, score.MazeSum);
            score.ScoreUp(9999000);
            score.ScoreUp(5000);
            // 9999000 + 5000 = 10004000 is cut to the cap of 9999999.
            Assert.Equal(9999999, score.Score);
        }

        [Fact]
        public void TimerClampsAtZeroIsOverAtItsLimitAndTotalWraps()
        {
            Time_system timer = new Time_system(300);
            // A negative elapsed time is clamped to 0.
            timer.Elapse = -50;
            Assert.Equal(0, timer.Elapse);
            // With a limit of 300 and Mass 150, the first count leaves it short of the limit and
            // the second reaches 300, which already counts as over.
            timer.Mass = 150;
            timer.Elapsed_Count();
            Assert.False(timer.Elapsed_OverChack());
            timer.Elapsed_Count();
            Assert.True(timer.Elapsed_OverChack());
            timer.Total = 999999999;
            // Total_Count on 999999999 wraps to 0 instead of reaching 1000000000.
            timer.Total_Count();
            Assert.Equal(0, timer.Total);
        }

        [Fact]
        public void TheSwingCounterClimbsOneAFrameFromAtMost100BelowAndDropsAtOnce()
        {
            Graphic_number_0to9 number = new Graphic_number_0to9();
            // Against a target of 250, Swing reads 99 after the first set, 1 after the 99th and 0
            // after the 100th, one step per call; a lower target of 10 reads 0 at once.
            number.SwingNumberSet(250);
            Assert.Equal(99, number.Swing(250));
            for (int i = 0; i < 98; i++)
                number.SwingNumberSet(250);
            Assert.Equal(1, number.Swing(250));
            number.SwingNumberSet(250);
            Assert.Equal(0, number.Swing(250));
            number.SwingNumberSet(10);
            Assert.Equal(0, number.Swing(10));
        }

        [Fact]
        public void AGuidePageSlidesInWaitsForInputSlidesOutAndCountsOnce()
        {
            FeadIn_And_Out fade = new FeadIn_And_Out(new POSITION(0, -20), new POSITION(0, 0),
                new POSITION(0, 20), new POSITION(0, 10), 1);
            // Two frames bring the page to State 3, where false input keeps it waiting; a true
            // input moves it on, and the second frame after that returns true with Count at 2 and
            // the position back at (0,-20), after which one more frame gives State 1.
            Assert.False(fade.Update(true));
            Assert.False(fade.Update(false));
            Assert.Equal(3, fade.State);
            Assert.False(fade.Update(false));
            Assert.False(fade.Update(true));
            Assert.False(fade.Update(false));
            Assert.True(fade.Update(false));
            Assert.Equal(2, fade.Count);
            Assert.Equal(new POSITION(0, -20), fade.position);
            Assert.False(fade.Update(false));
            Assert.Equal(1, fade.State);
        }

        [Fact]
        public void ButtonBoxesLeaveOutTheirEdges()
        {
            // With the last four arguments 810, 122, 100, 300, only x from 811 to 909 and y from
            // 123 to 421 hit; 810, 910 and 422 lie on the edges and miss.
            Assert.False(BUT_Collosion.Box(810, 200, 810, 122, 100, 300));
            Assert.True(BUT_Collosion.Box(811, 123, 810, 122, 100, 300));
            Assert.True(BUT_Collosion.Box(909, 421, 810, 122, 100, 300));
            Assert.False(BUT_Collosion.Box(910, 200, 810, 122, 100, 300));
            Assert.False(BUT_Collosion.Box(850, 422, 810, 122, 100, 300));
        }

        [Fact]
        public void TheSoundMarkerCyclesThroughThreeChannelsAndSound26KeepsIt()
        {
            SEManager se = Shared<SEManager>("SE_manag");
            // The marker is kept modulo 3: setting 4 reads 1 and setting 3 reads 0.
            se.Marker = 4;
            Assert.Equal(1, se.Marker);
            se.Marker = 3;
            Assert.Equal(0, se.Marker);
            // Sounds 1, 4 and 6 each move the marker on one channel, 0 to 1 to 2 and back to 0,
            // while sound 26 leaves it where it is.
            AppMain.SoundEffect(1);
            AppMain.SoundEffect(4);
            Assert.Equal(2, se.Marker);
            AppMain.SoundEffect(26);
            Assert.Equal(2, se.Marker);
            AppMain.SoundEffect(6);
            Assert.Equal(0, se.Marker);
        }
    }
}
