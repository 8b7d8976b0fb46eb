/*
 * Runs one screen of a sliding-panel puzzle as a per-frame state machine. Ran dispatches on dState
 * through asset loading, board setup, a start animation, play, panel motion, collabo input and
 * animation, pause, time over and results; each state's Update picks the next state and a sound
 * id, and its Render draws and swaps the frame. The board is a static 8 by 6 grid of PazzlePanel
 * shared by static helpers. A tap on a cell in the empty cell's row or column slides the panels
 * between them, lines of four or more equal panels are flagged and then shifted and refilled from
 * the left, and the offsets these moves set are eased back to zero before play continues.
 * TimerCount turns real milliseconds from a shared Stopwatch into 14 ms ticks of the game timer,
 * and results go through two save objects whose completion is polled before the screen is left.
 */
using System;
using System.Diagnostics;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sub;

namespace Sub
{
	public class Puzzle02 : System.IDisposable
	{
		protected Sce.PlayStation.Core.Graphics.GraphicsContext graphics;
		private const int	over_long = 3;
		private const int	over_collabo = 1;
		
		/// <summary>
		/// Board dimensions. field is allocated at this size, and B_LOAD copies them into lengthX
		/// and lengthY, which every loop uses as bounds.
		/// </summary>
		protected const int	MaxLengthX = 8;
		protected const int	MaxLengthY = 6;
		/// <summary>
		/// With 80-pixel cells the board covers x 160 to 800 and y 32 to 512, the same range
		/// FieldPosition accepts.
		/// </summary>
		protected const int	field_posX = 160; //盤面の基準位置　中心
		protected const int	field_posY = 32;
		
		/// <summary>
		/// Sound 26 is chosen whenever num0to9.Swing(score) modulo 8 equals 1; each Update method
		/// repeats that check.
		/// </summary>
		protected const int SE_SPAN = 8;
		/// <summary>
		/// Static, so every instance and every static helper works on the same board, indexed
		/// [column x, row y].
		/// </summary>
		protected static PazzlePanel[,] field;
		protected static int lengthX;
		protected static int lengthY;

		/// <summary>
		/// Selects the branch Ran runs on each call; most Update methods assign it directly.
		/// </summary>
		protected DRAW_STATE dState;

		/// <summary>
		/// Created in B_LOAD, so any input method used before that state has run sees null.
		/// </summary>
		protected static InputTouch touch;
		//各パラメータ
		protected static Score_Control score;
		protected SYDAZA.Graphic_Panel panel;
		protected SYDAZA.Graphic_Background mainBack;
		protected SYDAZA.Graphic_Time time;
		protected SYDAZA.Graphic_Collabo collabo;
		protected SYDAZA.Graphic_number_1to9 num1to9;
		protected SYDAZA.Graphic_number_0to9 num0to9;
		protected SYDAZA.Graphic_Start startGra;
		protected SYDAZA.Graphic_Result resultGra;
		protected SYDAZA.Graphic_Retry retryBUT;
		protected SYDAZA.Graphic_Return returnBUT;
		protected SYDAZA.Graphic_PlayBUT play;
		protected SYDAZA.Graphic_PauseBUT pause;
		protected SYDAZA.Graphic_strPlay strPlay;
		protected SYDAZA.Graphic_strRetry strRetry;
		protected SYDAZA.Graphic_gotoTitle gotoTitle;
		protected SYDAZA.Graphic_PauseBack pauseBack;
		protected SYDAZA.Graphic_Yes yesBUT;
		protected SYDAZA.Graphic_No noBUT;
		protected SYDAZA.Graphic_mes mesBox;
		protected SYDAZA.Graphic_clockIcn clockIco;
		protected SYDAZA.Graphic_plus plus;
		protected SYDAZA.Graphic_cancelBUT cancel;
		protected SYDAZA.Graphic_GameOver overGra;
		/// <summary>
		/// Static and restarted by every TimerCount call, so it measures only the gap since the
		/// previous call.
		/// </summary>
		static protected Stopwatch stopwatch;
		/// <summary>
		/// Constructed with 9*60*1000 = 540000. Mass starts at 100 and is replaced by gameTens.Mass
		/// as the score rises.
		/// </summary>
		protected Time_system timer;
		protected Collabo_system CRC;
		/// <summary>
		/// Recreated in B_LOAD. Its Pattern() value is the exclusive upper bound for random panel
		/// types.
		/// </summary>
		static protected SYDAZA.GameTension gameTens;
		/// <summary>
		/// 0 shows the pause menu; 5 or 7 marks a pending confirmation for retry or title, and a
		/// yes answer shifts it right by one into POSE_Update's return value 2 or 3.
		/// </summary>
		static protected int mesTarget;
		//スコアセーブ
		protected SYDAZA.SaveAllCount_collabo2 saveCollabo;
		protected SYDAZA.SaveHighScore2 saveHigh;
		//サウンド効果
		protected int se;

		public Puzzle02 (Sce.PlayStation.Core.Graphics.GraphicsContext gra,
		                 SYDAZA.Graphic_Panel gp,
		                 SYDAZA.Graphic_Collabo gc,
		                 SYDAZA.Graphic_Retry retryG,
		                 SYDAZA.Graphic_Return returnG,
		                 SYDAZA.Graphic_Yes yesG,
		                 SYDAZA.Graphic_No noG)
		{
			graphics = gra;
			// Every construction replaces the shared static board with SPACE panels, so the render
			// and search helpers never see null cells even before FieldSet runs.
			field = new PazzlePanel[MaxLengthX,MaxLengthY];
			for(int i=0;i<MaxLengthX;i++){
				for(int j=0;j<MaxLengthY;j++){
					field[i,j] = new PazzlePanel(SYDAZA.PANEL.SPACE);
				}
			}
			panel = gp;
			collabo=gc;
			retryBUT=retryG;
			returnBUT=returnG;
			yesBUT=yesG;
			noBUT=noG;
			// Starts in G_LOAD so the first Ran calls load assets and save data.
			dState = DRAW_STATE.G_LOAD;
			mesTarget=0;
			mainBack=new SYDAZA.Graphic_Background();
			time = new SYDAZA.Graphic_Time();
			num1to9=new SYDAZA.Graphic_number_1to9();
			num0to9=new SYDAZA.Graphic_number_0to9();
			startGra=new SYDAZA.Graphic_Start();
			resultGra=new SYDAZA.Graphic_Result();
			play=new SYDAZA.Graphic_PlayBUT();
			pause=new SYDAZA.Graphic_PauseBUT();
			strPlay=new SYDAZA.Graphic_strPlay();
			strRetry=new SYDAZA.Graphic_strRetry();
			gotoTitle=new SYDAZA.Graphic_gotoTitle();
			pauseBack=new SYDAZA.Graphic_PauseBack();
			mesBox=new SYDAZA.Graphic_mes();
			clockIco=new SYDAZA.Graphic_clockIcn();
			plus=new SYDAZA.Graphic_plus();
			cancel=new SYDAZA.Graphic_cancelBUT();
			overGra=new SYDAZA.Graphic_GameOver();
			stopwatch=new Stopwatch();
			timer = new Time_system(9*60*1000);
			timer.Mass = 100;
			CRC = new Collabo_system();
			gameTens=new SYDAZA.GameTension();
			saveCollabo=new SYDAZA.SaveAllCount_collabo2();
			saveHigh = new SYDAZA.SaveHighScore2();
		}

		/// <summary>
		/// Called once per frame: copies the caller's sound id into se, runs exactly one state and
		/// writes se back through the ref parameter. Returns -1 while loading or waiting for saves,
		/// 14 during the start and time-over animations and after a result choice, 12 when a timer
		/// Draw call sets its flag, 10 on the frame the game-over animation ends, 13 when a retry
		/// begins, 16 while the pause menu is idle, 1 when leaving to the title, and 0 otherwise.
		/// </summary>
		public int Ran(ref int sePlay){
			int retval = 0;
			se = sePlay;
			// Outside the three live states TimerCount still resets the stopwatch, using a mode
			// that counts nothing, so time spent paused or animating is discarded instead of being
			// added to the clock on the next play frame.
			if(dState != DRAW_STATE.GAME &&
			   dState != DRAW_STATE.GAME_MOTION &&
			   dState != DRAW_STATE.COLLABO_IN
			   )TimerCount(TIMER_MODE.NOT);
			switch(dState){
			// Each asset is loaded with false and then with true. The first call that returns
			// false ends the frame with -1, and the whole chain reruns from the first asset on the
			// next call.
			case DRAW_STATE.G_LOAD://graphic load
				retval = -1;
				if(time.Load(false) == false) break;
				if(mainBack.Load(false) == false) break;
				if(num1to9.Load(false) == false) break;
				if(num0to9.Load(false) == false) break;
				if(startGra.Load(false) == false) break;
				if(resultGra.Load(false) == false) break;
				if(play.Load(false) == false) break;
				if(pause.Load(false) == false) break;
				if(strPlay.Load(false) == false) break;
				if(strRetry.Load(false) == false) break;
				if(gotoTitle.Load(false) == false) break;
				if(pauseBack.Load(false) == false) break;
				if(mesBox.Load(false) == false) break;
				if(clockIco.Load(false) == false) break;
				if(plus.Load(false) == false) break;
				if(cancel.Load(false) == false) break;
				if(overGra.Load(false) == false) break;
				if(saveCollabo.LoadData()==false) break;
				if(saveHigh.LoadData()==false) break;

				if(time.Load(true) == false) break;
				if(mainBack.Load(true) == false) break;
				if(num1to9.Load(true) == false) break;
				if(num0to9.Load(true) == false) break;
				if(startGra.Load(true) == false) break;
				if(resultGra.Load(true) == false) break;
				if(play.Load(true) == false) break;
				if(pause.Load(true) == false) break;
				if(strPlay.Load(true) == false) break;
				if(strRetry.Load(true) == false) break;
				if(gotoTitle.Load(true) == false) break;
				if(pauseBack.Load(true) == false) break;
				if(mesBox.Load(true) == false) break;
				if(clockIco.Load(true) == false) break;
				if(plus.Load(true) == false) break;
				if(cancel.Load(true) == false) break;
				if(overGra.Load(true) == false) break;
				// Reached only after every load call and both save-data loads returned true.
				dState = DRAW_STATE.B_LOAD;
				break;
			//基本設定
			case DRAW_STATE.B_LOAD:
				// Also entered from the pause menu's retry and from NEXT_TRY, so this resets
				// everything a new round needs: score, input, tension, collabo state, board and
				// timer.
				score = new Score_Control();
				touch = new InputTouch();
				gameTens=new SYDAZA.GameTension();
				CRC.init(true);
				lengthX = MaxLengthX;
				lengthY = MaxLengthY;
				startGra.init();
				overGra.init();
				FieldSet(true, gameTens.Pattern());
				timer.Elapse = 0;
				timer.Mass = 100;
				Random rand = new Random();
				// Next(2) yields 0 or 1, so the start sound is 14 or 15.
				se = 14 + rand.Next(2);
				dState = DRAW_STATE.START;
				break;
			//スタートアニメーション
			case DRAW_STATE.START:
				// The stopwatch starts only when the start animation finishes, so the clock begins
				// on the first GAME frame.
				if(START_Update() == true) {
					dState = DRAW_STATE.GAME;
					stopwatch.Start();
				}
				START_Render();
				retval = 14;
				break;
			case DRAW_STATE.GAME://接続方法の入力受付
				GAME_Update();
				if(GAME_Render() == true) retval = 12;
				break;
			case DRAW_STATE.GAME_MOTION:
				// Once every panel offset has eased to zero, panels are dropped and refilled. Both
				// calls run each frame because &= does not short-circuit, and play resumes only
				// when neither had work left.
				if(GAME_MOTION_Update() == true){
					bool done = FieldFall();
					done &= FieldNewPanel();
					if(done==true) dState = DRAW_STATE.GAME;
				}
				if(GAME_Render() == true) retval = 12;
				break;
			case DRAW_STATE.COLLABO_IN:
				// COLLABO_IN_Update returns true either when the time limit is hit (Time ==
				// Time_Limit, leading to COLLABO_BAD) or earlier when CRC.Input returns true
				// (Time < Time_Limit, leading to COLLABO_SUCC).
				if(COLLABO_IN_Update() == true) dState = CRC.Time < CRC.Time_Limit ? DRAW_STATE.COLLABO_SUCC : DRAW_STATE.COLLABO_BAD;
				if(COLLABO_IN_Render() == true) retval = 12;
				break;
			// Runs for one frame: applies the failure result, reinitialises the collabo state and
			// lets GAME_MOTION settle the board.
			case DRAW_STATE.COLLABO_BAD:
				COLLABO_BAD_Update();
				CRC.init(false);
				dState = DRAW_STATE.GAME_MOTION;
				break;
			case DRAW_STATE.COLLABO_SUCC:
				COLLABO_SUCC_Update();
				dState = DRAW_STATE.COLLABO_ANIME;
				break;
			case DRAW_STATE.COLLABO_ANIME:
				// COLLABO_ANIMA_Update returns 1 while panels still move, 2 once they have dropped
				// and refilled, and 3 when the collabo animation is also done; the overlay graphic
				// is drawn only for 2 and 3.
				int anime_ret = COLLABO_ANIMA_Update();
				if(anime_ret == 3) dState = DRAW_STATE.COLLABO_COMBO;
				COLLABO_ANIME_Render(anime_ret == 1 ? false : true);
				break;
			// A further collabo on the refilled board chains straight back into input; otherwise
			// play resumes.
			case DRAW_STATE.COLLABO_COMBO:
				if(COLLABO_COMBO_Update() == true){
					dState = DRAW_STATE.COLLABO_IN;
				}else{
					dState = DRAW_STATE.GAME;
				}
				
				break;
			// Returns 14 until the game-over animation ends. On that frame it returns 10 and stops
			// and zeroes the stopwatch.
			case DRAW_STATE.TIME_OVER:
				retval = 14;
				if(overGra.Anime()==true){
					dState=DRAW_STATE.RESULT;
					retval=10;
					stopwatch.Stop();
					stopwatch.Reset();
				}
				TIME_OVER_Render();
				break;
			// Retry (1) and title (2) both record the high score and the per-pattern collabo
			// counts before moving to a state that waits for the saves.
			case DRAW_STATE.RESULT:
				int ret = RESULT_Update();
				if(ret==1){
					dState = DRAW_STATE.NEXT_TRY;
					saveHigh.Update(score.Score);
					saveHigh.SaveScore();
					saveCollabo.Count(MazeCounts());
					saveCollabo.SaveCollabo();
					retval = 14;
				}else if(ret==2){
					retval = 14;
					dState = DRAW_STATE.NEXT_TITLE;
					saveHigh.Update(score.Score);
					saveHigh.SaveScore();
					saveCollabo.Count(MazeCounts());
					saveCollabo.SaveCollabo();
				}
				RESULT_Render();
				break;
			// 1 resumes, 2 restarts the round through B_LOAD, 3 returns 1 to the caller while
			// staying in POSE, and 0 (no choice yet) returns 16.
			case DRAW_STATE.POSE:
				switch(POSE_Update()){
				case 1:
					dState = DRAW_STATE.GAME;
					break;
				case 2:
					dState = DRAW_STATE.B_LOAD;
					break;
				case 3:
					retval = 1;
					break;
				default:
					retval = 16;
					break;
				}
				POSE_Render();
				break;
			// Waits, returning -1, until both saves report done, then calls FileMove on each and
			// starts a new round.
			case DRAW_STATE.NEXT_TRY:
				retval = -1;
				if(saveHigh.SaveEndChack() == true
				   &&saveCollabo.SaveEndChack() == true){
					retval = 13;
					dState = DRAW_STATE.B_LOAD;
					saveHigh.FileMove();
					saveCollabo.FileMove();
				}
				break;
			// Returns 1 once both saves are done. dState stays NEXT_TITLE, so a further call
			// repeats the check and FileMove.
			case DRAW_STATE.NEXT_TITLE:
				retval = -1;
				if(saveHigh.SaveEndChack() == true
				   &&saveCollabo.SaveEndChack() == true){
					retval = 1;
					saveHigh.FileMove();
					saveCollabo.FileMove();
				}
				break;
			default:
				retval = -1;
				break;
			}
			sePlay = se;
			return retval;
		}

		/// <summary>
		/// Releases the graphics this class creates and both save objects, then nulls them; the six
		/// graphics passed to the constructor are left to the caller. The static stopwatch and
		/// touch are nulled too, which affects every instance sharing them.
		/// </summary>
		public void Dispose(){
			mainBack.Dispose();
			time.Dispose();
			num0to9.Dispose();
			num1to9.Dispose();
			startGra.Dispose();
			resultGra.Dispose();
			play.Dispose();
			pause.Dispose();
			strPlay.Dispose();
			strRetry.Dispose();
			gotoTitle.Dispose();
			pauseBack.Dispose();
			mesBox.Dispose();
			clockIco.Dispose();
			plus.Dispose();
			cancel.Dispose();
			overGra.Dispose();
			saveCollabo.Dispose();
			saveHigh.Dispose();
			mainBack=null;
			time=null;
			num0to9=null;
			num1to9=null;
			startGra=null;
			resultGra=null;
			play=null;
			pause=null;
			strPlay=null;
			strRetry=null;
			gotoTitle=null;
			pauseBack=null;
			mesBox=null;
			clockIco=null;
			plus=null;
			cancel=null;
			overGra=null;
			saveCollabo=null;
			saveHigh=null;
			stopwatch=null;
			touch=null;
		}

		public bool START_Update(){
			return startGra.Anime();
		}
		/// <summary>
		/// One play frame. A collabo check takes priority; only when none is found are lines
		/// cleared, a tap processed and the pause button tested. Later assignments to se in the
		/// same frame replace earlier ones, so the last triggered sound wins.
		/// </summary>
		public void GAME_Update() {
			if(num0to9.Swing(score.Score)%SE_SPAN == 1) se = 26;
			if(timer.Elapsed_OverChack() == true){
				dState = DRAW_STATE.TIME_OVER;
				se = 8;
			}
			touch.Update();
			// Advances both the elapsed and the total counters by the 14 ms ticks since the last
			// call.
			TimerCount(TIMER_MODE.ALL);
			// CRC.Time is counted up once per COLLABO_IN_Update, so the limit 6*6*10 = 360 is a
			// count of calls, not milliseconds. The entry sound is 19 or 20.
			if(CRC.CollaboChack(ref field, lengthX, lengthY)== true){
				dState = DRAW_STATE.COLLABO_IN;
				CRC.Time = 0;
				CRC.Time_Limit = 6*6*10;
				Random rand = new Random();
				se = 19 + rand.Next(2);
			}else{
				// Column runs are checked before row runs. Both calls always run, so a panel can
				// be flagged by both.
				CRC.Combo=0;
				if(FieldClearPanel(1)==true){
					dState = DRAW_STATE.GAME_MOTION;
					se = 4;
				}
				if(FieldClearPanel(2)==true){
					dState = DRAW_STATE.GAME_MOTION;
					se = 4;
				}
				// FieldPosition succeeds only for a single-finger touch inside the board.
				// FieldMovePanel then slides panels only if the tapped cell shares a row or column
				// with the empty cell (sound 2); otherwise sound 3 plays. Zeroing PosFirst
				// afterwards puts it outside the board, so the same touch is not handled again.
				POSITION target;
				target.X = 0;
				target.Y = 0;
				//タッチパネルへの入力受付
				if(FieldPosition(ref target.X, ref target.Y)==true){
					POSITION spot;
					spot.X = 0;
					spot.Y = 0;
					FieldSpaceSearch(ref spot);
					bool ret = FieldMovePanel(target,spot);
					if(ret == true) {
						dState = DRAW_STATE.GAME_MOTION;
						se = 2;
					}else{
						se = 3;
					}
					touch.PosFirstX = 0;
					touch.PosFirstY = 0;
				}
				// Sound 13 plays only on the first frame the finger is over the pause button,
				// because State is already true on later frames.
				if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
				                            830, 320,
				                            94, 94) == true){
					se = pause.State == true ? se : 13;
					pause.State = true;
				}else pause.State = false;
				
				// Releasing over the same box opens the pause screen and drops all touch state so
				// the release is not seen again.
				if(SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
				                            830, 320,
				                            94, 94) == true){
					pause.State = false;
					dState = DRAW_STATE.POSE;
					touch.AllClear();
					se = 0;
				}
			}
			// When gameTens.Update reports a change for the current score, the timer's Mass is
			// replaced with gameTens.Mass.
			if(gameTens.Update(score.Score)) timer.Mass = gameTens.Mass;
		}

		//何らかのパネル移動可能
		public bool GAME_MOTION_Update() {
			// Eases every panel's rotation and position offsets toward zero by at most 20 per call
			// and returns true only when no panel moved. Example: posX 80 goes to 60, 40, 20, 0
			// over four calls, and -80 goes to -60, -40, -20, 0. An angle of 360 needs 18 calls,
			// during which scale is held at 70. Used both after a slide and during the collabo
			// animation.
			bool retval = true;
			TimerCount(TIMER_MODE.ALL);
			if(num0to9.Swing(score.Score)%SE_SPAN == 1) se = 26;
			for(int i=0; i<lengthX; i++) {
				for(int j=0; j<lengthY; j++) {
					if(field[i,j].angle>0){
						field[i,j].angle -= field[i,j].angle<20 ? field[i,j].angle : 20;
						field[i,j].scale=70;
						retval = false;
					}else field[i,j].scale=100;
					if(field[i,j].posX>0){
						field[i,j].posX -= field[i,j].posX<20 ? field[i,j].posX : 20;
						retval = false;
					}
					if(field[i,j].posX<0){
						field[i,j].posX += field[i,j].posX>-20 ? field[i,j].posX : 20;
						retval = false;
					}
					if(field[i,j].posY>0){
						field[i,j].posY -= field[i,j].posY<20 ? field[i,j].posY : 20;
						retval = false;
					}
					if(field[i,j].posY<0){
						field[i,j].posY += field[i,j].posY>-20 ? field[i,j].posY : 20;
						retval = false;
					}
				}
			}
			return retval;
		}

		/// <summary>
		/// One collabo-input frame. Only the total counter advances, so the elapsed counter checked
		/// for time-over does not run here. Returns true when CRC.Time reaches the limit or when
		/// CRC.Input reports completion.
		/// </summary>
		public bool COLLABO_IN_Update() {
			bool retval= false;
			if(num0to9.Swing(score.Score)%SE_SPAN == 1) se = 26;
			TimerCount(TIMER_MODE.Totle);
			touch.Update();
			CRC.Time ++;
			// Time is incremented before the test, so with a limit of 360 the 360th call ends
			// input.
			if(CRC.Time == CRC.Time_Limit){
				retval = true;
			}else{
				POSITION target;
				target.X = 0;
				target.Y = 0;
				//タッチパネルへの入力受付
				if(FieldPosition(ref target.X, ref target.Y)==true){
					// Sound 10 plays when the input added a pair, detected by CRC.Count growing.
					int count = CRC.Count;
					retval = CRC.Input(target, ref field, lengthX, lengthY);
					if(count < CRC.Count) se = 10;
				}
				if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
				                            830, 320,
				                            92, 92) == true){
					se = cancel.State == true ? se : 13;
					cancel.State = true;
				}else cancel.State = false;
				if(SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
				                            830, 320,
				                            92, 92) == true){
					// Releasing over cancel clears the chosen matches and the touch state, but
					// CRC.Time is not reset, so the countdown continues.
					se = 1;
					cancel.State = false;
					CRC.MatchClear();
					touch.AllClear();
				}
			}
			return retval;
		}

		/// <summary>
		/// Failure path: still awards 80 points, restores every panel's look and clears the base
		/// and match selections.
		/// </summary>
		public void COLLABO_BAD_Update() {
			if(num0to9.Swing(score.Score)%SE_SPAN == 1) se = 26;
			score.ScoreUp(80);
			FieldAllEffectClear();
			CRC.BaseClear(ref field);
			CRC.MatchClear();
			se = 9;
		}

		/// <summary>
		/// Success path: records the pattern type, awards SuccScore(Level)+80, takes
		/// SuccTime(Level)*100 off the elapsed time and bumps the combo count.
		/// </summary>
		public void COLLABO_SUCC_Update() {
			if(num0to9.Swing(score.Score)%SE_SPAN == 1) se = 26;
			CRC.Type = CRC.CollaboSuc(CRC.CollaboID());
			score.MazeUp(CRC.Type);
			score.MazeSumUp();
			score.ScoreUp(CRC.SuccScore(CRC.Level) + 80);
			timer.Elapse -= CRC.SuccTime(CRC.Level)*100;
			FieldAllEffectClear();
			CRC.Combo += 1;
			CRC.MatchClear(ref field);
			CRC.BaseClear(ref field);
			se = 6;
		}

		// The game's collabo successes, one entry per Collabo_Pattern.
		protected int[] MazeCounts() {
			// Indexes 0 to 7 are cast straight to Collabo_Pattern; RESULT passes the array to
			// saveCollabo.Count.
			int[] counts = new int[8];
			for(int i = 0; i < counts.GetLength(0); i++) counts[i] = score.Maze((Collabo_Pattern)i);
			return counts;
		}

		public int COLLABO_ANIMA_Update() {
			//戻り値　１：アニメーション中　２：ブロック落下　３：ブロック判定へ移行
			if(num0to9.Swing(score.Score)%SE_SPAN == 1) se = 26;
			// Returns 1 until GAME_MOTION_Update settles the board. It then calls CRC.MatchClear
			// and BaseClear and drops and refills panels, returning 2 once both finish and 3 when
			// CRC.Update_Anima also finishes. Ran has just reset the stopwatch before this call,
			// so the TimerCount inside GAME_MOTION_Update measures only time within the same frame
			// and adds a tick only if that reaches 14 ms.
			int retval = 1;
			if(GAME_MOTION_Update()==true){
				CRC.MatchClear();
				CRC.BaseClear();
				bool done = FieldFall();
				done &= FieldNewPanel();
				if(done==true){
					retval=2;
					if(CRC.Update_Anima()==true) retval = 3;
				}
			}
			return retval;
		}

		/// <summary>
		/// Checks the refilled board for a further collabo. A hit starts a new 360-call input
		/// window with sound 19 or 20; a miss resets the level to 1.
		/// </summary>
		public bool COLLABO_COMBO_Update() {
			if(num0to9.Swing(score.Score)%SE_SPAN == 1) se = 26;
			bool retval = CRC.CollaboChack(ref field, lengthX, lengthY);
			if(retval == true){
				CRC.Time = 0;
				CRC.Time_Limit = 6*6*10;
				Random rand = new Random();
				se = 19 + rand.Next(2);
			}else{
				CRC.Level = 1;
			}
			return retval;
		}

		public int RESULT_Update() {
			//１：もう一回　2：
			int retval = 11;
			// Returns 1 on release over retry at (830,20), 2 on release over title at (830,454),
			// and otherwise 11, which Ran ignores. A touch released elsewhere plays sound 1 and
			// clears input so it is not reported again.
			touch.Update();
			if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
			                            830, 20,
			                            70, 70) == true){
				se = retryBUT.State == true ? se : 13;
				retryBUT.State = true;
			}else retryBUT.State = false;

			if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
			                            830, 454,
			                            70, 70) == true){
				se = returnBUT.State == true ? se : 13;
				returnBUT.State = true;
			}else returnBUT.State = false;

			if(SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
			                            830, 20,
			                            70, 70) == true){
				retval = 1;
				retryBUT.State = false;
				se = 0;
			}else if(SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
			                                  830, 454,
			                                  70, 70) == true){
				retval = 2;
				returnBUT.State = false;
				se = 0;
			}else if(touch.CountOld>0 && touch.Count == 0){
				se = 1;
				touch.AllClear();
				touch.Update();
			}
			return retval;
		}

		public int POSE_Update() {
			//1：もう一回　2:し直し
			int retval = 0;
			// Two screens share this method. With mesTarget 0 the menu buttons are live; otherwise
			// only the yes and no buttons of the confirm dialog are. Returns 1 for resume, 2 or 3
			// after a confirmed retry or title, and 0 otherwise.
			touch.Update();
			if(mesTarget == 0){
				if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
				                            830, 320,
				                            92, 92) == true){
					se = play.State == true ? se : 13;
					play.State = true;
				}else play.State = false;
				
				if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
				                            300, 116,
				                            92, 312) == true){
					se = strPlay.State == true ? se : 13;
					strPlay.State = true;
				}else strPlay.State = false;
				
				if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
				                            400, 172,
				                            77, 200) == true){
					se = strRetry.State == true ? se : 13;
					strRetry.State = true;
				}else strRetry.State = false;
				
				if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
				                            500, 72,
				                            81, 400) == true){
					se = gotoTitle.State == true ? se : 13;
					gotoTitle.State = true;
				}else gotoTitle.State = false;
				
				if(SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
				                            830, 320,
				                            92, 92) == true 
				   ||SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
				                              300, 116,
				                              92, 312) == true){
					retval = 1;
					se = 0;
					play.State = false;
					strPlay.State = false;
					touch.AllClear();
				}else if(SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
				                                  400, 172,
				                                  77, 200) == true){
					// Retry and title do not act at once; they store 5 or 7, so the next frames
					// show the confirm dialog.
					strRetry.State = true;
					se = 0;
					mesTarget = 5;
					touch.AllClear();
				}else if(SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
				                                  500, 72,
				                                  81, 400) == true){
					gotoTitle.State = true;
					se = 0;
					mesTarget = 7;
					touch.AllClear();
				}else if(touch.CountOld>0 && touch.Count == 0){
					se = 1;
					touch.AllClear();
					touch.Update();
				}
			}else{
				if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
				                            520, 300,
				                            70, 100) == true){
					se = yesBUT.State == true ? se : 13;
					yesBUT.State = true;
				}else yesBUT.State = false;
				
				if(SYDAZA.BUT_Collosion.Box(touch.PosX, touch.PosY,
				                            520, 150,
				                            70, 100) == true){
					se = noBUT.State == true ? se : 13;
					noBUT.State = true;
				}else noBUT.State = false;
				
				if(SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
				                            520, 300,
				                            70, 100) == true){
					touch.AllClear();
					se = 0;
					yesBUT.State = false;
					// 5 >> 1 = 2 (restart) and 7 >> 1 = 3 (title). mesTarget is then cleared, so a
					// later pause opens the menu again.
					mesTarget >>= 1;
					retval = mesTarget;
					mesTarget = 0;
				}else if(SYDAZA.BUT_Collosion.Box(touch.PosLastX, touch.PosLastY,
				                                  520, 150,
				                                  70, 100) == true){
					se = 0;
					touch.AllClear();
					noBUT.State = false;
					// No only returns to the menu.
					mesTarget = 0;
				}else if(touch.CountOld>0 && touch.Count == 0){
					se = 1;
					touch.AllClear();
					touch.Update();
				}
			}
			return retval;
		}

		public void START_Render() {
			// Draws the board and status display as in play, with the start overlay on top, and
			// passes the state name to SYDAZA.AppMain.Deb.
			graphics.SetClearColor(34 , 98, 61, 250);
			graphics.Clear();
			Rpg.Draw2D.AutoClearTexts();
			FieldRender(field_posX, field_posY);
			Rpg.Draw2D.FillRect(0xFF9FA5B9, 71, 280, 56, 230);
			time.Draw(timer.Limit, timer.Elapse, 59, 280);
			mainBack.Draw();
			pause.DrawBUT(830, 320);
			num1to9.Draw(CRC.Level, 54, 58);
			num0to9.SwingNumberSet(score.Score);
			num0to9.DrawSwing(875, 50);
			startGra.Draw_GameStart();
			SYDAZA.AppMain.Deb (this.dState.ToString ());
			graphics.SwapBuffers();
		}

		public bool GAME_Render() {
			// Same frame as START_Render without the overlay. Returns the flag the timer Draw call
			// sets, which Ran turns into return code 12.
			graphics.SetClearColor(34 , 98, 61, 250);
			graphics.Clear();
			Rpg.Draw2D.AutoClearTexts();
			FieldRender(field_posX, field_posY);
			Rpg.Draw2D.FillRect(0xFF9FA5B9, 71, 280, 56, 230);
			bool retval = false;
			time.Draw(timer.Limit, timer.Elapse, 59, 280, ref retval);
			mainBack.Draw();
			pause.DrawBUT(830, 320);
			num1to9.Draw(CRC.Level, 54, 58);
			num0to9.SwingNumberSet(score.Score);
			num0to9.DrawSwing(875, 50);
			SYDAZA.AppMain.Deb (this.dState.ToString ());
			graphics.SwapBuffers();
			return retval;
		}

		public bool COLLABO_IN_Render() {
			// Panels on base cells are drawn normally, matched cells are hidden, and the rest are
			// darkened and animated from timer.Total modulo 36. Each chosen match is then drawn at
			// 0.85 scale over its base cell. A cell's pixel position is index*80 plus the board
			// origin plus its offset, so cell (2,3) at rest lands at (320, 272).
			graphics.SetClearColor(34 , 98, 61, 250);
			graphics.Clear();
			Rpg.Draw2D.AutoClearTexts();
			CRC.FieldBlack(ref field, lengthX, lengthY);
			CRC.FieldBlack_Match(ref field, lengthX, lengthY);
			POSITION i;
			i.X = 0;
			float scale;
			int x,y,angle;
			while (i.X < lengthX) {
				i.Y = 0;
				while (i.Y < lengthY) {
					if(field[i.X,i.Y].draw==true){
						scale = field[i.X,i.Y].scale/100f;
						x = i.X*80+field_posX+field[i.X,i.Y].posX;
						y = i.Y*80+field_posY+field[i.X,i.Y].posY;
						angle =field[i.X,i.Y].angle+270;
						bool hide = false;
						if(CRC.BaseCross(i)==true){
							field[i.X,i.Y].black = false;
						}else {
							if(CRC.MatchCross(i)==true){
								field[i.X,i.Y].black = false;
								hide = true;
							}else{
								field[i.X,i.Y].black = true;
								CRC.AnimationPanel(field[i.X,i.Y].type,timer.Total%(6*6), 
								                   ref angle, ref scale, ref field[i.X,i.Y].black);
							}
						}
						if(hide == false) panel.Draw(field[i.X,i.Y].type, field[i.X,i.Y].black, x, y, angle, scale);
					}
					i.Y++;
				}
				i.X++;
			}
			int b=0;
			POSITION m,n;
			while(b < CRC.Count){
				m = CRC.MatchPos(b);
				n = CRC.BasePos(b);
				x = n.X*80+field_posX;
				y = n.Y*80+field_posY;
				panel.Draw(field[m.X,m.Y].type, false, x, y, 270, 0.85f);
				b++;
			}
			Rpg.Draw2D.FillRect(0xFF9FA5B9, 71, 280, 56, 230);
			bool retval = false;
			// The play timer is passed at (0,0) here and its flag is what this method returns; the
			// collabo countdown, with both values times 100, is drawn at the bar position.
			time.Draw(timer.Limit, timer.Elapse, 0, 0, ref retval);
			time.Draw(CRC.Time_Limit*100, CRC.Time*100, 59, 280, 5);
			mainBack.Draw();
			num1to9.Draw(CRC.Level, 54, 58);
			num0to9.SwingNumberSet(score.Score);
			num0to9.DrawSwing(875, 50);
			cancel.DrawBUT(830, 320);
			SYDAZA.AppMain.Deb (this.dState.ToString ());
			graphics.SwapBuffers();
			return retval;
		}

		public void COLLABO_ANIME_Render(bool anime) {
			// Every panel not in a pair is drawn darkened. Each of up to four pairs is shown as
			// the base panel at 0.7 scale with its match at 0.6 on top, and pairs with a negative
			// coordinate are skipped. With anime true the pattern graphic follows CRC position and
			// size, and once CRC.State exceeds 2 the point value, a plus sign and clock icons are
			// added.
			graphics.SetClearColor(34 , 98, 61, 250);
			graphics.Clear();
			Rpg.Draw2D.AutoClearTexts();
			POSITION i;
			i.X = 0;
			float scale;
			int x,y,angle;
			while (i.X < lengthX) {
				i.Y = 0;
				while (i.Y < lengthY) {
					if(field[i.X,i.Y].draw==true){
						scale = field[i.X,i.Y].scale/100f;
						x = i.X*80+field_posX+field[i.X,i.Y].posX;
						y = i.Y*80+field_posY+field[i.X,i.Y].posY;
						angle =field[i.X,i.Y].angle+270;
						if(CRC.MatchCross(i)==true||CRC.BaseCross(i)==true){

						}else panel.Draw(field[i.X,i.Y].type, true, x, y, angle, scale);
					}
					i.Y++;
				}
				i.X++;
			}
			int b = 0;
			POSITION j,k;
			while(b < 4){
				j = CRC.BasePos(b);
				k = CRC.MatchPos(b);
				if(j.X < 0 || j.Y < 0
				   || k.X < 0 || k.Y < 0){

				}else{
					x = j.X*80+field_posX;
					y = j.Y*80+field_posY;
					panel.Draw(field[j.X,j.Y].type, false, x, y, field[j.X,j.Y].angle+270, 0.7f);
					panel.Draw(field[k.X,k.Y].type, false, x, y, field[k.X,k.Y].angle+270, 0.6f);
				}
				b++;
			}
			Rpg.Draw2D.FillRect(0xFF9FA5B9, 71, 280, 56, 230);
			mainBack.Draw();
			num1to9.Draw(CRC.Level, 54, 58);
			if(anime==true){
				collabo.Draw(CRC.Type,CRC.X,CRC.Y,270,CRC.Size,CRC.Size);
				if(CRC.State > 2){
					num0to9.DrawPoint(CRC.SuccScore(CRC.Level), 642, CRC.Y);
					i.X=0;
					b = CRC.SuccScore(CRC.Level);
					// Counts the digits of the point value to place the plus sign after them: 150
					// has 3 digits, so the sign sits 90 pixels past CRC.Y.
					while(b>0){
						i.X += b>0 ? 1 : 0;
						b /= 10;
					}
					plus.Draw(642, i.X*30+CRC.Y);
					// angle is reused as the icon count, which is Level halved and rounded up:
					// Level 3 gives 1+1 = 2 icons, at CRC.Y and CRC.Y+68.
					angle = CRC.Level/2 + CRC.Level%2;
					b = 0;
					while(b<angle){
						clockIco.Draw(748, CRC.Y + 68*b);
						b++;
					}
				}
			}
			num0to9.SwingNumberSet(score.Score);
			num0to9.DrawSwing(875, 50);
			SYDAZA.AppMain.Deb (this.dState.ToString ());
			graphics.SwapBuffers();
		}
		
		public void RESULT_Render() {
			graphics.SetClearColor(255 , 255, 255, 255);
			graphics.Clear();
			Rpg.Draw2D.AutoClearTexts();
			resultGra.Draw();
			num0to9.DrawPoint(score.Score, 645, 90);
			num0to9.DrawPoint(score.MazeSum, 735, 90);
			// The graphic for score.MostMaze is drawn only when MazeSum is above zero.
			if(score.MazeSum>0) collabo.Draw(score.MostMaze(),235,132,1.5f);
			retryBUT.DrawBUT(830, 20);
			returnBUT.DrawBUT(830, 454);
			SYDAZA.AppMain.Deb (this.dState.ToString ());
			graphics.SwapBuffers();
		}

		//ポーズ画面描画
		public void POSE_Render() {
			// Menu buttons or the confirm dialog are drawn according to mesTarget, matching the
			// boxes POSE_Update tests.
			graphics.SetClearColor(34 , 98, 61, 250);
			graphics.Clear();
			Rpg.Draw2D.AutoClearTexts();
			Rpg.Draw2D.FillRect(0xFF9FA5B9, 71, 280, 56, 230);
			time.Draw(timer.Limit, timer.Elapse, 59, 280);
			pauseBack.Draw(183, field_posY);
			if(mesTarget == 0){
				strPlay.DrawBUT(300, 116);
				strRetry.DrawBUT(400, 172);
				gotoTitle.DrawBUT(500, 72);
			}else{
				mesBox.Draw(300, 60);
				yesBUT.DrawBUT(520, 300);
				noBUT.DrawBUT(520, 150);
			}
			mainBack.Draw();
			play.DrawBUT(830, 320);
			num1to9.Draw(CRC.Level, 54, 58);
			num0to9.SwingNumberSet(score.Score);
			num0to9.DrawSwing(875, 50);
			SYDAZA.AppMain.Deb (this.dState.ToString ());
			graphics.SwapBuffers();
		}

		public void TIME_OVER_Render() {
			// Play frame with the game-over overlay drawn last.
			graphics.SetClearColor(34 , 98, 61, 250);
			graphics.Clear();
			Rpg.Draw2D.AutoClearTexts();
			FieldRender(field_posX, field_posY);
			Rpg.Draw2D.FillRect(0xFF9FA5B9, 71, 280, 56, 230);
			time.Draw(timer.Limit, timer.Elapse, 59, 280);
			mainBack.Draw();
			pause.DrawBUT(830, 320);
			num1to9.Draw(CRC.Level, 54, 58);
			num0to9.SwingNumberSet(score.Score);
			num0to9.DrawSwing(875, 50);
			overGra.Draw_GameOver();
			SYDAZA.AppMain.Deb (this.dState.ToString ());
			graphics.SwapBuffers();
		}
		
		public void FieldRender(int posX, int posY) {
			// Skips SPACE cells and cells hidden by FieldFall. Offsets move each panel away from
			// its cell, so easing them shows as movement; the extra 270 is the base angle every
			// panel draw call adds.
			for(int i=0; i<lengthX; i++) {
				for(int j=0; j<lengthY; j++) {
					if(field[i,j].type!=SYDAZA.PANEL.SPACE
					   && field[i,j].draw==true){
						float scale = field[i,j].scale/100f;
						int x = i*80+posX+field[i,j].posX;
						int y = j*80+posY+field[i,j].posY;
						panel.Draw(field[i,j].type, field[i,j].black, x, y, field[i,j].angle+270, scale);
					}
				}
			}
		}

		protected static void FieldSet(bool coord, int pat) {
			//フィールドの初期値　直列軸ごとに同じシードの乱数で色を決める
			int seed = System.Environment.TickCount & (0x0FFF );
			// Each row uses a fresh Random with that row's seed, so the types depend only on the
			// seed sequence. The bottom-right cell then becomes the empty cell.
			Random ran;
			for(int i=0; i<lengthY; i++) {
				ran = new Random(seed);
				for(int j=0; j<lengthX; j++) {
					field[j,i].type = (SYDAZA.PANEL)ran.Next(pat);
				}
				// The seed starts as TickCount masked to 0..4095, which also drops the sign. Each
				// next row uses seed*7 modulo 2000: 300 becomes 100, then 700, then 900.
				seed = (seed * 7) % 2000;
			}
			field[lengthX-1,lengthY-1].type = SYDAZA.PANEL.SPACE;
			//どう又すかパズル初期盤面生成
			if(coord)FieldCoordinate(pat);
		}

		protected static void FieldCoordinate(int pat) {
			//4連続を防ぐ座標調整
			Random ran = new Random();
			// Walks each row left to right, stopping before the bottom-right empty cell. A cell is
			// rerolled when it starts four in a row to the right, four in a column downward, or
			// sits at the top-left or bottom-right corner of a 2x2 block of one type.
			for(int y=0; y<lengthY; y++) {
				int x =0;
				while(x<lengthX){
					if(y==lengthY-1 && x==lengthX-1)break;
					bool flag = false;
					if(x<lengthX-3)if(field[x,y].type == field[x+1,y].type 
					                   && field[x,y].type == field[x+2,y].type
					                   && field[x,y].type == field[x+3,y].type)flag = true;
					
					if(y<lengthY-3)if(field[x,y].type == field[x,y+1].type
					                  && field[x,y].type == field[x,y+2].type
					                  && field[x,y].type == field[x,y+3].type)flag = true;
					if(x<lengthX-1 && y<lengthY-1)if(field[x,y].type == field[x,y+1].type
					                                && field[x,y].type == field[x+1,y].type
					                                && field[x,y].type == field[x+1,y+1].type)flag = true;
					if(x>0 && y>0)if(field[x,y].type == field[x,y-1].type
					                 && field[x,y].type == field[x-1,y].type
					                 && field[x,y].type == field[x-1,y-1].type)flag = true;
					if(flag) {
						// buff holds the two nearest types in each direction (right, left, down,
						// up), with -1 past the edge. Random types are drawn until none, after
						// adding 1, equals both cells of one direction; then x-- together with the
						// x++ below makes the same cell be tested again.
						int[,] buff = new int[4,2];
						int i;
						for(i=0; i<2; i++) {
							if(x+1+i<lengthX){
								buff[0,i] = (int)field[x+1+i,y].type;
							}else{
								buff[0,i] = -1;
							}
							if(0>x-1-i){
								buff[1,i] = -1;
							}else{
								buff[1,i] = (int)field[x-1-i,y].type;
							}
							if(y+1+i<lengthY){
								buff[2,i] = (int)field[x,y+1+i].type;
							}else{
								buff[2,i] = -1;
							}
							if(0>y-1-i){
								buff[3,i] = -1;
							}else{
								buff[3,i] = (int)field[x,y-1-i].type;
							}
						}
						while(true) {
							int tmp = ran.Next(pat);
							i = 0;//1を足して見比べる
							while(i<4){
								if(tmp+1==buff[i,0] && buff[i,0] == buff[i,1]) break;
								i++;
							}
							if(i==4) {
								field[x,y].type = (SYDAZA.PANEL)tmp;
								break;
							}
						}
						x--;
					}
					x++;
				}
			}
		}

		//空白の場所検索
		protected static void FieldSpaceSearch(ref int retX, ref int retY) {
			for(int i=0; i<lengthX; i++) {
				for(int j=0; j<lengthY; j++) {
					if(field[i,j].type==SYDAZA.PANEL.SPACE) {
						retX = i;
						retY = j;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Finds the empty cell. The break only leaves the column loop, so if several cells were
		/// SPACE the result would be the first one in the last such column; with none, ret keeps
		/// the caller's value.
		/// </summary>
		protected static void FieldSpaceSearch(ref POSITION ret) {
			for(int i=0; i<lengthX; i++) {
				for(int j=0; j<lengthY; j++) {
					if(field[i,j].type==SYDAZA.PANEL.SPACE) {
						ret.X = i;
						ret.Y = j;
						break;
					}
				}
			}
		}
		
		protected static bool FieldMovePanel(POSITION target, POSITION spot) {
			//同軸のパネルをスワップしていく
			bool retval = false;
			int i,j;
			// Swaps along the line from the empty cell toward the target, so the empty cell ends
			// at target and each passed panel steps one cell. Example: spot (3,5), target (3,2)
			// gives i=-1 and swaps at j = 5, 4, 3; each moved panel gets posY -80, so it eases
			// down from its old cell. Returns false when the cells share no line or are the same
			// cell.
			if(target.X == spot.X) {
				i = 1;
				if(target.Y<spot.Y)i = -1;
				for(j=spot.Y; j!=target.Y; j+=i) {
					PanelSort(ref field[spot.X,j],ref field[spot.X,j+i]);
					field[spot.X,j].posY = 80*i;
					retval = true;
				}
			}else if(target.Y == spot.Y) {
				i = 1;
				if(target.X<spot.X)i = -1;
				for(j=spot.X; j!=target.X; j+=i) {
					PanelSort(ref field[j,spot.Y],ref field[j+i,spot.Y]);
					field[j,spot.Y].posX = 80*i;
					retval = true;
				}
			}else{
				retval = false;
			}
			return retval;
		}
		
		//内部移動
		protected static void PanelSort(ref SYDAZA.PANEL panelA, ref SYDAZA.PANEL panelB) {
			SYDAZA.PANEL work = panelA;
			panelA = panelB;
			panelB = work;
		}
		/// <summary>
		/// Exchanges two board entries through ref; used by the slide and fall routines.
		/// </summary>
		protected static void PanelSort(ref PazzlePanel panelA, ref PazzlePanel panelB) {
			PazzlePanel work = panelA;
			panelA = panelB;
			panelB = work;
		}

		//全てについて同じ物が4つ以上揃っていないか
		protected bool FieldClearPanel(int dire) {
			// dire 1 scans each column along increasing y, 2 each row along increasing x; any
			// other value returns false. On the fourth equal panel in a run all four are flagged
			// and 30 points added, and that cell and each further one also add 10 points and a
			// level. A run of five gives 30+10+10 = 50 points and two level-ups. Flagged panels
			// start a full turn at scale 60.
			bool retval = false;
			int sum = 1;
			int i,j,k;
			switch(dire) {
			case 1://縦軸調査
				for(i=0; i<lengthX; i++) {
					sum = 1;
					for(j=1; j<lengthY; j++) {
						if(field[i,j].type == field[i,j-1].type) {
							sum++;
						}else{
							sum = 1;
						}
						if(sum == 4) {
							retval = true;
							score.ScoreUp(30);
							for(k=0; k<sum; k++) {
								field[i,j-k].clear = true;
								field[i,j-k].angle = 360;
								field[i,j-k].scale = 60;
							}
						}
						if(sum >= 4) {
							CRC.LevelUp();
							score.ScoreUp(10);
							field[i,j].clear = true;
							field[i,j].angle = 360;
							field[i,j].scale = 60;
						}
					}
				}
				break;
			case 2://横軸調査
				for(j=0; j<lengthY; j++) {
					sum = 1;
					for(i=1; i<lengthX; i++) {
						if(field[i,j].type == field[i-1,j].type) {
							sum++;
						}else{
							sum = 1;
						}
						if(sum == 4) {
							retval = true;
							score.ScoreUp(30);
							for(k=0; k<sum; k++) {
								field[i-k,j].clear = true;
								field[i-k,j].angle = 360;
								field[i-k,j].scale = 60;
							}
						}
						if(sum >= 4) {
							CRC.LevelUp();
							score.ScoreUp(10);
							field[i,j].clear = true;
							field[i,j].angle = 360;
							field[i,j].scale = 60;
						}
					}
				}
				break;
			}
			return retval;
		}
		
		//クリアフラグの立ったパネルを落とす
		protected static bool FieldFall() {
			// The first pass hides each flagged panel still shown and returns false if it hid any.
			// The second pass moves flagged cells to the low-x end of each row, shifting the rest
			// right and giving each shifted panel -80 per step so it is still drawn where it was.
			// Example: with flags at x 2 and 3, they end at x 0 and 1, and the panels from x 0 and
			// 1 end at 2 and 3 with posX -160.
			bool retval = true;
			int i,j;
			for(i=0; i<lengthY; i++) {
				for(j=0; j<lengthX; j++) {
					if(field[j,i].clear == true && field[j,i].draw == true) {
						field[j, i].draw = false;
						retval = false;
					}
				}
			}
			for(i=0; i<lengthY; i++) {
				for(j=0; j<lengthX; j++) {
					for(int k=j+1; k<lengthX; k++) {
						if(field[k,i].clear == true && field[k,i].draw == false) {
							field[k, i].draw = false;
							field[k, i].posX = 0;
							for(int m=k; m>j; m--) {
								PanelSort(ref field[m,i], ref field[m-1,i]);
								field[m,i].posX -= 80;
							}
						}
					}
				}
			}
			return retval;
		}
		
		//たて軸ごとにランダムな値を生成し空欄へ追加-
		protected static bool FieldNewPanel() {
			// For each row, k counts the cleared hidden cells. Each gets a new random type and
			// offset k*-80, so the fresh panels slide in from left of the board. Returns false if
			// any cell was refilled, so the first call after a clear never reports done.
			Random ran = new Random();
			int pat = gameTens.Pattern();
			bool retval = true;
			for(int j=0; j<lengthY; j++) {
				int k = 0;
				for(int i=0; i<lengthX; i++) {
					if(field[i,j].draw == false && field[i,j].clear == true)k++;
				}
				for(int i=0; i<lengthX; i++) {
					if(field[i,j].draw == false && field[i,j].clear == true) {
						retval = false;
						field[i,j].type = (SYDAZA.PANEL)ran.Next(pat);
						field[i,j].posX = k*-80;
						field[i,j].clear = false;
						field[i,j].scale = 100;
						field[i,j].draw=true;
					}
				}
			}
			return retval;
		}

		protected static bool FieldPosition(ref int x, ref int y) {
			//フィールド内のクリック位置取得
			bool retval = false;
			// Bounds are strict, so a touch on x 160 or y 32 is rejected, and exactly one touch is
			// required. A point like (345,120) maps to cell ((345-160)/80, (120-32)/80) = (2,1).
			if(touch.PosFirstX > field_posX
			   && touch.PosFirstX < 80*lengthX+field_posX
			   && touch.PosFirstY > field_posY
			   && touch.PosFirstY < 80*lengthY+field_posY
			   && touch.Count == 1) {
				retval = true;
				x = (touch.PosFirstX-field_posX)/80;
				y = (touch.PosFirstY-field_posY)/80;
			}
			return retval;
		}
		
		protected static void FieldAllEffectClear() {
			// Restores every panel to visible, undarkened, unrotated and full scale, ending the
			// collabo screen's effects.
			for(int i=0; i<lengthY; i++) {
				for(int j=0; j<lengthX; j++) {
					field[j, i].black = false;
					field[j, i].draw = true;
					field[j, i].scale = 100;
					field[j, i].scaleX = field[j, i].scale;
					field[j, i].scaleY = field[j, i].scale;
					field[j, i].angle = 0;
				}
			}
		}

		protected void TimerCount(TIMER_MODE mode) {
			// Converts the gap since the last call into whole 14 ms ticks. The remainder is
			// dropped because the stopwatch is reset each time: 45 ms gives 3 ticks and loses 3
			// ms. Any mode other than the three tested only restarts the stopwatch.
			int interval = 14;
			int tmp = (int)stopwatch.ElapsedMilliseconds;//前回から経過ミリ秒（時間差）
			if(stopwatch.IsRunning) {//もし、動いていたら
				stopwatch.Stop();//止める
			}
			stopwatch.Reset();//カウンターを初期化
			if (tmp >= interval) {//時間差が、tmpインターバルより大きいなら
				if(mode == TIMER_MODE.Elapse) {
					for(int index=0; index<(tmp/interval); index++)timer.Elapsed_Count();
				}else if(mode == TIMER_MODE.Totle) {
					for(int index=0; index<(tmp/interval); index++)timer.Total_Count();
				}else if(mode == TIMER_MODE.ALL) {
					for(int index=0; index<(tmp/interval); index++) {
						timer.Elapsed_Count();
						timer.Total_Count();
					}
				}
			}
			stopwatch.Start();//カウンター始動
		}

	}
}
