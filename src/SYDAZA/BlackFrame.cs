/*
 * Covers everything outside a Wide by Height rectangle at the origin with opaque black; callers
 * set the two static sizes, and each FrameDraw call reads them.
 */
using Rpg;

namespace SYDAZA
{
    public static class BlackFrame
    {
        private static int wide;
        private static int height;

        /// <summary>
        /// Draws the bands in the order bottom, right, top, left; each band reaches one screen
        /// width or height beyond the rectangle on its side, using negative coordinates for the top
        /// and left.
        /// </summary>
        public static void FrameDraw()
        {
            //Bottom
            Draw2D.FillRect(0xFF000000, 0, Height, Draw2D.Width * 2, Draw2D.Height);
            //Right
            Draw2D.FillRect(0xFF000000, Wide, -Draw2D.Height, Draw2D.Width, Draw2D.Height + Height);
            //Top
            Draw2D.FillRect(0xFF000000, -Draw2D.Width, -Draw2D.Height, Draw2D.Width + Wide, Draw2D.Height);
            //Left
            Draw2D.FillRect(0xFF000000, -Draw2D.Width, 0, Draw2D.Width, Draw2D.Height + Height);

        }

        public static int Wide
        {
            get { return BlackFrame.wide; }
            set { BlackFrame.wide = value; }
        }

        public static int Height
        {
            get { return BlackFrame.height; }
            set { BlackFrame.height = value; }
        }
    }
}
