// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Graphics): it keeps the state
// the game sets and reads back, draws no pixels, and paces SwapBuffers to the display's 60 Hz.
using System;
using System.Diagnostics;
using System.Threading;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.Core.Graphics
{
	public enum PixelFormat { Rgba, Depth16 }
	public enum PixelBufferOption { Renderable }
	public enum MultiSampleMode { None }
	public enum TextureFilterMode { Linear }
	public enum TextureWrapMode { ClampToEdge }
	public enum BlendFuncMode { Add }
	public enum BlendFuncFactor { SrcAlpha, OneMinusSrcAlpha }
	public enum CullFaceMode { Back }
	public enum CullFaceDirection { Ccw }
	public enum DepthFuncMode { LEqual }
	public enum EnableMode { DepthTest, CullFace, Blend }

	public class RenderTarget
	{
	}

	public class Texture2D : IDisposable
	{
		public int Width { get; private set; }
		public int Height { get; private set; }

		/// <summary>
		/// This stub reads only the width and height from the PNG, unlike the runtime's Texture2D,
		/// which decodes and uploads the pixels.
		/// </summary>
		public Texture2D(byte[] png, bool mipmap)
		{
			ImageSize size = Image.ReadPngSize(png);
			Width = size.Width;
			Height = size.Height;
		}

		public Texture2D(int width, int height, bool mipmap, PixelFormat format)
		{
			Width = width;
			Height = height;
		}

		public Texture2D(int width, int height, bool mipmap, PixelFormat format, PixelBufferOption option)
			: this(width, height, mipmap, format)
		{
		}

		public void SetFilter(TextureFilterMode mag, TextureFilterMode min, TextureFilterMode mip)
		{
		}

		public void SetWrap(TextureWrapMode mode)
		{
		}

		/// <summary>
		/// Pixels are dropped in this stub, while the runtime uploads them to the given mipmap
		/// level.
		/// </summary>
		public void SetPixels(int level, byte[] pixels)
		{
		}

		public void Dispose()
		{
		}
	}

	public class DepthBuffer
	{
		public DepthBuffer(int width, int height, PixelFormat format)
		{
		}
	}

	public class FrameBuffer
	{
		private RenderTarget color = new RenderTarget();
		private RenderTarget depth = new RenderTarget();

		public int Width { get; private set; }
		public int Height { get; private set; }

		public FrameBuffer()
		{
		}

		internal FrameBuffer(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public void SetColorTarget(Texture2D texture, int level)
		{
			Width = texture.Width;
			Height = texture.Height;
		}

		public void SetDepthTarget(DepthBuffer buffer)
		{
		}

		public RenderTarget GetColorTarget()
		{
			return color;
		}

		public RenderTarget GetDepthTarget()
		{
			return depth;
		}
	}

	public class GraphicsContext
	{
		private static readonly Stopwatch clock = Stopwatch.StartNew();
		private const double FramePeriod = 1000.0 / 60.0;

		private FrameBuffer frameBuffer;
		private ImageRect viewport;

		public FrameBuffer Screen { get; private set; }

		public GraphicsContext(int width, int height, PixelFormat colorFormat, PixelFormat depthFormat, MultiSampleMode multiSample)
		{
			Screen = new FrameBuffer(960, 544);
			frameBuffer = Screen;
			viewport = new ImageRect(0, 0, Screen.Width, Screen.Height);
		}

		public void SetClearColor(Vector4 color)
		{
		}

		public void SetClearColor(float r, float g, float b, float a)
		{
		}

		public void SetClearColor(int r, int g, int b, int a)
		{
		}

		/// <summary>
		/// Clear touches no buffer here, unlike the runtime, which clears the bound frame buffer to
		/// the clear colour.
		/// </summary>
		public void Clear()
		{
		}

		// Returns at the next 1/60 s boundary, as the display's vertical sync does.
		public void SwapBuffers()
		{
			double now = clock.Elapsed.TotalMilliseconds;
			double next = (Math.Floor(now / FramePeriod) + 1) * FramePeriod;
			int wait = (int)Math.Ceiling(next - now);
			if (wait > 0)
				Thread.Sleep(wait);
		}

		public void SetViewport(int x, int y, int w, int h)
		{
			viewport = new ImageRect(x, y, w, h);
		}

		public void SetViewport(ImageRect rect)
		{
			viewport = rect;
		}

		public ImageRect GetViewport()
		{
			return viewport;
		}

		public void SetBlendFunc(BlendFuncMode mode, BlendFuncFactor src, BlendFuncFactor dst)
		{
		}

		public void SetCullFace(CullFaceMode mode, CullFaceDirection direction)
		{
		}

		public void SetDepthFunc(DepthFuncMode mode, bool write)
		{
		}

		public void Enable(EnableMode mode)
		{
		}

		public FrameBuffer GetFrameBuffer()
		{
			return frameBuffer;
		}

		public void SetFrameBuffer(FrameBuffer buffer)
		{
			frameBuffer = buffer;
		}
	}
}
