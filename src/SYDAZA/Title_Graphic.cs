/*
 * Loads the title background and a start button whose PNG holds two 100 by 300 frames side by
 * side. Both use the same two-phase Load protocol as the other image wrappers.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;

using Rpg;
using Sub;

namespace SYDAZA
{
	public class Graphic_Title:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		
		public  Graphic_Title()
		{
			load=new LoadFile("/Application/graphics/title/back.png");
			flag=false;
		}
		
		public bool Load(bool mode)
		{
			if(!mode)return load.LoadFlag;
			
			if(!flag)
			{
				spSet=new SpriteSet();
				spSet.Set(new Texture2D(load.GetBuffer(),false));
				flag=true;
				return false;
			}
			return true;
		}
		
		public void Draw(int x,int y)
		{
			spSet.Draw(x,y);
		}
		
		/// <summary>
		/// Draws the background at the origin.
		/// </summary>
		public void Draw()
		{
			Draw(0,0);
		}
		
		public void Dispose()
		{
			load.Dispose();
			load=null;
			spSet.Dispose();
			spSet=null;
		}
	}
	
	public class Graphic_StartBUT:IDisposable
	{
		private SpriteSet[]		spSet;
		private LoadFile		load;
		private bool flag;
		private bool state;
		
		public  Graphic_StartBUT()
		{
			spSet=new SpriteSet[2];
			load=new LoadFile("/Application/graphics/title/start.png");
			flag=false;
			state=false;
		}
		
		public bool Load(bool mode)
		{
			if(!mode)return load.LoadFlag;
			
			if(!flag)
			{
				// Decoded once; both frames are cut from this image, which is released right
				// after.
				Image image=new Image(load.GetBuffer());
				for(int i=0;i<2;++i)
				{
					spSet[i]=new SpriteSet();
					// Frame i starts at x = i*100, so frame 0 covers x 0 to 99 and frame 1 covers
					// x 100 to 199.
					spSet[i].SetImage(image,i*100,0,	100,300);
				}
				image.Dispose();
				image=null;
				flag=true;
				return false;
			}
			return true;
		}
		
		public bool State
		{
			get{return state;}
			set{state=value;}
		}
		
		public void Draw(int index,int x,int y)
		{
			spSet[index].Draw(x,y);
		}
		
		/// <summary>
		/// Frame 1 is shown while highlighted, frame 0 otherwise.
		/// </summary>
		public void DrawBUT(int x,int y)
		{
			if(state)
			{
				spSet[1].Draw(x,y);
			}
			else
			{
				spSet[0].Draw(x,y);
			}
		}
		
		public void Dispose()
		{
			load.Dispose();
			load=null;
			for(int i=0;i<spSet.GetLength(0);++i)spSet[i].Dispose();
			for(int i=0;i<spSet.GetLength(0);++i)spSet[i]=null;
		}
	}
}
