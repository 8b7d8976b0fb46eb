/*
 * Wraps five button images in classes that share one pattern, and supplies a point-in-rectangle
 * test. Each constructor starts reading a PNG through LoadFile. The caller polls Load(false) until
 * the file is read, then Load(true) until it returns true, and only then may it draw. State is a
 * highlight flag set by the caller, which DrawBUT reads to choose how to draw, and Dispose
 * releases both the loader and the sprite.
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
	/// <summary>
	/// Pause button; the other button classes here repeat its members with a different image path.
	/// </summary>
	public class Graphic_PauseBUT:IDisposable
	{
		/// <summary>
		/// Null until the first Load(true), and null again after Dispose.
		/// </summary>
		private SpriteSet		spSet;
		private	LoadFile		load;
		/// <summary>
		/// Set once the sprite exists, so later Load(true) calls skip creating it.
		/// </summary>
		private bool flag;
		private bool state;
		
		public  Graphic_PauseBUT()
		{
			load=new LoadFile("/Application/graphics/button/pause.png");
			flag=false;
			state=false;
		}
		
		/// <summary>
		/// With mode false it only reports whether LoadFile has finished. With mode true the first
		/// call builds the texture and returns false, and every later call returns true, so a
		/// polling caller needs one extra call: repeated calls with true return false, true, true.
		/// </summary>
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
		
		public bool State
		{
			get{return state;}
			set{state=value;}
		}
		
		public void Draw(int index,int x,int y)
		{
			spSet.Draw(x,y);
		}
		
		/// <summary>
		/// A highlighted button goes through the SpriteSet.Draw overload with an extra 0.6f
		/// argument; otherwise the plain overload is used.
		/// </summary>
		public void DrawBUT(int x,int y)
		{
			if(state)
			{
				spSet.Draw(x,y,0.6f);
			}
			else
			{
				spSet.Draw(x,y);
			}
		}
		
		/// <summary>
		/// Both fields are null afterwards, so the object cannot be drawn or loaded again.
		/// </summary>
		public void Dispose()
		{
			load.Dispose();
			load=null;
			spSet.Dispose();
			spSet=null;
		}
		
		/// <summary>
		/// Replacing the loader after Load(true) leaves the built sprite unchanged, because flag
		/// stops any rebuild.
		/// </summary>
		public LoadFile Loaded
		{
			get {return load;}
			set {load=value;}
		}
	}
	
	/// <summary>
	/// Play button, with the same behaviour as Graphic_PauseBUT.
	/// </summary>
	public class Graphic_PlayBUT:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		private bool state;
		
		public  Graphic_PlayBUT()
		{
			load=new LoadFile("/Application/graphics/button/play.png");
			flag=false;
			state=false;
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
		
		public bool State
		{
			get{return state;}
			set{state=value;}
		}
		
		public void Draw(int index,int x,int y)
		{
			spSet.Draw(x,y);
		}
		
		public void DrawBUT(int x,int y)
		{
			if(state)
			{
				spSet.Draw(x,y,0.6f);
			}
			else
			{
				spSet.Draw(x,y);
			}
		}
		
		public void Dispose()
		{
			load.Dispose();
			load=null;
			spSet.Dispose();
			spSet=null;
		}
		
		public LoadFile Loaded
		{
			get {return load;}
			set {load=value;}
		}
	}
	
	public class BUT_Collosion
	{
		public BUT_Collosion ()
		{
		}
		/// <summary>
		/// Edges are excluded: with x=810 and w=100, posX 811 to 909 hit while 810 and 910 miss,
		/// and the same holds vertically with y and h.
		/// </summary>
		public static bool Box(int posX,int posY,		int x,int y,	int w,int h)
		{
			if(posX>x && posX<x+w && posY>y && posY<y+h)
			{
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Label image from strPlay.png; it follows the same load, highlight and dispose rules as
	/// Graphic_PauseBUT.
	/// </summary>
	public class Graphic_strPlay:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		private bool state;
		
		public  Graphic_strPlay()
		{
			load=new LoadFile("/Application/graphics/button/strPlay.png");
			flag=false;
			state=false;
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
		
		public bool State
		{
			get{return state;}
			set{state=value;}
		}
		
		public void Draw(int index,int x,int y)
		{
			spSet.Draw(x,y);
		}
		
		public void DrawBUT(int x,int y)
		{
			if(state)
			{
				spSet.Draw(x,y,0.6f);
			}
			else
			{
				spSet.Draw(x,y);
			}
		}
		
		public void Dispose()
		{
			load.Dispose();
			load=null;
			spSet.Dispose();
			spSet=null;
		}
		
		public LoadFile Loaded
		{
			get {return load;}
			set {load=value;}
		}
	}
	
	/// <summary>
	/// Label image from strRetry.png; it behaves like Graphic_PauseBUT.
	/// </summary>
	public class Graphic_strRetry:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		private bool state;
		
		public  Graphic_strRetry()
		{
			load=new LoadFile("/Application/graphics/button/strRetry.png");
			flag=false;
			state=false;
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
		
		public bool State
		{
			get{return state;}
			set{state=value;}
		}
		
		public void Draw(int index,int x,int y)
		{
			spSet.Draw(x,y);
		}
		
		public void DrawBUT(int x,int y)
		{
			if(state)
			{
				spSet.Draw(x,y,0.6f);
			}
			else
			{
				spSet.Draw(x,y);
			}
		}
		
		public void Dispose()
		{
			load.Dispose();
			load=null;
			spSet.Dispose();
			spSet=null;
		}
		
		public LoadFile Loaded
		{
			get {return load;}
			set {load=value;}
		}
	}
	
	/// <summary>
	/// Image from gotoTitle.png; it behaves like Graphic_PauseBUT.
	/// </summary>
	public class Graphic_gotoTitle:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		private bool state;
		
		public  Graphic_gotoTitle()
		{
			load=new LoadFile("/Application/graphics/button/gotoTitle.png");
			flag=false;
			state=false;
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
		
		public bool State
		{
			get{return state;}
			set{state=value;}
		}
		
		public void Draw(int index,int x,int y)
		{
			spSet.Draw(x,y);
		}
		
		public void DrawBUT(int x,int y)
		{
			if(state)
			{
				spSet.Draw(x,y,0.6f);
			}
			else
			{
				spSet.Draw(x,y);
			}
		}
		
		public void Dispose()
		{
			load.Dispose();
			load=null;
			spSet.Dispose();
			spSet=null;
		}
		
		public LoadFile Loaded
		{
			get {return load;}
			set {load=value;}
		}
	}
}
