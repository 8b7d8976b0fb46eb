using System;
using System.IO;
using System.Reflection;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SYDAZA.Tests
{
    /// <summary>One frame of a screen, called as AppMain calls it.</summary>
    public delegate int Scene(ref int sePlay);

    /// <summary>
    /// Joins the game as AppMain does: /Application on src/, a fresh /Documents for each test, and
    /// AppMain.Initialize run once for the graphics context and the shared images.
    /// </summary>
    public abstract class Host
    {
        private static bool initialized;

        protected string Documents { get; private set; }

        protected Host()
        {
            if (!initialized)
            {
                string dir = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "src", "SYDAZA.csproj")))
                    dir = Path.GetDirectoryName(dir);
                Link("/Application", Path.Combine(dir, "src"));
                AppMain.Initialize();
                initialized = true;
            }
            Documents = Path.Combine(Path.GetTempPath(), "sydaza-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Documents);
            Link("/Documents", Documents);
            // A release left over from an earlier test is dropped.
            while (Touch.GetData(0).Count > 0) { }
        }

        private static void Link(string path, string target)
        {
            if (Directory.Exists(path) || File.Exists(path))
                File.Delete(path);
            Directory.CreateSymbolicLink(path, target);
        }

        internal static T Shared<T>(string name)
        {
            return (T)typeof(AppMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        internal static GraphicsContext Graphics
        {
            get { return Shared<GraphicsContext>("graphics"); }
        }

        /// <summary>Runs one frame with no sound asked for, as AppMain does.</summary>
        protected static int Frame(Scene scene, out int se)
        {
            se = -1;
            return scene(ref se);
        }

        protected static int Frame(Scene scene)
        {
            int se;
            return Frame(scene, out se);
        }

        /// <summary>
        /// Runs frames until done is true of a frame's code, and returns that code. Frames that
        /// report -1 (loading) show the loading screen, as AppMain does.
        /// </summary>
        protected static int Run(Scene scene, Func<int, bool> done)
        {
            Now_Loading loading = Shared<Now_Loading>("nowLoading");
            for (int i = 0; i < 3000; i++)
            {
                int ret = Frame(scene);
                if (done(ret))
                    return ret;
                if (ret == -1)
                {
                    loading.Update();
                    loading.Render();
                }
            }
            throw new Exception("not done after 3000 frames");
        }

        protected static int Loaded(Scene scene)
        {
            return Run(scene, ret => ret != -1);
        }

        protected static void Run(IGame game, DRAW_STATE state)
        {
            Run(game.Frame, ret => game.State == state);
        }

        /// <summary>Puts a finger down on (x, y) for one frame; the next frame lifts it.</summary>
        protected static int Down(Scene scene, int x, int y, out int se)
        {
            Touch.Tap(x, y);
            return Frame(scene, out se);
        }

        /// <summary>
        /// Taps (x, y): the frame with the finger down, the frame it is lifted, whose code and
        /// sound are returned, and a frame with no touch.
        /// </summary>
        protected static int Tap(Scene scene, int x, int y, out int se)
        {
            Down(scene, x, y, out se);
            int ret = Frame(scene, out se);
            Frame(scene);
            return ret;
        }

        protected static int Tap(Scene scene, int x, int y)
        {
            int se;
            return Tap(scene, x, y, out se);
        }

        /// <summary>A main game on the board Board.Lay makes with the given cells, ready to play.</summary>
        protected static MainGame Play(params int[] cells)
        {
            MainGame game = new MainGame();
            Run(game, DRAW_STATE.START);
            Board.Lay(game.Field, cells);
            Run(game, DRAW_STATE.GAME);
            // The start animation reads no touch: the guide's last tap ends here.
            Frame(game.Frame);
            Frame(game.Frame);
            return game;
        }

        /// <summary>
        /// A mission picked by its column (1 to 5) on the select screen, its guide paged through
        /// with the next button, on the board Board.Lay makes with the given cells, ready to play.
        /// </summary>
        protected static MissionGame PlayMission(int column, params int[] cells)
        {
            MissionGame game = new MissionGame();
            Run(game, DRAW_STATE.SELECT);
            Tap(game.Frame, 95 + 130 * column, 280);
            Assert.Equal(DRAW_STATE.TUTORIAL, game.State);
            for (int taps = 0; game.State == DRAW_STATE.TUTORIAL; taps++)
            {
                Assert.True(taps < 200);
                Tap(game.Frame, 665, 145);
            }
            Board.Lay(game.Field, cells);
            Run(game, DRAW_STATE.GAME);
            // The start animation reads no touch: the guide's last tap ends here.
            Frame(game.Frame);
            Frame(game.Frame);
            return game;
        }

        /// <summary>
        /// Polls a save file's LoadData until it reports loaded, then once more, as the loading
        /// chains do on later frames: LoadFlag can turn true between its check and its return.
        /// </summary>
        protected static void Load(Func<bool> loadData)
        {
            while (!loadData()) { }
            loadData();
        }

        protected static byte[] Int32s(params int[] values)
        {
            byte[] bytes = new byte[values.Length * 4];
            for (int i = 0; i < values.Length; i++)
                BitConverter.GetBytes(values[i]).CopyTo(bytes, i * 4);
            return bytes;
        }
    }
}
