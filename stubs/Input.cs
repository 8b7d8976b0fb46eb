// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Input): taps come from standard
// input, one line "x y" (pixels on the 960x544 screen) each. A tap is reported as Down on one call
// of GetData and as Up at the same point on the next.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Sce.PlayStation.Core.Input
{
	public enum TouchStatus { Down, Up, Move }

	public struct TouchData
	{
		public TouchStatus Status;
		// From -0.5 to 0.5 across the screen.
		public float X;
		public float Y;
	}

	public static class Touch
	{
		private const int ScreenWidth = 960;
		private const int ScreenHeight = 544;

		private static readonly ConcurrentQueue<TouchData> taps = new ConcurrentQueue<TouchData>();
		private static TouchData? release;

		static Touch()
		{
			Thread reader = new Thread(ReadStandardInput);
			reader.IsBackground = true;
			reader.Start();
		}

		private static void ReadStandardInput()
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				int x, y;
				if (words.Length == 2 && int.TryParse(words[0], out x) && int.TryParse(words[1], out y))
					Tap(x, y);
				else if (words.Length > 0)
					Console.Error.WriteLine("touch: expected \"x y\", got \"" + line + "\"");
			}
		}

		// Queues one tap at pixel (x, y); the point is the pixel's centre.
		public static void Tap(int x, int y)
		{
			TouchData data = new TouchData();
			data.Status = TouchStatus.Down;
			data.X = (x + 0.5f) / ScreenWidth - 0.5f;
			data.Y = (y + 0.5f) / ScreenHeight - 0.5f;
			taps.Enqueue(data);
		}

		public static List<TouchData> GetData(int deviceIndex)
		{
			List<TouchData> list = new List<TouchData>();
			TouchData data;
			if (release.HasValue)
			{
				list.Add(release.Value);
				release = null;
			}
			else if (taps.TryDequeue(out data))
			{
				list.Add(data);
				data.Status = TouchStatus.Up;
				release = data;
			}
			return list;
		}
	}
}
