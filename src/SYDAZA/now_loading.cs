/*
 * These classes provide sprite sheets for digit glyphs, the "start" and "game over" letter
 * animations, the result panel, the Yes/No buttons, a blocking loading screen, and a
 * score-to-level table. Most graphic classes share one lifecycle. The constructor starts a
 * LoadFile, and the caller polls Load(false) until the loader's LoadFlag turns true. The caller
 * then calls Load(true), which builds the SpriteSet cells once and returns false on that call and
 * true afterwards. Drawing follows, and Dispose ends it. Now_Loading instead waits for its files
 * inside its constructor, and GameTension only turns a score into a level.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Rpg;

namespace SYDAZA 
{
	/// <summary>
	/// Nine digit glyphs, 1 to 9, cut from one vertical strip of 69x54 cells. Index number-1
	/// selects the glyph.
	/// </summary>
	public class Graphic_number_1to9 : IDisposable
	{
		private Sub.SpriteSet[] spSet;
		private LoadFile load;
		private bool flag;

		public Graphic_number_1to9()
		{
			spSet = new Sub.SpriteSet[9];
			load = new LoadFile("/Application/graphics/numbers/color_1to9.png");
			flag = false;
		}

		/// <summary>
		/// With mode false, returns the loader's LoadFlag. With mode true, the first call cuts the
		/// cells and returns false, and every later call returns true without reloading, so flag
		/// guards against building the sprites twice.
		/// </summary>
		public bool Load(bool mode)
		{
			if(mode == false) {
				return load.LoadFlag;
			} else {
				if(flag == false) {
					// The image exists only while the cells are cut and is disposed at the end;
					// only the SpriteSet cells are kept.
					Sce.PlayStation.Core.Imaging.Image tetureImage = new Sce.PlayStation.Core.Imaging.Image(load.GetBuffer());
					for(int i=0; i<9; i++) {
						spSet[8-i] = new Sub.SpriteSet();
						// The strip is stored bottom-up. i=0 takes the rectangle at y=0 into
						// spSet[8], which is drawn for number 9. i=8 takes y=432 into spSet[0],
						// which is drawn for number 1.
						spSet[8-i].SetImage(tetureImage, 0, 54*i, 69, 54);
					}
					flag = true;
					tetureImage.Dispose();
					tetureImage = null;
					return false;
				} else {
					return true;
				}
			}
		}

		public void Draw(int number, int x, int y)
		{
			// Numbers outside 1..9 (0, 10, negatives) fall back to index 3, so they show the glyph
			// for 4.
			int num = ((number>=1) && (number<=9)) ? number- 1 : 3;
			spSet[num].Draw(x, y);
		}

		/// <summary>
		/// Disposes all nine cells, so it expects Load(true) to have created them first.
		/// </summary>
		public void Dispose()
		{
			load.Dispose();
			load = null;
			for(int i=0; i<9; i++) spSet[i].Dispose();
			for(int i=0; i<9; i++) spSet[i] = null;
		}

		/// <summary>
		/// Exposes the loader; assigning replaces it, and Dispose then disposes whatever loader is
		/// held.
		/// </summary>
		public LoadFile Loaded {
			get { return load; }
			set { load = value; }
		}
	}

    /// <summary>
    /// Ten digit glyphs, 0 to 9, cut from a vertical strip of 45x30 cells. It also holds a
    /// counting-up display value (swingNumber) that moves toward a target one step per call.
    /// </summary>
    public class Graphic_number_0to9 : IDisposable
	{
        private const int length = 8;

        private Sub.SpriteSet[] spSet;
        private LoadFile load;
        private bool flag;
        /// <summary>
        /// Value currently shown by DrawSwing; it trails the real number set through
        /// SwingNumberSet.
        /// </summary>
        private int swingNumber;
        /// <summary>
        /// Leftward pixel offset for DrawSwing; it restarts at 10 and shrinks by one per
        /// SwingNumberSet call.
        /// </summary>
        private int swingX;

        public Graphic_number_0to9()
		{
            spSet = new Sub.SpriteSet[10];
            load = new LoadFile("/Application/graphics/numbers/red_0to9.png");
            flag = false;
            swingNumber = 0;
            swingX = 0;
		}

		public bool Load(bool mode)
		{
			if(mode == false) {
				return load.LoadFlag;
			} else {
				if(flag == false) {
					Sce.PlayStation.Core.Imaging.Image tetureImage = new Sce.PlayStation.Core.Imaging.Image(load.GetBuffer());
					for(int i=0; i<=9; i++) {
						spSet[9-i] = new Sub.SpriteSet();
						// Stored in reverse as in Graphic_number_1to9: i=0 (y=0) goes to spSet[9]
						// and i=9 (y=270) to spSet[0], so the index equals the digit.
						spSet[9-i].SetImage(tetureImage, 0, 30*i, 45, 30);
					}
					flag = true;
					tetureImage.Dispose();
					tetureImage = null;
					return false;
				} else {
					return true;
				}
			}
		}

        public void Draw(int num, int x, int y)
        {
            // Any value outside 0..9 draws nothing.
            if (num >= 0 && num <= 9)
            {
                spSet[num].Draw(x,y );
            }
        }

        /// <summary>
        /// Digits are drawn least significant first, each 25 px further down in y. For 305 it draws
        /// 5 at y, 0 at y+25 and 3 at y+50. Zero or a negative point skips the loop and draws a
        /// single 0.
        /// </summary>
        public void DrawPoint(int point, int x, int y)
        {
            int result;
            int repeat = 0;
            while (point > 0)
            {
                result = point % 10;
                point /= 10;
                Draw(result, x, y + repeat * 25);
                repeat++;
            }
            if (repeat == 0)
            {
                Draw(0, x, y);
            }
        }

        public void DrawSwing(int x, int y)
        {
            // Draws the trailing value shifted left by the current swingX.
            DrawPoint(swingNumber, x - swingX, y);
        }

        /// <summary>
        /// Call once per frame with the real value. A gap over 100 is first cut to 100, then the
        /// shown value rises by one per call until it is within one, and then it snaps to num. A
        /// num below the shown value also snaps at once. Trace: shown 0, num 250 gives 150 then
        /// 151, with swingX set to 10 and lowered to 9.
        /// </summary>
        public void SwingNumberSet(int num)
        {
            if (num - swingNumber > 100) swingNumber = num - 100;
            if (num > swingNumber + 1)
            {
                swingNumber++;
                // swingX is refilled to 10 only once it has run down to 0, so during a long count
                // it falls 9..0 and restarts, giving a repeating jolt.
                swingX = (swingX == 0) ? 10 : swingX;
            }
            else
            {
                swingNumber = num;
            }
            // The decrement runs on every call, so swingX settles at 0 once counting stops.
            swingX = (swingX > 0) ? swingX - 1 : swingX;
        }

        /// <summary>
        /// Remaining gap between num and the shown value. It is 0 once the count has caught up with
        /// a num already passed to SwingNumberSet.
        /// </summary>
        public int Swing(int num)
        {
            return num - swingNumber;
        }

		public void Dispose()
		{
			load.Dispose();
			load = null;
            for (int i = 0; i < 10; i++) spSet[i].Dispose();
            for (int i = 0; i < 10; i++) spSet[i] = null;
		}

		public LoadFile Loaded {
			get { return load; }
			set { load = value; }
		}
	}
	
	/// <summary>
	/// Seven letter sprites slide in from above and below, then spin together. Anime advances one
	/// frame per call, and Draw_GameStart renders the current state.
	/// </summary>
	public class Graphic_Start : IDisposable
	{
		/// <summary>
		/// Pixels moved per Anime call.
		/// </summary>
		private const int speed = 12;
		private Sub.SpriteSet[] spSet;
        private LoadFile load;
		private bool flag;
		private int time;
		/// <summary>
		/// Current letter positions; target holds their resting positions, with the same index per
		/// letter.
		/// </summary>
		private Sub.POSITION[] moji;
		private Sub.POSITION[] target;
		/// <summary>
		/// Per-letter "arrived" marks, cleared by init.
		/// </summary>
		private bool[] mojiFlag;
		private int angle;

		public Graphic_Start()
		{
			spSet = new Sub.SpriteSet[6];
			load = new LoadFile("/Application/graphics/effect/start.png");
			flag = false;
			moji = new Sub.POSITION[7];
			for(int i=0; i<moji.GetLength(0); i++) moji[i] = new Sub.POSITION();
			target = new Sub.POSITION[7];
			for(int i=0; i<target.GetLength(0); i++) target[i] = new Sub.POSITION();
			mojiFlag = new bool[7];
			init();
		}
		
		public void init()
		{
			// Letters 0-2 start above the screen in column x=300 and fall; letters 3-6 start below
			// it in column x=450 and rise. Each column is 115 px apart, the cell size. Every top
			// letter travels 444 px and every bottom one 502 px.
			moji[0].X = 300; moji[1].X = 300; moji[2].X = 300; moji[3].X = 450;
			moji[4].X = 450; moji[5].X = 450; moji[6].X = 450;
			moji[0].Y = -115; moji[1].Y = -230; moji[2].Y = -345; moji[3].Y = 889;
			moji[4].Y = 774; moji[5].Y = 659; moji[6].Y = 544;
			target[0].X = 300; target[1].X = 300; target[2].X = 300; target[3].X = 450;
			target[4].X = 450; target[5].X = 450; target[6].X = 450;
			target[0].Y = 329; target[1].Y = 214; target[2].Y = 99; target[3].Y = 387;
			target[4].Y = 272; target[5].Y = 157; target[6].Y = 42;
			for(int i=0; i<mojiFlag.GetLength(0); i++) mojiFlag[i] = false;
			angle = 0;
		}

		public bool Load(bool mode)
		{
			if(mode == false) {
				return load.LoadFlag;
			} else {
				if(flag == false) {
					Sce.PlayStation.Core.Imaging.Image tetureImage = new Sce.PlayStation.Core.Imaging.Image(load.GetBuffer());
					// Six 115x115 cells laid side by side along x.
					for(int i=0; i<6; i++) {
						spSet[i] = new Sub.SpriteSet();
						spSet[i].SetImage(tetureImage, 115*i, 0, 115, 115);
					}
					flag = true;
					tetureImage.Dispose();
					tetureImage = null;
					return false;
				} else {
					return true;
				}
			}
		}

		public int Time {
			get { return time; }
			set { time = value; }
		}
		
		public void Draw(int index, int x, int y, int ang)
		{
			spSet[index].Draw(x, y, ang);
		}
		
		/// <summary>
		/// Seven letters come from six cells: cell 1 is used for both letter 1 and letter 5. All
		/// use the same angle, offset by 270.
		/// </summary>
		public void Draw_GameStart()
		{
			Draw(0, moji[0].X, moji[0].Y, angle + 270);
			Draw(1, moji[1].X, moji[1].Y, angle + 270);
			Draw(2, moji[2].X, moji[2].Y, angle + 270);
			Draw(3, moji[3].X, moji[3].Y, angle + 270);
			Draw(4, moji[4].X, moji[4].Y, angle + 270);
			Draw(1, moji[5].X, moji[5].Y, angle + 270);
			Draw(5, moji[6].X, moji[6].Y, angle + 270);
		}
		
		/// <summary>
		/// Returns true only when the whole animation is done. Top letters move 12 px down per call
		/// and clamp on their target; 444 px takes 37 calls. Bottom letters begin rising in the
		/// same call the last top letter lands and need 42 calls for 502 px.
		/// </summary>
		public bool Anime()
		{
			bool flag = true;
			for(int i=0; i<7; i++) {
				// Reads each mark before this call's move, so the call that lands the last letter
				// still returns false.
				flag &= mojiFlag[i];
				if(mojiFlag[i] == false) {
					if((i>=0) && (i<3)) {
						if(moji[i].Y + speed >= target[i].Y) {
							moji[i].Y = target[i].Y;
							mojiFlag[i] = true;
						} else {
							moji[i].Y += speed;
						}
					}
					if((mojiFlag[0] == true) && (mojiFlag[1] == true) && (mojiFlag[2] == true) && 
					   (i>=3) && (i<7)) {
						if(moji[i].Y - speed <= target[i].Y) {
							moji[i].Y = target[i].Y;
							mojiFlag[i] = true;
						} else {
							moji[i].Y -= speed;
						}
					}
				}
			}
			// Once all letters are in place, angle grows by 24 per call while it is at most 720.
			// After 31 such calls it reaches 744, and only then does the method return true.
			if(flag == true) {
				if(angle <= 720) {
					angle += 24;
					flag = false;
				} else flag = true;
			}
			return flag;
		}

		/// <summary>
		/// Disposes every cell in spSet, so Load(true) must have run first.
		/// </summary>
		public void Dispose()
		{
			load.Dispose();
			load = null;
			for(int i =0; i<spSet.GetLength(0); i++) spSet[i].Dispose();
			for(int i =0; i<spSet.GetLength(0); i++) spSet[i] = null;
		}

		public LoadFile Loaded {
			get { return load; }
			set { load = value; }
		}
	}
	
	/// <summary>
	/// A loading screen that draws its own frames. Update pulses the bubble's scale and Render
	/// clears, draws and presents a full frame.
	/// </summary>
	public class Now_Loading : IDisposable
	{
		/// <summary>
		/// Top-left of the bubble when drawn at full size.
		/// </summary>
		private const int X = 777;
		private const int Y = 295;
		private GraphicsContext graphics;
		private Sub.SpriteSet sprTelop;
		private Sub.SpriteSet sprBubble;
		private float size;
		private float step;
		private Sub.POSITION pos;

		public Now_Loading(GraphicsContext gr)
		{
			graphics = gr;
			
            LoadFile telop = new LoadFile("/Application/graphics/effect/manager.png");
            LoadFile bubble = new LoadFile("/Application/graphics/effect/snot_bubble.png");
			while((telop.LoadFlag == false) || (bubble.LoadFlag == false));
			sprTelop = new Sub.SpriteSet();
			// Textures are made straight from the buffers, and the LoadFile objects are disposed
			// once both are built.
			sprTelop.Set(new Texture2D(telop.GetBuffer(), false));
			sprBubble = new Sub.SpriteSet();
			sprBubble.Set(new Texture2D(bubble.GetBuffer(), false));
			telop.Dispose();
			bubble.Dispose();
            
			Init();
		}
		
		public void Init()
		{
			pos = new Sub.POSITION(X, Y);
			size = 0.5f;
			// 1/128 per Update, so a swing between 0.5 and 1.0 takes 64 calls.
			step = 0.0078125f;
		}
		
		public void Update()
		{
			size += step;
			// The sign flips when size reaches either end. Because 1/128 steps are exact in float,
			// size lands on 1.0 and 0.5 exactly.
			if((size >= 1.0f) || (size <= 0.5f)) step *= -1.0f;
			
			// Offsets by half the shrunk width and height so the bubble stays centred on its
			// full-size box. A 200 px wide bubble at size 0.5 sits at X = 777 + 50.
			pos.X = X + (int)(sprBubble.Width * (1.0f - size)/2.0f);
			pos.Y = Y + (int)(sprBubble.Height * (1.0f - size)/2.0f);
		}
		
		/// <summary>
		/// Presents the frame itself with SwapBuffers, so it stands in for the normal render pass
		/// while loading.
		/// </summary>
		public void Render()
		{
			graphics.SetClearColor(34, 98, 61, 255);
			graphics.Clear();
			Rpg.Draw2D.AutoClearTexts();
			sprTelop.Draw(794, 0);
			sprBubble.Draw(pos.X, pos.Y, size);
			graphics.SwapBuffers();
		}
		
		public void Dispose()
		{
			sprTelop.Dispose();
			sprBubble.Dispose();
			sprTelop = null;
			sprBubble = null;
		}
	}
	 
	/// <summary>
	/// Same letter animation as Graphic_Start, but with five cells. Draw_GameOver reuses cell 4
	/// for letters 1, 4 and 6.
	/// </summary>
	public class Graphic_GameOver : IDisposable
	{
		/// <summary>
		/// Pixels moved per Anime call, as in Graphic_Start.
		/// </summary>
		private const int speed = 12;
		private Sub.SpriteSet[] spSet;
		private LoadFile load;
		private bool flag;
		private int time;
		private Sub.POSITION[] moji;
		private Sub.POSITION[] target;
		private bool[] mojiFlag;
		private int angle;

		public Graphic_GameOver()
		{
			spSet = new Sub.SpriteSet[5];
			load = new LoadFile("/Application/graphics/effect/over.png");
			flag = false;
			moji = new Sub.POSITION[7];
			for(int i=0; i<moji.GetLength(0); i++) moji[i] = new Sub.POSITION();
			target = new Sub.POSITION[7];
			for(int i=0; i<target.GetLength(0); i++) target[i] = new Sub.POSITION();
			mojiFlag = new bool[7];
			init();
		}
		
		public void init()
		{
			moji[0].X = 300; moji[1].X = 300; moji[2].X = 300; moji[3].X = 450;
			moji[4].X = 450; moji[5].X = 450; moji[6].X = 450;
			moji[0].Y = -115; moji[1].Y = -230; moji[2].Y = -345; moji[3].Y = 889;
			moji[4].Y = 774; moji[5].Y = 659; moji[6].Y = 544;
			target[0].X = 300; target[1].X = 300; target[2].X = 300; target[3].X = 450;
			target[4].X = 450; target[5].X = 450; target[6].X = 450;
			target[0].Y = 329; target[1].Y = 214; target[2].Y = 99; target[3].Y = 387;
			target[4].Y = 272; target[5].Y = 157; target[6].Y = 42;
			for(int i=0; i<mojiFlag.GetLength(0); i++) mojiFlag[i] = false;
			angle = 0;
		}

		public bool Load(bool mode)
		{
			if(mode == false) {
				return load.LoadFlag;
			} else {
				if(flag == false) {
					Sce.PlayStation.Core.Imaging.Image tetureImage = new Sce.PlayStation.Core.Imaging.Image(load.GetBuffer());
					// Five 115x115 cells side by side along x.
					for(int i=0; i<5; i++) {
						spSet[i] = new Sub.SpriteSet();
						spSet[i].SetImage(tetureImage, 115*i, 0, 115, 115);
					}
					flag = true;
					tetureImage.Dispose();
					tetureImage = null;
					return false;
				} else {
					return true;
				}
			}
		}

		public int Time {
			get { return time; }
			set { time = value; }
		}
		
		public void Draw(int index, int x, int y, int ang)
		{
			spSet[index].Draw(x, y, ang);
		}
		
		public void Draw_GameOver()
		{
			Draw(0, moji[0].X, moji[0].Y, angle + 270);
			Draw(4, moji[1].X, moji[1].Y, angle + 270);
			Draw(1, moji[2].X, moji[2].Y, angle + 270);
			Draw(2, moji[3].X, moji[3].Y, angle + 270);
			Draw(4, moji[4].X, moji[4].Y, angle + 270);
			Draw(3, moji[5].X, moji[5].Y, angle + 270);
			Draw(4, moji[6].X, moji[6].Y, angle + 270);
		}
		
		/// <summary>
		/// Same timing as Graphic_Start.Anime: letters 0-2 fall, then 3-6 rise, then angle spins in
		/// steps of 24 past 720 before true is returned.
		/// </summary>
		public bool Anime()
		{
			bool flag = true;
			for(int i=0; i<7; i++) {
				flag &= mojiFlag[i];
				if(mojiFlag[i] == false) {
					if((i>=0) && (i<3)) {
						if(moji[i].Y + speed >= target[i].Y) {
							moji[i].Y = target[i].Y;
							mojiFlag[i] = true;
						} else {
							moji[i].Y += speed;
						}
					}
					if((mojiFlag[0] == true) && (mojiFlag[1] == true) && (mojiFlag[2] == true) && 
					   (i>=3) && (i<7)) {
						if(moji[i].Y - speed <= target[i].Y) {
							moji[i].Y = target[i].Y;
							mojiFlag[i] = true;
						} else {
							moji[i].Y -= speed;
						}
					}
				}
			}
			if(flag == true) {
				if(angle <= 720) {
					angle += 24;
					flag = false;
				} else flag = true;
			}
			return flag;
		}

		/// <summary>
		/// Disposes every cell in spSet, so Load(true) must have run first.
		/// </summary>
		public void Dispose()
		{
			load.Dispose();
			load = null;
			for(int i =0; i<spSet.GetLength(0); i++) spSet[i].Dispose();
			for(int i =0; i<spSet.GetLength(0); i++) spSet[i] = null;
		}

		public LoadFile Loaded {
			get { return load; }
			set { load = value; }
		}
	}
	
	/// <summary>
	/// One full-image sprite for the result panel, built as a Texture2D from the loader buffer
	/// without cutting cells.
	/// </summary>
	public class Graphic_Result : IDisposable
	{
		private Sub.SpriteSet spSet;
		private LoadFile load;
		private bool flag;

		public Graphic_Result()
		{
			load = new LoadFile("/Application/graphics/puzzle/result.png");
			flag = false;
		}

		/// <summary>
		/// Same contract as the other Load methods: false polls LoadFlag, and true builds the
		/// sprite once.
		/// </summary>
		public bool Load(bool mode)
		{
			if(mode == false) {
				return load.LoadFlag;
			} else {
				if(flag == false) {
					spSet = new Sub.SpriteSet();
					spSet.Set(new Texture2D(load.GetBuffer(), false));
					flag = true;
					return false;
				} else {
					return true;
				}
			}
		}
		
		public void Draw(int x, int y)
		{
			spSet.Draw(x, y);
		}
		
		/// <summary>
		/// Draws the panel at the origin.
		/// </summary>
		public void Draw()
        {
			Draw(0, 0);
		}
		
		/// <summary>
		/// Disposes spSet, so Load(true) must have run first.
		/// </summary>
		public void Dispose()
		{
			load.Dispose();
			load = null;
			spSet.Dispose();
			spSet = null;
		}

		public LoadFile Loaded {
			get { return load; }
			set { load = value; }
		}
	}

    /// <summary>
    /// Two-state button whose 140x100 sheet holds two 70x100 cells side by side, selected by State.
    /// </summary>
    public class Graphic_Yes : IDisposable
    {
        private Sub.SpriteSet[] spSet;
        private LoadFile load;
        private bool flag;
        private bool state;

        public Graphic_Yes()
        {
            spSet = new Sub.SpriteSet[2];
            load = new LoadFile("/Application/graphics/button/Yes.png");
            flag = false;
            state = false;
        }

        public bool Load(bool mode)
        {
            if (mode == false)
            {
                return load.LoadFlag;
            }
            else
            {
                if (flag == false)
                {
                    Sce.PlayStation.Core.Imaging.Image tetureImage = new Sce.PlayStation.Core.Imaging.Image(load.GetBuffer());
                    for (int i = 0; i < 2; i++)
                    {
                        spSet[i] = new Sub.SpriteSet();
                        spSet[i].SetImage(tetureImage, i * 70, 0, 70, 100);
                    }
                    tetureImage.Dispose();
                    tetureImage = null;
                    flag = true;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool State {
            get { return state; }
            set { state = value; }
        }

        public void Draw(int index, int x, int y)
        {
            spSet[index].Draw(x, y);
        }

        /// <summary>
        /// With state true, it draws the second cell through the float overload, the same overload
        /// Now_Loading passes its scale to, with 0.6. Otherwise it draws the first cell plainly.
        /// </summary>
        public void DrawBUT(int x, int y)
        {
            if (state)
            {
                spSet[1].Draw(x, y, 0.6f);
            }
            else
            {
                spSet[0].Draw(x, y);
            }
        }

        public void Dispose()
        {
            load.Dispose();
            load = null;
            for (int i = 0; i < spSet.GetLength(0); i++) spSet[i].Dispose();
            for (int i = 0; i < spSet.GetLength(0); i++) spSet[i] = null;
        }
    }

    /// <summary>
    /// Same layout and behaviour as Graphic_Yes, using the No image.
    /// </summary>
    public class Graphic_No : IDisposable
    {
        private Sub.SpriteSet[] spSet;
        private LoadFile load;
        private bool flag;
        private bool state;

        public Graphic_No()
        {
            spSet = new Sub.SpriteSet[2];
            load = new LoadFile("/Application/graphics/button/No.png");
            flag = false;
            state = false;
        }

        public bool Load(bool mode)
        {
            if (mode == false)
            {
                return load.LoadFlag;
            }
            else
            {
                if (flag == false)
                {
                    Sce.PlayStation.Core.Imaging.Image tetureImage = new Sce.PlayStation.Core.Imaging.Image(load.GetBuffer());
                    for (int i = 0; i < 2; i++)
                    {
                        spSet[i] = new Sub.SpriteSet();
                        spSet[i].SetImage(tetureImage, i * 70, 0, 70, 100);
                    }
                    tetureImage.Dispose();
                    tetureImage = null;
                    flag = true;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool State
        {
            get { return state; }
            set { state = value; }
        }

        public void Draw(int index, int x, int y)
        {
            spSet[index].Draw(x, y);
        }

        /// <summary>
        /// With state true, draws cell 1 with 0.6 as the float argument; otherwise cell 0.
        /// </summary>
        public void DrawBUT(int x, int y)
        {
            if (state)
            {
                spSet[1].Draw(x, y, 0.6f);
            }
            else
            {
                spSet[0].Draw(x, y);
            }
        }

        public void Dispose()
        {
            load.Dispose();
            load = null;
            for (int i = 0; i < spSet.GetLength(0); i++) spSet[i].Dispose();
            for (int i = 0; i < spSet.GetLength(0); i++) spSet[i] = null;
        }
    }

    /// <summary>
    /// Maps a score to a level from 0 to 17 and exposes a per-level mass and a pattern count.
    /// </summary>
    public class GameTension
    {
        private const int STEP = 18;
        private int tension;
        /// <summary>
        /// Ascending score thresholds; mass holds the value reported for each level.
        /// </summary>
        private int[] border;
        private int[] mass;

        public GameTension()
        {
            border = new int[STEP];
            mass = new int[STEP];
            tension = 0;
            border[0] = 15000; mass[0] = 100;
            border[1] = 60000; mass[1] = 100;
            border[2] = 90000; mass[2] = 120;
            border[3] = 120000; mass[3] = 140;
            border[4] = 150000; mass[4] = 160;
            border[5] = 180000; mass[5] = 180;
            border[6] = 210000; mass[6] = 200;
            border[7] = 240000; mass[7] = 220;
            border[8] = 270000; mass[8] = 240;
            border[9] = 300000; mass[9] = 260;
            border[10] = 330000; mass[10] = 270;
            border[11] = 360000; mass[11] = 280;
            border[12] = 390000; mass[12] = 290;
            border[13] = 420000; mass[13] = 300;
            border[14] = 450000; mass[14] = 310;
            border[15] = 480000; mass[15] = 320;
            border[16] = 510000; mass[16] = 330;
            border[17] = 540000; mass[17] = 340;
        }

        public int Tension {
            get { return tension; }
        }

        public int Mass {
            get { return mass[tension]; }
        }

        /// <summary>
        /// Levels 0 and 1 give 5, and every higher level gives 6.
        /// </summary>
        public int Pattern()
        {
            if (tension == 0) return 5; else return ((tension == 1) ? 5 : 6);
        }

        /// <summary>
        /// Scans thresholds from the highest down; the first one the score meets sets the level to
        /// i+1. A score of 100000 fails 120000, meets border[2]=90000 and gives level 3, with mass
        /// 140. Below 15000 no threshold matches and the level is left as it was. Returns true only
        /// when the level changes.
        /// </summary>
        public bool Update(int score)
        {
            int num = tension;

            for (int i = STEP - 1; i >= 0; i--)
            {
                if (score >= border[i])
                {
                    // border[17] gives the top level, 17, as border[16] does, so mass[tension]
                    // stays in range and the level does not change again.
                    num = (i + 1 < STEP) ? i + 1 : STEP - 1;
                    break;
                }
            }
            if (tension != num)
            {
                tension = num;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
