/*
 * Loads one image and draws it as a sprite. Load(false) reports whether the file has been read;
 * Load(true) builds the texture on its first call and returns false, then returns true, so callers
 * repeat it until true. Draw and Dispose rely on that build having happened.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Rpg;
using Sub;

namespace SYDAZA
{
    public class Graphic_ClearSymbol : IDisposable
    {
        private SpriteSet spSet;
        private LoadFile load;
        private bool flag;

       public Graphic_ClearSymbol()
        {
            this.load = new LoadFile("/Application/graphics/mission/clearSymbol.png");

            this.flag = false;
        }

        public bool Load(bool mode)
        {
            if (!mode)
            {
                return load.LoadFlag ;
            }
            else
            {
                if (!flag)
                {
                    spSet = new SpriteSet();
                    spSet.Set(new Texture2D(load.GetBuffer(), false));

                    flag = true;

                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public void Draw(int x, int y)
        {
            spSet.Draw(x, y);
        }

        public void Dispose()
        {
            load.Dispose();
            load = null;

            spSet.Dispose();
            spSet = null;
        }
    }
}
