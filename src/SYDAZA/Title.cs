/*
 * Runs the title screen as a two-state machine. It first waits, one Run call per frame, until the
 * background and three buttons have loaded, then updates touch input and renders each frame. Run
 * returns -1 while loading, 0 while idle, and 1, 2 or 3 when a touch is released over the start,
 * score or credit button. A sound value passes in and out by reference and is overwritten at
 * several points.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

using Rpg;


namespace SYDAZA
{
	public class Title:IDisposable
	{
		private enum DRAW_STATE
		{
			LOAD_G=1,
			MAIN,
		};
		
		private GraphicsContext graphics;
		private Graphic_Title back;
		private Graphic_StartBUT		BUT_start;
		private Graphic_highScoreBUT	BUT_score;
		private Graphic_Credit			BUT_credit;
		private static Sub.InputTouch touch;
		/// <summary>
		/// Static, so it is shared by all instances; each constructor resets it to LOAD_G.
		/// </summary>
		private static DRAW_STATE dState;
		private int se;

		public Title(GraphicsContext gr)
		{
			graphics=gr;
			back=new Graphic_Title();
			BUT_start=new Graphic_StartBUT();
			BUT_score=new Graphic_highScoreBUT();
			BUT_credit=new Graphic_Credit();
			
			touch=new Sub.InputTouch();
			dState=DRAW_STATE.LOAD_G;
		}

		public int Run(ref int sePlay)
		{
			int ret=0;
			se=sePlay;
			switch(dState)
			{
			// All four Load(false) checks must pass before any texture is built. Each Load(true)
			// returns false on its first call, so textures are created one per call: once the
			// files are read, four calls break here and the fifth reaches MAIN.
			case DRAW_STATE.LOAD_G:
				ret=-1;
				if(!back.Load(false))
				{
					break;
				}
				if(!BUT_start.Load(false))
				{
					break;
				}
				if(!BUT_score.Load(false))
				{
					break;
				}
				if(!BUT_credit.Load(false))
				{
					break;
				}
				if(!back.Load(true))
				{
					break;
				}
				if(!BUT_start.Load(true))
				{
					break;
				}
				if(!BUT_score.Load(true))
				{
					break;
				}
				if(!BUT_credit.Load(true))
				{
					break;
				}
				
				Random rnd=new Random();
				// rnd.Next(3) yields 0 to 2, so se becomes 16, 17 or 18.
				se=16+rnd.Next(3);
				dState=DRAW_STATE.MAIN;
				break;
				
			case DRAW_STATE.MAIN:
				ret=Update();
				Render();
				break;
			}
			sePlay=se;
			return ret;
		}
		
		public int Update()
		{
			int ret=0;
			bool tmp;
			touch.Update();
				
			// These hit boxes match the positions passed to DrawBUT in Render; the start box is
			// 100 by 300 to fit one frame of start.png.
			if(BUT_Collosion.Box(touch.PosX,touch.PosY,	810,122,	100,300))
			{
				tmp=BUT_start.State;
				BUT_start.State=true;
				// se becomes 13 only when the button turns from unhighlighted to highlighted, not
				// on every frame the finger stays over it.
				if(!tmp)se=13;
			}else BUT_start.State=false;
				
			if(BUT_Collosion.Box(touch.PosX,touch.PosY,	660,60,	120,150))
			{
				tmp=BUT_score.State;
				BUT_score. State=true;
				if(!tmp)se=13;
			}else BUT_score.State=false;
				
			if(BUT_Collosion.Box(touch.PosX,touch.PosY,	660,334,	120,150))
			{
				tmp=BUT_credit.State;
				BUT_credit. State =true;
				if(!tmp)se=13;
			}else BUT_credit.State=false;
				
			// The release position decides the result; the first matching box wins and sets se to
			// 0.
			if(BUT_Collosion.Box(touch.PosLastX,touch.PosLastY,	810,122,	100,300))
			{
				ret=1;
				se=0;
			}else
			if(BUT_Collosion.Box(touch.PosLastX,touch.PosLastY,	660,60,	120,150))
			{
				ret=2;
				se=0;
			}else
			if(BUT_Collosion.Box(touch.PosLastX,touch.PosLastY,	660,334,	120,150))
			{
				ret=3;
				se=0;
			}else if(touch.CountOld>0 && touch.Count==0)
			{
				se=1;
				touch.AllClear();
				touch.Update();
			}
			return ret;
		}
		
		public void Render()
		{
			graphics.SetClearColor(0, 0, 0, 0);
			graphics.Clear();
			Draw2D.AutoClearTexts();
			
			back.Draw();
			
			BUT_start. DrawBUT(810,122);
			BUT_score.DrawBUT(660,60);
			BUT_credit.DrawBUT(660,334);		
			
			graphics.SwapBuffers();		
		}
		
		public void Dispose()
		{
			back.Dispose();
			BUT_start.Dispose();
			BUT_score.Dispose();
			BUT_credit.Dispose();
			back=null;
			BUT_start=null;
			BUT_score=null;
			BUT_credit=null;
		}
	}
}
