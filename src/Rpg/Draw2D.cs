using System;
using Sce.PlayStation.Core.Graphics;
using Sample;

namespace Rpg {
	// 2D描画: the game's sprites and rectangles go through the SDK's SampleDraw.
	public static class Draw2D {
		public static int Width { get { return SampleDraw.Width; } }
		public static int Height { get { return SampleDraw.Height; } }

		public static void Init(GraphicsContext graphics) {
			SampleDraw.Init(graphics);
		}
		public static void Term() {
			SampleDraw.Term();
		}
		public static void FillRect(uint argb, int x, int y, int w, int h) {
			SampleDraw.FillRect(argb, x, y, w, h);
		}
		public static void DrawSprite(SampleSprite sprite) {
			SampleDraw.DrawSprite(sprite);
		}
		public static void DrawSprite2(SampleSprite sprite) {
			SampleDraw.DrawSprite(sprite);
		}
		// Clears the text sprites of the last frame.
		public static void AutoClearTexts() {
			SampleDraw.ClearSprite();
		}
	}
}
