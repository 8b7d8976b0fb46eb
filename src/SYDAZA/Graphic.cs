/*
 * Loads puzzle and menu graphics from PNG files and draws them as sprites: a time gauge, a
 * background, return and retry buttons, and eight collabo pictures. Each class owns one or more
 * LoadFile objects and builds its SpriteSet objects only after the file data is ready. Load(bool)
 * is polled in two phases. With false it reports whether the file reads are done. With true it
 * builds the sprites on the first call and returns false, then returns true on every later call.
 * The Draw methods index the sprites built there, so they rely on that build having happened.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

using Rpg;
using Sub;

namespace SYDAZA
{
	// 時間ゲージ
	public class Graphic_Time : IDisposable
	{
		/// <summary>
		/// Six gauge sprites cut from one image; the Draw overloads pick one by index.
		/// </summary>
		SpriteSet[]	spSet;
		LoadFile	load;
		bool		flag;

		public Graphic_Time()
		{
			spSet = new SpriteSet[6];
			load = new LoadFile("/Application/graphics/puzzle/time_gage.png");
			flag = false;
		}

		/// <summary>
		/// A mode of false only reports the file's LoadFlag; a mode of true builds the sprites
		/// once, guarded by flag, and reports completion on the following call.
		/// </summary>
		public bool Load(bool mode)
		{
			if(!mode)
			{
				return load.LoadFlag;
			}
			
			if(!flag)
			{
				// 画像読み込み
				var img = new Image(load.GetBuffer());

				// テクスチャ読み込み
				for(int i = 0; i < 6; i++)
				{
					spSet[i] = new SpriteSet();
					// Each sprite is an 80-pixel-wide, one-pixel-tall slice taken side by side
					// from the image, so slice i starts at x = i*80; ScaleY is then set on it.
					spSet[i].SetImage(img, i*80, 0, 80, 1);
					spSet[i].ScaleY = 22700;
				}

				// 開放
				img.Dispose(); img = null;

				// フラグ設定
				flag = true;

				// ロード中宣言
				return false;
			}

			// ロード完了宣言
			return true;
		}

		// 描画(添字, x座標, y座標)
		public void Draw(int index, int x, int y)
		{
			spSet[index].Draw(x, y);
		}

		// 描画(full量, 現在の値, x座標, y座標)
		public void Draw(int lim, int now, int x, int y)
		{
			// The full amount lim is split into 227 steps, and count is how many steps now covers.
			// Example: lim 4540 gives delta 20, so now 2000 gives count 100, which picks sprite 2
			// drawn 100 pixels below y.
			int delta = lim/227;
			int count = now /delta;

			// Thresholds 200, 150, 100 and 50 pick sprites 4 down to 0, so a higher count both
			// moves the sprite down and changes which one is shown.
			if(count >= 200)
			{
				Draw(4, x, y + count);
			}
			else if(count >= 150)
			{
				Draw(3, x, y + count);
			}
			else if(count >= 100)
			{
				Draw(2, x, y + count);
			}
			else if(count >= 50)
			{
				Draw(1, x, y + count);
			}
			else
			{
				Draw(0, x, y + count);
			}
		}

		// 描画(full量, 現在の値, x座標, y座標, ピンチフラグ)
		public void Draw(int lim, int now, int x, int y, ref bool pinch)
		{
			int delta = lim/227;
			int count = now /delta;

			// Here the sprite stays at y. Counts of 150 or more set pinch, and this method never
			// sets it back to false.
			if(count >= 200)
			{
				Draw(4, x, y);
				pinch = true;
			}
			else if(count >= 150)
			{
				Draw(3, x, y);
				pinch = true;
			}
			else if(count >= 100)
			{
				Draw(2, x, y);
			}
			else if(count >= 50)
			{
				Draw(1, x, y);
			}
			else
			{
				Draw(0, x, y);
			}

			// A 70-pixel-wide rectangle, count pixels tall, is filled from y over the sprite, so
			// it grows downward as now rises.
			Draw2D.FillRect(0xFF9FA5B9, x, y, 70, count);
		}

		// 描画(full量, 現在の値, x座標, y座標, 添字)
		public void Draw(int lim, int now, int x, int y, int index)
		{
			int delta = lim/227;
			int count = now /delta;

			// Uses the same step maths as above, but the caller chooses the sprite instead of the
			// thresholds.
			spSet[index].Draw(x, y + count);
		}

		// 破棄
		public void Dispose()
		{
			// The file is disposed before the sprites, and every one of the six slots is disposed,
			// so Dispose expects Load to have built them.
			load.Dispose(); load = null;
			for(int i = 0; i < 6 ; i++)	spSet[i].Dispose();
			for(int i = 0; i < 6 ; i++)	spSet[i] = null;
		}

		// プロパティ
		public LoadFile Loaded
		{
			get{return load;}
			set{load = value;}
		}
	}

	// 背景
	public class Graphic_Background : IDisposable
	{
		/// <summary>
		/// Built in Load from the whole file as one texture; null until then.
		/// </summary>
		SpriteSet	spSet;
		LoadFile	load;
		bool		flag;

		public Graphic_Background()
		{
			load = new LoadFile("/Application/graphics/puzzle/background.png");
			flag = false;
		}

		public bool Load(bool mode)
		{
			if(!mode)
			{
				return load.LoadFlag;
			}
			
			if(!flag)
			{
				// スプライト設定
				spSet = new SpriteSet();
				// Unlike the sliced classes, the texture is created straight from the file buffer
				// without an intermediate Image.
				spSet.Set(new Texture2D(load.GetBuffer(), false));

				// フラグ設定
				flag = true;

				// ロード中宣言
				return false;
			}

			// ロード完了宣言
			return true;
		}

		// 描画
		public void Draw(int x, int y)
		{
			spSet.Draw(x, y);
		}
		/// <summary>
		/// Draws at the origin (0, 0).
		/// </summary>
		public void Draw()
		{
			Draw(0, 0);
		}

		// 破棄
		public void Dispose()
		{
			load.Dispose(); load = null;
			spSet.Dispose(); spSet = null;
		}

		// プロパティ
		public LoadFile Loaded
		{
			get{return load;}
			set{load = value;}
		}
	}

	// リターンボタン
	public class Graphic_Return : IDisposable
	{
		SpriteSet[] spSet;
		LoadFile	load;
		bool		flag;
		/// <summary>
		/// Selects which button face DrawBUT shows; the caller sets it through State.
		/// </summary>
		bool		state;

		public Graphic_Return()
		{
			spSet = new SpriteSet[2];
			load = new LoadFile("/Application/graphics/button/return.png");
			flag = false;
			state = false;
		}

		public bool Load(bool mode)
		{
			if(!mode)
			{
				return load.LoadFlag;
			}
			
			if(!flag)
			{
				// 画像読み込み
				var img = new Image(load.GetBuffer());

				// テクスチャ読み込み
				for(int i = 0; i < 2; i++)
				{
					spSet[i] = new SpriteSet();
					// Two 70 by 70 faces lie side by side in the image: index 0 at x 0 and index 1
					// at x 70.
					spSet[i].SetImage(img, i*70, 0, 70, 70);
				}

				// 開放
				img.Dispose(); img = null;

				// フラグ設定
				flag = true;

				// ロード中宣言
				return false;
			}

			// ロード完了宣言
			return true;
		}

		// プロパティ
		public bool State
		{
			get{return state;}
			set{state = value;}
		}

		// 描画(添字, x座標, y座標)
		public void Draw(int index, int x, int y)
		{
			spSet[index].Draw(x, y);
		}

		// 描画(x座標,y座標)
		public void DrawBUT(int x, int y)
		{
			// When state is true, face 1 is drawn with the extra argument 0.6f; otherwise face 0
			// is drawn plainly.
			if(state)
			{
				spSet[1].Draw(x, y, 0.6f);
			}
			else
			{
				spSet[0].Draw(x, y);
			}
		}

		// 破棄
		public void Dispose()
		{
			load.Dispose(); load = null;
			// The loops run over the full array length, so both faces must exist, which holds only
			// after Load built them.
			for(int i = 0; i < spSet.GetLength(0); i++)	spSet[i].Dispose();
			for(int i = 0; i < spSet.GetLength(0); i++)	spSet[i] = null;
		}
	}

	// リトライボタン
	public class Graphic_Retry : IDisposable
	{
		/// <summary>
		/// Same layout and behaviour as the return button, loaded from a different file.
		/// </summary>
		SpriteSet[] spSet;
		LoadFile	load;
		bool		flag;
		bool		state;

		public Graphic_Retry()
		{
			spSet = new SpriteSet[2];
			load = new LoadFile("/Application/graphics/button/retry.png");
			flag = false;
			state = false;
		}

		public bool Load(bool mode)
		{
			if(!mode)
			{
				return load.LoadFlag;
			}
			
			if(!flag)
			{
				// 画像読み込み
				var img = new Image(load.GetBuffer());

				// テクスチャ読み込み
				for(int i = 0; i < 2; i++)
				{
					spSet[i] = new SpriteSet();
					spSet[i].SetImage(img, i*70, 0, 70, 70);
				}

				// 開放
				img.Dispose(); img = null;

				// フラグ設定
				flag = true;

				// ロード中宣言
				return false;
			}

			// ロード完了宣言
			return true;
		}

		// プロパティ
		public bool State
		{
			get{return state;}
			set{state = value;}
		}

		// 描画(添字, x座標, y座標)
		public void Draw(int index, int x, int y)
		{
			spSet[index].Draw(x, y);
		}

		// 描画(x座標,y座標)
		public void DrawBUT(int x, int y)
		{
			if(state)
			{
				spSet[1].Draw(x, y, 0.6f);
			}
			else
			{
				spSet[0].Draw(x, y);
			}
		}

		// 破棄
		public void Dispose()
		{
			load.Dispose(); load = null;
			for(int i = 0; i < spSet.GetLength(0); i++)	spSet[i].Dispose();
			for(int i = 0; i < spSet.GetLength(0); i++)	spSet[i] = null;
		}
	}

	// コラボ
	public class Graphic_Collabo : IDisposable
	{
		SpriteSet[]	spSet;
		/// <summary>
		/// One file per picture, in the order of the Collabo_Pattern values used to index spSet.
		/// </summary>
		LoadFile[]	load;
		bool		flag;

		public Graphic_Collabo()
		{
			spSet = new SpriteSet[8];
			load  = new LoadFile[8];

			load[0] = new LoadFile("/Application/graphics/collabo/collabo1.png");
			load[1] = new LoadFile("/Application/graphics/collabo/collabo2.png");
			load[2] = new LoadFile("/Application/graphics/collabo/collabo3.png");
			load[3] = new LoadFile("/Application/graphics/collabo/collabo4.png");
			load[4] = new LoadFile("/Application/graphics/collabo/collabo5.png");
			load[5] = new LoadFile("/Application/graphics/collabo/collabo6.png");
			load[6] = new LoadFile("/Application/graphics/collabo/collabo7.png");
			load[7] = new LoadFile("/Application/graphics/collabo/collabo8.png");

			flag = false;
		}

		public bool Load(bool mode)
		{
			if(!mode)
			{
				// Starts true and ANDs every file's LoadFlag, so it reports ready only once all
				// eight reads are done.
				bool l = true;
				for(int i = 0; i < load.GetLength(0); i++)
				{
					l &= load[i].LoadFlag;
				}
				return l;
			}
			
			if(!flag)
			{
				// スプライト設定
				for(int i = 0; i < 8; i++)
				{
					spSet[i] = new SpriteSet();
					spSet[i].Set(new Texture2D(load[i].GetBuffer(), false));
				}

				// フラグ設定
				flag = true;

				// ロード中宣言
				return false;
			}

			// ロード完了宣言
			return true;
		}

		// 描画
		public void Draw(Collabo_Pattern type, int x, int y, int angle, float sizeX, float sizeY)
		{
			// The pattern's integer value is the slot index, so it must lie between 0 and 7.
			spSet[(int)type].Draw(x, y, angle, sizeX, sizeY);
		}

		// 描画
		public void Draw(Collabo_Pattern type, int x, int y)
		{
			spSet[(int)type].Draw(x, y);
		}

		// 描画
		public void Draw(Collabo_Pattern type, int x, int y, float scale)
		{
			spSet[(int)type].Draw(x, y, scale);
		}

		// 破棄
		public void Dispose()
		{
			// Files are released first, then sprites, and then the slots of both arrays are
			// cleared.
			for(int i = 0; i < load.GetLength(0); i++)	load[i].Dispose();

			for(int i = 0; i < spSet.GetLength(0); i++)	spSet[i].Dispose();

			for(int i = 0; i < load.GetLength(0); i++)	load[i] = null;
			for(int i = 0; i < spSet.GetLength(0); i++)	spSet[i] = null;
		}
	}
}
