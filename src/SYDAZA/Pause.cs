/*
 * Holds five single-image wrappers for the puzzle screen and its pause overlay, built on the same
 * two-phase loading as the button classes. Each constructor starts reading its PNG. The caller
 * then polls Load(false) until the bytes are ready and Load(true) until it returns true, and only
 * after that may Draw run. Four of the classes draw their image plainly; Graphic_cancelBUT also
 * keeps a highlight flag that DrawBUT consults.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

using Rpg;
using Sub;


namespace SYDAZA
{
	/// <summary>
	/// Pause background image from the puzzle folder.
	/// </summary>
	public class Graphic_PauseBack:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		
		public  Graphic_PauseBack()
		{
			load=new LoadFile("/Application/graphics/puzzle/pause.png");
			flag=false;
		}
		
		/// <summary>
		/// Mode false only reports whether the file has been read. Mode true builds the texture on
		/// its first call and returns false, then returns true on each later call.
		/// </summary>
		public bool Load(bool mode)
		{
			if(!mode)return load.LoadFlag;
			
			if(!flag)
			{
				// Created only here, so spSet stays null and Draw cannot run until Load(true) has
				// been called once.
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
	/// Message image from mes.png; same loading rules as Graphic_PauseBack.
	/// </summary>
	public class Graphic_mes:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		
		public  Graphic_mes()
		{
			load=new LoadFile("/Application/graphics/puzzle/mes.png");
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
	/// Clock icon image; same loading rules as Graphic_PauseBack.
	/// </summary>
	public class Graphic_clockIcn:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		
		public  Graphic_clockIcn()
		{
			load=new LoadFile("/Application/graphics/puzzle/clock_icn.png");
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
	/// Plus sign image; same loading rules as Graphic_PauseBack.
	/// </summary>
	public class Graphic_plus:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		
		public  Graphic_plus()
		{
			load=new LoadFile("/Application/graphics/puzzle/plus.png");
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
	/// Cancel button; unlike the other classes in this file it carries a highlight State that the
	/// caller sets.
	/// </summary>
	public class Graphic_cancelBUT:IDisposable
	{
		private SpriteSet		spSet;
		private	LoadFile		load;
		private bool flag;
		private bool state;
		
		public  Graphic_cancelBUT()
		{
			load=new LoadFile("/Application/graphics/button/cancel.png");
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
		
		/// <summary>
		/// A highlighted button is drawn through the SpriteSet.Draw overload with an extra 0.6f
		/// argument.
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
		/// spSet must already have been built by Load(true) before this runs.
		/// </summary>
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
