/*
 * Shows the opening symbol screen. The constructor spins until the image file is read, then builds
 * its sprite. Each Update moves a white overlay over the symbol: from opaque it clears by 2 per
 * call, holds clear for 60 calls, then covers again by 4 per call, returning true on the call it
 * reaches full cover.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Rpg;
using Sub;

namespace SYDAZA
{
    public class IPL : IDisposable
    {
        private const int WAIT = 60;
        private const int IN_STEP = -2;
        private const int OUT_STEP = 4;

        private GraphicsContext graphics;
        private SpriteSet stadioSymbol;

        private int alpha;
        private int wait;
        private bool vector;

        public IPL(GraphicsContext gr)
        {
            graphics = gr;

            this.stadioSymbol = new SpriteSet();

            LoadFile sp = new LoadFile("/Application/graphics/title/symbol.png");
            while (!sp.LoadFlag) ;
            this.stadioSymbol.Set(new Texture2D(sp.GetBuffer(), false));
            sp.Dispose();

            alpha = 0xFF;
            wait = 0;
            vector = true;
        }

        public bool Update()
        {
            bool h = false;

            if (wait == 0)
            {
                // Trace: 255 falls to 1 after 127 calls and clamps to 0 on the 128th; after the
                // hold, 0 reaches 256 on the 64th call and clamps to 255. The cycle then restarts
                // unless the caller stops calling.
                alpha += ((vector == true) ? IPL.IN_STEP : IPL.OUT_STEP);

                //切り替え
                if (alpha >= 0xFF)
                {
                    h = true;
                    alpha = 0xFF;
                    vector = true;
                }
                if (alpha <= 0)
                {
                    if (wait == 0) wait = IPL.WAIT;
                    alpha = 0;
                    vector = false;
                }
            }
            else wait--;

            return h;
        }

        public void Render()
        {
            AppMain.Clear();

            Draw2D.AutoClearTexts();

            stadioSymbol.Draw(300, 20);

            uint color = (uint)((alpha << 24) | 0xFFFFFF);
            Draw2D.FillRect(color, 300, 20, 360, 504);

            this.graphics.SetFrameBuffer(AppMain.screenBuffer);
            this.graphics.SetViewport(AppMain.screenViewPort);

            AppMain.Print();

            graphics.SwapBuffers();
        }

        public void Dispose()
        {
            stadioSymbol.Dispose();
            stadioSymbol = null;
        }
    }
}
