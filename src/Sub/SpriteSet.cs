/*
 * Wraps one sprite so callers can build it from a texture or from a cropped image region, then
 * draw it with position, angle and scale set in one call. Set or SetImage must run before any
 * property, draw or Dispose call, since each of them goes through the sprite. The scaling draws
 * put the scale back to 1 afterwards, while position and angle stay as last set.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Rpg;

namespace Sub
{
    public class SpriteSet : IDisposable
    {
        #region フィールド

        private Sample.SampleSprite sprite;

        #endregion

        #region コンストラクタ

        public SpriteSet()
        {
        }

        #endregion

        //テクスチャを指定
        public void Set(Texture2D texture)
        {
            sprite = new Sample.SampleSprite(texture, 0f, 0f);
        }

        //イメージを指定し、実行イメージ作る
        public void SetImage(Image image, int x, int y, int w, int h)
        {
            // Crops the region and copies its pixels into a new RGBA texture of the crop's size,
            // so the caller can dispose the source image afterwards.
            Image tmp = image.Crop(new ImageRect(x, y, w, h));
            Texture2D t = new Texture2D(tmp.Size.Width, tmp.Size.Height, false, PixelFormat.Rgba);
            // Clamping stops edge sampling from pulling in pixels from the opposite side.
            t.SetWrap(TextureWrapMode.ClampToEdge);
            t.SetPixels(0, tmp.ToBuffer());

            sprite = new Sample.SampleSprite(t, 150f, 150f);

            // t stays alive: the sprite draws with it.
            tmp.Dispose();
        }

        #region プロパティ

        public int PosX
        {
            set { sprite.PositionX = value; }
            get { return (int)sprite.PositionX; }
        }

        public int PosY
        {
            set { sprite.PositionY = value; }
            get { return (int)sprite.PositionY; }
        }

        public int Angle
        {
            set { sprite.Degree = value; }
            get { return (int)sprite.Degree; }
        }

        /// <summary>
        /// Scale is in percent: setting 50 gives 0.5, and reading truncates, so 0.755 reads back as
        /// 75.
        /// </summary>
        public int ScaleX
        {
            set { sprite.ScaleX = value / 100f; }
            get { return (int)(sprite.ScaleX * 100f); }
        }

        public int ScaleY
        {
            set { sprite.ScaleY = value / 100f; }
            get { return (int)(sprite.ScaleY * 100f); }
        }

        public int CenterX
        {
            set { sprite.CenterX = value; }
            get { return (int)sprite.CenterX; }
        }

        public int CenterY
        {
            set { sprite.CenterY = value; }
            get { return (int)sprite.CenterY; }
        }

        /// <summary>
        /// Size of the texture; for SetImage this is the cropped width and height.
        /// </summary>
        public int Width
        {
            get { return sprite.Texture.Width; }
        }

        public int Height
        {
            get { return sprite.Texture.Height; }
        }

        #endregion

        #region 描画系

        //---描画
        public void Draw()
        {
            Draw2D.DrawSprite(sprite);
        }
        //---位置を指定
        public void Draw(int x, int y)
        {
            sprite.PositionX = x;
            sprite.PositionY = y;
            Draw2D.DrawSprite(sprite);
        }
        //---位置と角度を指定
        public void Draw(int x, int y, int angle)
        {
            sprite.PositionX = x;
            sprite.PositionY = y;
            sprite.Degree = angle;
            Draw2D.DrawSprite(sprite);
        }
        //---位置とサイズを指定
        public void Draw(int x, int y, float size)
        {
            sprite.PositionX = x;
            sprite.PositionY = y;
            sprite.ScaleX = size;
            sprite.ScaleY = size;
            Draw2D.DrawSprite(sprite);
            // Scale goes back to 1 after drawing so a later Draw() or Draw(x, y) is unscaled; the
            // angle is not restored.
            sprite.ScaleX = 1.0f;
            sprite.ScaleY = 1.0f;
        }
        //---位置と角度とサイズを指定
        public void Draw(int x, int y, int angle, float size)
        {
            sprite.PositionX = x;
            sprite.PositionY = y;
            sprite.ScaleX = size;
            sprite.ScaleY = size;
            sprite.Degree = angle;
            Draw2D.DrawSprite(sprite);
            sprite.ScaleX = 1.0f;
            sprite.ScaleY = 1.0f;
        }
        //---位置と角度とサイズを指定
        public void Draw(int x, int y, int angle, float sizeX, float sizeY)
        {
            sprite.PositionX = x;
            sprite.PositionY = y;
            sprite.ScaleX = sizeX;
            sprite.ScaleY = sizeY;
            sprite.Degree = angle;
            Draw2D.DrawSprite(sprite);
            sprite.ScaleX = 1.0f;
            sprite.ScaleY = 1.0f;
        }
        //---位置と角度とサイズを指定
        public void Draw2(int x, int y, int angle, float sizeX, float sizeY)
        {
            sprite.PositionX = x;
            sprite.PositionY = y;
            sprite.ScaleX = sizeX;
            sprite.ScaleY = sizeY;
            sprite.Degree = angle;
            Draw2D.DrawSprite2(sprite);
            sprite.ScaleX = 1.0f;
            sprite.ScaleY = 1.0f;
        }

        #endregion

        public void Dispose()
        {
            // Disposes the wrapped sprite and drops the reference.
            sprite.Dispose();
            sprite = null;
        }
    }
}
