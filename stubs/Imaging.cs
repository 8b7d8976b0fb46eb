// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Imaging): images know their
// size from the PNG header; their pixels are left blank.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Imaging
{
	public struct ImageRect
	{
		public int X, Y, Width, Height;

		public ImageRect(int x, int y, int w, int h)
		{
			X = x; Y = y; Width = w; Height = h;
		}
	}

	public struct ImageSize
	{
		public int Width, Height;

		public ImageSize(int w, int h)
		{
			Width = w; Height = h;
		}
	}

	public class Image : IDisposable
	{
		public ImageSize Size { get; private set; }

		public Image(byte[] png)
		{
			Size = ReadPngSize(png);
		}

		private Image(ImageSize size)
		{
			Size = size;
		}

		public Image Crop(ImageRect rect)
		{
			return new Image(new ImageSize(rect.Width, rect.Height));
		}

		public byte[] ToBuffer()
		{
			return new byte[Size.Width * Size.Height * 4];
		}

		public void Dispose()
		{
		}

		// The signature, then the IHDR chunk whose first fields are the big-endian width and height.
		public static ImageSize ReadPngSize(byte[] png)
		{
			byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (png == null || png.Length < 24)
				throw new InvalidDataException("not a PNG image");
			for (int i = 0; i < signature.Length; i++)
				if (png[i] != signature[i])
					throw new InvalidDataException("not a PNG image");
			return new ImageSize(BigEndian(png, 16), BigEndian(png, 20));
		}

		private static int BigEndian(byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}
	}
}
