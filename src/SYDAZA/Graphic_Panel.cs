/*
 * Slices one panel sheet into six 80-pixel sprites and draws a panel by type, optionally with a
 * translucent overlay. The sprites exist only after Load has built them, so Draw and Dispose
 * expect Load to have returned true first.
 */
using System;
using Sub;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Rpg;

namespace SYDAZA
{
	public class Graphic_Panel : IDisposable
	{
		#region フィールド
        private SpriteSet[] sprPanel;
        private LoadFile load;
        private bool flag;		// ロード完了確認

        #endregion
		
		#region コンストラクタ
        public Graphic_Panel()
        {
            sprPanel = new SpriteSet[6];
            load = new LoadFile("/Application/graphics/puzzle/panels.png");
            flag = false;
        }
        #endregion

        /// <summary>
        /// With mode false it only reports whether the file has finished reading. With mode true
        /// the first call builds the sprites and returns false, and every later call returns true,
        /// so callers poll until true.
        /// </summary>
        public bool Load(bool mode)
        {
            if (!mode) { return load.LoadFlag; }
            if (!flag)
            { 
                Sce.PlayStation.Core.Imaging.Image image = new Sce.PlayStation.Core.Imaging.Image(load.GetBuffer());
                
                for (int i = 0; i < 6; i++)
                {
                    sprPanel[i] = new SpriteSet();
                    // Panel i is the 80x80 cell starting at x = 80 * i on the top row; for
                    // example, i = 5 covers pixels 400 to 479.
                    sprPanel[i].SetImage(image, 80 * i, 0, 80, 80);  
                }

                flag = true;
                // The image can go once sliced, since each sprite copies its crop into its own
                // texture.
                image.Dispose(); image = null;
                return false; // デフォルトで読み終わってないとする
            }
            return true;
        }

        public void Draw(PANEL type, bool black, int x, int y, int angle, float sizeX,float sizeY)
        {
            // The PANEL value doubles as the sprite index; SPACE draws no sprite but can still get
            // the overlay.
            if (type != PANEL.SPACE) sprPanel[(int)type].Draw(x, y, angle, sizeX, sizeY);
            if (black) Draw2D.FillRect(0xAF12623Du, x, y, 80, 80);
        }

        public void Draw(PANEL type,bool black, int x, int y, int angle,float size)
        {
            Draw( type,black,x , y, angle,size,size);
        }

        public void Dispose()
        {
            load.Dispose();
            load = null;

            for (int i = 0; i < 6; i++) sprPanel[i].Dispose();
            for (int i = 0; i < 6; i++) sprPanel[i] = null;
        }
    }
}
