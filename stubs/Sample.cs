// Stand-in for the PSM SDK's sample library (Sample.SampleSprite, Sample.SampleDraw): it keeps the
// sprite's values and the screen's size, and draws no pixels.
using System;
using Sce.PlayStation.Core.Graphics;

namespace Sample
{
	public class SampleSprite : IDisposable
	{
		public Texture2D Texture;
		public float PositionX;
		public float PositionY;
		public float Degree;
		public float ScaleX = 1.0f;
		public float ScaleY = 1.0f;
		public float CenterX;
		public float CenterY;

		public SampleSprite(Texture2D texture, float positionX, float positionY)
		{
			Texture = texture;
			PositionX = positionX;
			PositionY = positionY;
		}

		public void Dispose()
		{
		}
	}

	public static class SampleDraw
	{
		private static GraphicsContext graphics;

		public static int Width
		{
			get { return graphics.Screen.Width; }
		}

		public static int Height
		{
			get { return graphics.Screen.Height; }
		}

		public static void Init(GraphicsContext context)
		{
			graphics = context;
		}

		public static void Term()
		{
			graphics = null;
		}

		public static void FillRect(uint argb, int x, int y, int w, int h)
		{
		}

		/// <summary>
		/// DrawSprite draws nothing in this stub, unlike the SDK's SampleDraw, which renders the
		/// sprite's texture.
		/// </summary>
		public static void DrawSprite(SampleSprite sprite)
		{
		}

		public static void ClearSprite()
		{
		}
	}
}
