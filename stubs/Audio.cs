// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Audio): it reads each file as
// the device does, plays no sound, and writes one line to standard error for each Play.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Audio
{
	public enum BgmStatus { Stopped, Playing, Paused }
	public enum SoundStatus { Stopped, Playing }

	public class Bgm : IDisposable
	{
		private readonly string file;

		public Bgm(string filename)
		{
			File.ReadAllBytes(filename);
			file = filename;
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(file);
		}

		public void Dispose()
		{
		}
	}

	public class BgmPlayer : IDisposable
	{
		private readonly string file;

		internal BgmPlayer(string filename)
		{
			file = filename;
		}

		public BgmStatus Status { get; private set; }
		public float Volume { get; set; }
		public bool Loop { get; set; }
		public float PlaybackRate { get; set; }

		public void Play()
		{
			Status = BgmStatus.Playing;
			Console.Error.WriteLine("bgm: play " + file);
		}

		public void Pause()
		{
			Status = BgmStatus.Paused;
		}

		public void Stop()
		{
			Status = BgmStatus.Stopped;
		}

		public void Dispose()
		{
			Status = BgmStatus.Stopped;
		}
	}

	public class Sound : IDisposable
	{
		private readonly string file;

		public Sound(string filename)
		{
			File.ReadAllBytes(filename);
			file = filename;
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer(file);
		}

		public void Dispose()
		{
		}
	}

	public class SoundPlayer : IDisposable
	{
		private readonly string file;

		internal SoundPlayer(string filename)
		{
			file = filename;
		}

		public SoundStatus Status { get; private set; }
		public float Volume { get; set; }
		public bool Loop { get; set; }
		public float PlaybackRate { get; set; }
		public float Pan { get; set; }

		public void Play()
		{
			Status = SoundStatus.Playing;
			Console.Error.WriteLine("se: play " + file);
		}

		public void Stop()
		{
			Status = SoundStatus.Stopped;
		}

		public void Dispose()
		{
			Status = SoundStatus.Stopped;
		}
	}
}
