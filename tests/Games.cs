/*
 * Adapts the two playable screens to one test interface. MainGame and MissionGame build on the
 * game's own classes with the images AppMain holds, which Host.Shared reads by reflection. They
 * expose the protected state, board, score, timer and collabo system through IGame, so one test
 * can drive either. Board fills the 8x6 field with a fixed pattern and turns cells into the screen
 * pixels that taps need.
 */
using System;
using Sub;

namespace SYDAZA.Tests
{
    /// <summary>What a test reaches of Sub.Puzzle02 and SYDAZA.Mission: the board, score, timer and collabo state.</summary>
    public interface IGame : IDisposable
    {
        DRAW_STATE State { get; set; }
        PazzlePanel[,] Field { get; }
        Score_Control Score { get; }
        Time_system Timer { get; }
        Collabo_system Collabo { get; }
        /// <summary>
        /// Frame has the Scene delegate's shape, so game.Frame can be passed wherever Host takes a
        /// Scene.
        /// </summary>
        int Frame(ref int sePlay);
    }

    public class MainGame : Puzzle02, IGame
    {
        /// <summary>
        /// The arguments are AppMain's static fields, so a Host constructor must have run
        /// AppMain.Initialize before a game is built.
        /// </summary>
        public MainGame()
            : base(Host.Graphics, Host.Shared<Graphic_Panel>("panel"), Host.Shared<Graphic_Collabo>("collabo"),
                   Host.Shared<Graphic_Retry>("BUT_retry"), Host.Shared<Graphic_Return>("BUT_return"),
                   Host.Shared<Graphic_Yes>("BUT_yes"), Host.Shared<Graphic_No>("BUT_no"))
        {
        }

        public DRAW_STATE State { get { return dState; } set { dState = value; } }
        public PazzlePanel[,] Field { get { return @field; } }
        public Score_Control Score { get { return score; } }
        public Time_system Timer { get { return timer; } }
        public Collabo_system Collabo { get { return CRC; } }
        public int Frame(ref int sePlay) { return Ran(ref sePlay); }
    }

    public class MissionGame : Mission, IGame
    {
        public MissionGame()
            : this(Host.Graphics, Host.Shared<Graphic_Panel>("panel"), Host.Shared<Graphic_Collabo>("collabo"),
                   Host.Shared<Graphic_Retry>("BUT_retry"), Host.Shared<Graphic_Return>("BUT_return"),
                   Host.Shared<Graphic_Yes>("BUT_yes"), Host.Shared<Graphic_No>("BUT_no"))
        {
        }

        /// <summary>
        /// Mission's constructor takes every argument by ref, so the public constructor chains here
        /// to hold them in parameters that can be passed by ref.
        /// </summary>
        private MissionGame(Sce.PlayStation.Core.Graphics.GraphicsContext gra, Graphic_Panel gp, Graphic_Collabo gc,
                            Graphic_Retry retryG, Graphic_Return returnG, Graphic_Yes yesG, Graphic_No noG)
            : base(ref gra, ref gp, ref gc, ref retryG, ref returnG, ref yesG, ref noG)
        {
        }

        public DRAW_STATE State { get { return dState; } set { dState = value; } }
        public PazzlePanel[,] Field { get { return @field; } }
        public Score_Control Score { get { return score; } }
        public Time_system Timer { get { return timer; } }
        public Collabo_system Collabo { get { return CRC; } }
        /// <summary>
        /// Mission steps a frame through Run, where Puzzle02 uses Ran.
        /// </summary>
        public int Frame(ref int sePlay) { return Run(ref sePlay); }
    }

    public static class Board
    {
        /// <summary>
        /// Lays (x + 2y) mod 6 on every cell, which has no run of four and no 2x2 block, then the
        /// given cells as (x, y, panel) triples.
        /// </summary>
        public static void Lay(PazzlePanel[,] field, params int[] cells)
        {
            // Cell (3, 1) gets (3 + 2) mod 6 = 5 and cell (7, 5) gets (7 + 10) mod 6 = 5.
            for (int x = 0; x < 8; x++)
                for (int y = 0; y < 6; y++)
                    field[x, y] = new PazzlePanel((PANEL)((x + 2 * y) % 6));
            // Each triple overwrites the pattern at its cell. A length that is not a multiple of
            // three runs past the array and throws.
            for (int i = 0; i < cells.Length; i += 3)
                field[cells[i], cells[i + 1]] = new PazzlePanel((PANEL)cells[i + 2]);
        }

        /// <summary>The centre of cell (x, y) on the screen.</summary>
        public static int X(int x) { return 160 + 80 * x + 40; }
        /// <summary>
        /// Cells are 80 pixels square, with the board's corner at (160, 32); cell (3, 1) centres at
        /// (440, 152).
        /// </summary>
        public static int Y(int y) { return 32 + 80 * y + 40; }
    }
}
