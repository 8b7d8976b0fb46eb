// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Audio): it reads each file as
// the device does, plays no sound, and writes one line to standard error for each Play.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Audio
{
	public enum BgmStatus { Stopped, Playing, Paused }
	public enum SoundStatus { Stopped, Playing }

	// What Bgm and Sound share: the file is read when it is opened, so a missing one fails.
	public abstract class AudioFile : IDisposable
	{
		protected readonly string file;

		protected AudioFile(string filename)
		{
			File.ReadAllBytes(filename);
			file = filename;
		}

		public void Dispose()
		{
		}
	}

	// What BgmPlayer and SoundPlayer share.
	public abstract class AudioPlayer : IDisposable
	{
		private readonly string line;

		protected AudioPlayer(string kind, string filename)
		{
			line = kind + ": play " + filename;
		}

		public float Volume { get; set; }
		public bool Loop { get; set; }
		public float PlaybackRate { get; set; }

		// Stopped 0, Playing 1, Paused 2, as both status enums number them.
		protected int state;

		public void Play()
		{
			state = 1;
			Console.Error.WriteLine(line);
		}

		public void Stop()
		{
			state = 0;
		}

		public void Dispose()
		{
			state = 0;
		}
	}

	public class Bgm : AudioFile
	{
		public Bgm(string filename) : base(filename)
		{
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(file);
		}
	}

	public class BgmPlayer : AudioPlayer
	{
		internal BgmPlayer(string filename) : base("bgm", filename)
		{
		}

		public BgmStatus Status
		{
			get { return (BgmStatus)state; }
		}

		public void Pause()
		{
			state = 2;
		}
	}

	public class Sound : AudioFile
	{
		public Sound(string filename) : base(filename)
		{
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer(file);
		}
	}

	public class SoundPlayer : AudioPlayer
	{
		internal SoundPlayer(string filename) : base("se", filename)
		{
		}

		public SoundStatus Status
		{
			get { return (SoundStatus)state; }
		}

		public float Pan { get; set; }
	}
}
