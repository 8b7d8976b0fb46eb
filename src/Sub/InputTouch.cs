/*
 * Tracks the first touch point from the platform's touch data, with Update called once per frame.
 * All state is static, so every instance shares it, and the constructor's AllClear resets it for
 * all. The properties read or overwrite that shared state directly.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace Sub
{
	public class InputTouch
	{
		static int			count = 0;
		static int			countOld = 0;
		static POSITION		pos;
		static POSITION		last;
		static POSITION		first;

		public InputTouch()
		{
			this.AllClear();
		}

		public void	Update()
		{
			System.Collections.Generic.List<TouchData>	touchData;
			touchData = Touch.GetData( 0 );
			// Only the first entry is read. While any touch is present, count grows by one per
			// Update call, so it measures frames held.
			if ( 0 < touchData.Count ) {
				// 指を離していない
				count ++;
				if (
					   touchData[ 0 ].Status == TouchStatus.Down
					|| touchData[ 0 ].Status == TouchStatus.Up
					|| touchData[ 0 ].Status == TouchStatus.Move
					) {
				    // Adding 0.5 then scaling maps the coordinate to offscreen pixels: an X of
				    // 0.25 with a width of 960 gives 0.75 × 960 = 720.
				    pos.X = (int)( ( touchData[ 0 ].X + 0.5f ) * SYDAZA.AppMain.OffscreenWidth );
				    pos.Y = (int)( ( touchData[ 0 ].Y + 0.5f ) * SYDAZA.AppMain.OffscreenHeight );
					// 押したとき
					if ( touchData[ 0 ].Status == TouchStatus.Down ) {
					    first.X = pos.X;
					    first.Y = pos.Y;
					}
					// 離したとき
					if ( touchData[ 0 ].Status == TouchStatus.Up ) {
					    last.X = pos.X;
					    last.Y = pos.Y;
						countOld = count;	// 離した時の最後のフレーム数
					}
				}
			} else {
				// 指を離した
				count = 0;
				// first, last and countOld are left as they were, so they can still be read after
				// release.
				pos.X = 0;
				pos.Y = 0;
			}
		}

		public int Count
		{
			get { return count; }
			set { count = value; }
		}

		public int CountOld
		{
			get { return countOld; }
			set { countOld = value; }
		}

		public int PosX
		{
			get { return pos.X; }
			set { pos.X = value; }
		}

		public int PosY
		{
			get { return pos.Y; }
			set { pos.Y = value; }
		}

		public int PosLastX
		{
			get { return last.X; }
			set { last.X = value; }
		}

		public int PosLastY
		{
			get { return last.Y; }
			set { last.Y = value; }
		}

		public int PosFirstX
		{
			get { return first.X; }
			set { first.X = value; }
		}

		public int PosFirstY
		{
			get { return first.Y; }
			set { first.Y = value; }
		}

		public void	AllClear()
		{
		    pos.X = 0;
		    pos.Y = 0;
		    last.X = 0;
		    last.Y = 0;
		    first.X = 0;
		    first.Y = 0;
			count = 0;
			countOld = 0;
		}
	}
}
