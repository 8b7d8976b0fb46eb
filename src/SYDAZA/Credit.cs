/*
 * Drives the credits screen: Run polls the background and staff graphics in LOAD_G, returning -1,
 * then in MAIN calls Update and Render once per call. Update fades a colored overlay off a staff
 * page, holds it, fades it back and switches pages while covered, and watches the return button.
 * Sound-effect numbers reach the caller through Run's ref parameter, and a return of 1 means leave
 * the screen.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Rpg;
using Sub;

namespace SYDAZA
{
    public class Credit : IDisposable
    {
        enum DRAW_STATE
        {
            LOAD_G = 1,
            MAIN   = 2,
        }

        private const int RED   = 0xED0000;
        private const int GREEN = 0x00FF00;
        private const int BLUE  = 0x0000EB;

        /// <summary>
        /// Number of Update calls a page stays uncovered; with step 3 a cycle is 85 calls out, 120
        /// held and 85 back.
        /// </summary>
        private const int WAIT = 120;

        private GraphicsContext graphics;
        private Graphic_CreditBack back;
        private Graphic_CreditTelop telop;
        private Graphic_Return BUT_return;

        /// <summary>
        /// Static like dState, so each new Credit replaces the touch reader and resets the phase.
        /// </summary>
        private static InputTouch touch;

        private static DRAW_STATE dState;

        /// <summary>
        /// Run seeds this from the caller and hands it back, so Update can request a sound effect.
        /// </summary>
        private int se;

        private int page;
        private int alpha;
        private int step;
        private int wait;

        public Credit(GraphicsContext gr, Graphic_Return gra_R)
        {
            this.graphics = gr;

            page  = 0;
            alpha = 0xFF;
            step  = -3;
            wait  = 0;

            back = new Graphic_CreditBack();
            telop = new Graphic_CreditTelop();
            this.BUT_return = gra_R;

            touch = new InputTouch();

            dState = DRAW_STATE.LOAD_G;

        }

        /// <summary>
        /// returnが-1のとき読み込み中
        /// </summary>
        public int Run(ref int sePlay)
        {
            int move = 0;
            se = sePlay;

            switch (dState)
            {
                case DRAW_STATE.LOAD_G:
                    // -1 means loading; it is still -1 on the call that switches to MAIN.
                    move = -1;

                    // Files must finish loading before textures are built; the staff pages' first
                    // Load(true) builds sprites and returns false, so MAIN is reached only on a
                    // later call.
                    if (!back.Load(false)) break;
                    if (!telop.Load(false)) break;

                    if (!back.Load(true)) break;
                    if (!telop.Load(true)) break;

                    dState = DRAW_STATE.MAIN;
                    break;

                case DRAW_STATE.MAIN:
                    move = this.Update();
                    this.Render();
                    break;
            }

            sePlay = se;

            return move;
        }

        public int Update()
        {
            int move = 0;

            touch.Update();

            //フレーム描画
            if (wait == 0)
            {
                // From 0xFF with step -3, 85 calls reach 0, which sets wait to 120 and flips step;
                // after the hold, 85 calls reach 0xFF, advancing page and flipping step back.
                alpha += step;

                if (alpha >= 0xFF)
                {
                    page++;
                    // Wraps to page 0, so two pages show as 0, 1, 0, 1.
                    if(page >= telop.Page)
                    {
                        page = 0;
                    }
                    alpha = 0xFF;
                    step *= -1;
                }
                if (alpha <= 0)
                {
                    if (wait == 0) wait = Credit.WAIT;
                    alpha = 0;
                    step *= -1;
                }
            }
            else wait--;

            // Same 70 by 70 box at 840, 454 where Render draws the button; se 13 is set only on
            // the change from released to pressed, not on every frame it is held.
            if (BUT_Collosion.Box(touch.PosX, touch.PosY, 840, 454, 70, 70))
            {
                if(BUT_return.State == false) { se = 13; }
                BUT_return.State = true;
            }
            else
            {
                BUT_return.State = false;
            }

            // A touch ending inside the box returns 1; one ending elsewhere sets se 1. Both paths
            // clear and re-read touch input before the next call.
            if (BUT_Collosion.Box(touch.PosLastX, touch.PosLastY, 840, 454, 70, 70))
            {
                move = 1;

                se = 0;
                BUT_return.State = false;

                touch.AllClear();
                touch.Update();
            }
            else if (touch.CountOld > 0 && touch.Count == 0)
            {
                se = 1;

                touch.AllClear();
                touch.Update();
            }

            return move;
        }

        public void Render()
        {
            graphics.SetClearColor(0.0f, 0.0f, 0.0f, 0.0f);
            graphics.Clear();

            Draw2D.AutoClearTexts();

            back.Draw();
            telop.Draw(page);

            // Alpha goes in the top byte: alpha 0x80 gives 0x80EDFFEB.
            uint color = (uint)((alpha << 24) | RED | GREEN | BLUE);

            //telop_staff1
            Draw2D.FillRect(color, 70, 67, 438, 402);

            //telop_staff2
            Draw2D.FillRect(color, 508, 214, 99, 256);

            BUT_return.DrawBUT(840, 454);

            graphics.SwapBuffers();
        }

        /// <summary>
        /// BUT_return came from the caller and is not disposed here.
        /// </summary>
        public void Dispose()
        {
            back.Dispose();
            telop.Dispose();

            back  = null;
            telop = null;
        }
    }

    /// <summary>
    /// Staff-page images, one file per page: Load(false) reports whether every file has loaded, and
    /// Load(true) builds all sprites on its first call, returning false, then returns true
    /// afterwards.
    /// </summary>
    public class Graphic_CreditTelop
    {
        private const int PAGE = 2;

        private SpriteSet[] spSet;

        private LoadFile[] load;
        private bool flag;

        private POSITION[] pos;

        public Graphic_CreditTelop()
        {
            spSet = new SpriteSet[PAGE];
            load  = new LoadFile[PAGE];
            pos   = new POSITION[PAGE];

            load[0] = new LoadFile("/Application/graphics/credit/staff01.png");
            load[1] = new LoadFile("/Application/graphics/credit/staff02.png");

            flag = false;

            init();
        }

        public void init()
        {
            pos[1] = new POSITION(75, 80);
            pos[0] = new POSITION(75, 80);
        }

        public bool Load(bool mode)
        {
            if (!mode)
            {
                bool h = true;

                for (int i = 0; i < load.GetLength(0); i++) h &= load[i].LoadFlag;

                return h;
            }
            else
            {
                if (!flag)
                {
                    for (int i = 0; i < load.GetLength(0); i++)
                    {
                        spSet[i] = new SpriteSet();
                        spSet[i].Set(new Texture2D(load[i].GetBuffer(), false));
                    }

                    flag = true;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public int Page
        {
            get { return Graphic_CreditTelop.PAGE; }
        }

        public void Draw(int index) 
        {
            if(index < spSet.GetLength(0)) spSet[index].Draw(pos[index].X, pos[index].Y);
        }

        public void Dispose()
        {
            //読み込みデータの解放
            for (int i = 0; i < load.GetLength(0); i++) load[i].Dispose();
            for (int i = 0; i < load.GetLength(0); i++) load[i] = null;

            //頂点情報の解放
            for (int i = 0; i < spSet.GetLength(0); i++) spSet[i].Dispose();
            for (int i = 0; i < spSet.GetLength(0); i++) spSet[i] = null;
        }

    }
}
