using System;
using System.IO;
using System.Reflection;
using Sce.PlayStation.Core.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SYDAZA.Tests
{
    /// <summary>
    /// Joins the game as AppMain does: /Application on src/, a fresh /Documents for each test, and
    /// AppMain.Initialize run once for the graphics context and the shared images.
    /// </summary>
    public abstract class Host
    {
        private static bool initialized;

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
            string docs = Path.Combine(Path.GetTempPath(), "sydaza-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(docs);
            Link("/Documents", docs);
        }

        private static void Link(string path, string target)
        {
            if (Directory.Exists(path) || File.Exists(path))
                File.Delete(path);
            Directory.CreateSymbolicLink(path, target);
        }

        protected static T Shared<T>(string name)
        {
            return (T)typeof(AppMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        protected static GraphicsContext Graphics
        {
            get { return Shared<GraphicsContext>("graphics"); }
        }
    }
}
