/*
 * Runs the whole game as a state machine. Initialize builds the graphics context, the 960x544
 * offscreen render target, the shared panel and button images and the audio managers, and then
 * Main loops on the current GAME_STATE. Each scene state constructs its scene object inside a
 * using block and calls its Run or Ran method once per frame. The return code drives background
 * music changes and scene transitions, and a sePlay code filled through a ref parameter is passed
 * to SoundEffect. Every transition except the one out of IPL goes through TargetChange, which
 * parks the machine in WATING so LockTime can show the loading screen for a fixed time before the
 * target scene starts.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

using System.IO.IsolatedStorage;

namespace SYDAZA
{
	/// <summary>
	/// Every member Main and Initialize use is static, so the program has one graphics context, one
	/// current scene state and one set of shared images and audio managers for its whole run.
	/// </summary>
	public class AppMain
	{
        // ゲーム画面サイズ
		public static int ScreenWidth = 0;
		/// <summary>
		/// Both screen sizes start at 0 and are filled from graphics.Screen in Initialize, so any
		/// read made before Initialize sees zero.
		/// </summary>
		public static int ScreenHeight = 0;

        // 仮想画面サイズ
		public const int OffscreenWidth = 960;
		/// <summary>
		/// The offscreen texture, its depth buffer and its viewport all use this fixed 960x544 size
		/// whatever the real screen size is.
		/// </summary>
		public const int OffscreenHeight = 544;

        // ゲームウェイト用
        private const int WAIT = 4096;	// 約1クロック

        //////////////////////////
        // インスタンス
        //////////////////////////
        private static GraphicsContext graphics;	// GraphicsContextクラス

        /// <summary>
        /// Keeps Main's outer loop running; only the END state and a state with no case in the
        /// switch set it to false.
        /// </summary>
        private static Boolean loop;
        /// <summary>
        /// Scene the outer switch runs on its next pass. Initialize starts it at IPL, and
        /// TargetChange replaces it with WATING until LockTime's wait ends.
        /// </summary>
        private static GAME_STATE state;

        /// <summary>
        /// Scene to enter once the WATING delay has passed; TargetChange writes it and LockTime
        /// reads it.
        /// </summary>
        private static GAME_STATE targetState;

        //////////////////////////
        // クラスインスタンス
        //////////////////////////
        private static Now_Loading nowLoading;

        //////////////////////////
        //画像のインスタンス
        //////////////////////////
        private static Graphic_Panel panel;
        /// <summary>
        /// These images are created and loaded once in Initialize and handed to each scene that
        /// needs them, so every scene works with the same loaded instances.
        /// </summary>
        private static Graphic_Return BUT_return;
        private static Graphic_Retry BUT_retry;
        private static Graphic_Collabo collabo;
        private static Graphic_Yes BUT_yes;
        private static Graphic_No BUT_no;

        //////////////////////////
        //オーディオのインスタンス
        //////////////////////////
        private static BgmManager BGM_manag;
        /// <summary>
        /// Effect player driven by SoundEffect; after each scene object is disposed, Main calls
        /// AllStop on it.
        /// </summary>
        private static SEManager SE_manag;

        //////////////////////////
        // オフスクリーンレンダリング用のインスタンス
        //////////////////////////
        public static FrameBuffer offscreenFrameBuffer;		// フレームバッファ(オフスクリーン用)
        /// <summary>
        /// Serves both as the color target of offscreenFrameBuffer and as the texture
        /// offscreenSprite draws, so whatever is rendered after Clear is what Print puts on the
        /// screen.
        /// </summary>
        public static Texture2D offscreenTexture;			// テクスチャ(カラーターゲット)
        public static Sub.SpriteSet offscreenSprite;		// スプライト(オフスクリーン用)
        public static DepthBuffer offscreenDepthBuffer;		// 深度バッファ
        public static ImageRect offscreenViewPort;			// ビューポート
        public static Matrix4 offscreenProj;				// プロジェクションマトリクス
        public static Matrix4 offscreenView;				// ビューマトリクス

        //////////////////////////
        // スクリーンレンダリング用のインスタンス
        //////////////////////////
        public static FrameBuffer screenBuffer;				// フレームバッファ(スクリーン用)
        public static RenderTarget colorTarget;				// オフスクリーンのカラーターゲットをスクリーンに転送するため使用(参照用)
        public static RenderTarget depthTarget;				// オフスクリーンの深度バッファをスクリーンに転送するため使用(参照用)
        public static ImageRect screenViewPort;				// ビューポート
        public static Matrix4 screenProj;					// プロジェクションマトリクス
        public static Matrix4 screenView;					// ビューマトリクス

        //////////////////////////
        // 背景色
        //////////////////////////
        public static Vector4 clearColor;

        // システム時間（約1クロック）
        private static System.Diagnostics.Stopwatch stopwatch;
		//////////////////////////
		// メイン
		//////////////////////////
		public static void Main(string[] args)
		{
			// アプリケーションの初期化
			Initialize();

			// メインループ
			while (loop)
			{
                // Each scene case runs its inner loop until the scene asks to leave. Because the
                // scenes leave through TargetChange, the next pass of this loop sees WATING rather
                // than the scene that just ended.
                switch (state)
                {
                    case GAME_STATE.MAIN: //---------ゲーム本編---------------
                        // The scene object lives only inside this using block, so ending the inner
                        // loop disposes it before the next state is built. This scene is driven
                        // through Ran, while the other scenes use Run.
                        using (Sub.Puzzle02 main = new Sub.Puzzle02(graphics, panel, collabo, BUT_retry, BUT_return, BUT_yes, BUT_no))
                        {
                            bool MainFlag = true;

                            // Music slot 2 is set up to loop at volume 0.625 before the first
                            // frame. It only starts when a frame falls to the default branch
                            // below.
                            BGM_manag.Setup(2);
                            BGM_manag.Loop(true);
                            BGM_manag.Volume(0.625f);
                            while(MainFlag)
                            {
                                // Forces a full garbage collection on every frame of this scene's
                                // loop.
                                GC.Collect();

                                //システムイベントをチェック
                                SystemEvents.CheckEvents();

                                // -1 means no sound effect. Ran may overwrite it through the ref
                                // parameter, and SoundEffect ignores negative values.
                                int sePlay = -1;

                                // The return code means: -1 shows the loading screen and stops the
                                // music, 1 returns to the title, and 10 to 16 change or control
                                // the music. Any other value plays the music at normal speed.
                                switch (main.Ran(ref sePlay))
                                {
                                    case -1://ロード中である
                                        nowLoading.Update();
                                        nowLoading.Render();
                                        BGM_manag.Stop();
                                        break;
                                    case 1://タイトルへ戻る
                                        MainFlag = false;
                                        // TargetChange must run before the loop ends. Otherwise
                                        // state still reads MAIN, and the outer loop would build
                                        // this scene again straight away.
                                        TargetChange(GAME_STATE.TITLE);
                                        BGM_manag.Stop();
                                        break;

                                    case 10: BGM_manag.Setup(1); BGM_manag.Loop(true); BGM_manag.Volume(0.625f); break;//音楽の変更
                                    case 11: BGM_manag.Play(); break;//いつもの音楽
                                    // The 1.25 speed lasts only for frames that return 12. The
                                    // next frame that falls to default sets the speed back to 1.0.
                                    case 12: BGM_manag.Speed(1.25f); BGM_manag.Play(); break;//50秒時点以降の音楽
                                    case 13: BGM_manag.Setup(2); BGM_manag.Loop(true); BGM_manag.Volume(0.625f); break;//終了前カウントダウン
                                    case 14: BGM_manag.Stop(); break;
                                    case 15: BGM_manag.Setup(0); BGM_manag.Loop(true); BGM_manag.Volume(0.625f); break;
                                    case 16: BGM_manag.Pause(); break;
                                    // Ordinary frames land here, so Speed(1.0) and Play are issued
                                    // on every such frame while the scene runs.
                                    default: BGM_manag.Speed(1.0f); BGM_manag.Play(); break;
                                }
                                //SE
                                SoundEffect(sePlay);
                            }
                        }
                        // Runs after the scene has been disposed, so any effect still playing is
                        // stopped at every scene change.
                        SE_manag.AllStop();
                        break;
                    case GAME_STATE.TITLE://---------タイトル画面---------------
                        // Title follows the same frame pattern with music slot 0. Its codes 1, 2
                        // and 3 lead to mode select, the high score screen and the credits.
                        using (Title title = new Title(graphics))
                        {
                            bool TitleFlag = true;

                            BGM_manag.Setup(0);
                            BGM_manag.Loop(true);
                            BGM_manag.Volume(0.625f);
                            while (TitleFlag)
                            {
                                GC.Collect();

                                //システムイベントをチェック
                                SystemEvents.CheckEvents();

                                int sePlay = -1;
                                switch (title.Run(ref sePlay))
                                {
                                    case -1://ロード中である
                                        nowLoading.Update();
                                        nowLoading.Render();
                                        BGM_manag.Stop();
                                        break;

                                    case 1://モードセレクトへ
                                        TitleFlag = false;
                                        TargetChange(GAME_STATE.MODE_SELECT);
                                        BGM_manag.Stop();
                                        break;
                                    case 2://ハイスコア画面へ
                                        TitleFlag = false;
                                        TargetChange(GAME_STATE.HISCORE);
                                        BGM_manag.Stop();
                                        break;
                                    case 3://クレジットへ
                                        TitleFlag = false;
                                        TargetChange(GAME_STATE.CREDIT);
                                        BGM_manag.Stop();
                                        break;

                                    // Any code not listed above keeps the title music playing.
                                    default:
                                        BGM_manag.Play();
                                        break;
                                }
                                //SE
                                SoundEffect(sePlay);
                            }
                        }
                        SE_manag.AllStop();
                        break;
                    case GAME_STATE.MISSION://---------ミッションモード---------
                        // Mission receives the shared context, images and buttons by ref, so any
                        // assignment it makes to those parameters replaces AppMain's static
                        // fields. Its return codes are handled the same way as in the MAIN scene.
                        using (Mission mission = new Mission(ref graphics, ref panel, ref collabo, ref BUT_retry, ref BUT_return, ref BUT_yes, ref BUT_no))
                        {
                            bool gameFlag = true;

                            BGM_manag.Setup(2);
                            BGM_manag.Loop(true);
                            BGM_manag.Volume(0.625f);
                            while (gameFlag)
                            {
                                GC.Collect();

                                //システムイベントをチェック
                                SystemEvents.CheckEvents();

                                int sePlay = -1;

                                switch (mission.Run(ref sePlay))
                                {
                                    case -1://ロード中である
                                        nowLoading.Update();
                                        nowLoading.Render();
                                        BGM_manag.Stop();
                                        break;
                                    case 1://タイトルへ戻る
                                        gameFlag = false;
                                        TargetChange(GAME_STATE.TITLE);
                                        BGM_manag.Stop();
                                        break;

                                    case 10: BGM_manag.Setup(1); BGM_manag.Loop(true); BGM_manag.Volume(0.625f); break;//音楽の変更
                                    case 11: BGM_manag.Play(); break;//いつもの音楽
                                    case 12: BGM_manag.Speed(1.25f); BGM_manag.Play(); break;//50秒時点以降の音楽
                                    case 13: BGM_manag.Setup(2); BGM_manag.Loop(true); BGM_manag.Volume(0.625f); break;//終了前カウントダウン
                                    case 14: BGM_manag.Stop(); break;

                                    // Code 15 switches to music slot 0, and 16 pauses the current
                                    // track without stopping it.
                                    case 15: BGM_manag.Setup(0); BGM_manag.Loop(true); BGM_manag.Volume(0.625f); break;
                                    case 16: BGM_manag.Pause(); break;
                                    default: BGM_manag.Speed(1.0f); BGM_manag.Play(); break;
                                }
                                //SE
                                SoundEffect(sePlay);
                            }
                        }
                        SE_manag.AllStop();
                        break;
                    case GAME_STATE.MODE_SELECT://---------モードセレクト画面---------------
                        // Mode select uses music slot 0. Code 1 leads to MISSION, 2 to MAIN and 3
                        // back to TITLE, each through the loading wait.
                        using (ModeSelect mselect = new ModeSelect(graphics, BUT_return))
                        {
                            bool MlectFlag = true;

                            BGM_manag.Setup(0);
                            BGM_manag.Loop(true);
                            BGM_manag.Volume(0.625f);
                            while (MlectFlag)
                            {
                                GC.Collect();

                                //システムイベントをチェック
                                SystemEvents.CheckEvents();

                                int sePlay = -1;
                                switch (mselect.Run(ref sePlay))
                                {
                                    case -1:
                                        nowLoading.Update();
                                        nowLoading.Render();
                                        BGM_manag.Stop();
                                        break;
                                    case 1://missionへ
                                        MlectFlag = false;
                                        TargetChange(GAME_STATE.MISSION);
                                        BGM_manag.Stop();
                                        break;
                                    case 2://mainへ
                                        MlectFlag = false;
                                        TargetChange(GAME_STATE.MAIN);
                                        BGM_manag.Stop();
                                        break;
                                    case 3://titleへ
                                        MlectFlag = false;
                                        TargetChange(GAME_STATE.TITLE);
                                        BGM_manag.Stop();
                                        break;

                                    default:
                                        BGM_manag.Play();
                                        break;
                                }
                                //SE
                                SoundEffect(sePlay);
                            }
                        }
                        SE_manag.AllStop();
                        break;
                    case GAME_STATE.HISCORE://---------ハイスコア表示---------------
                        // The high score screen and the credits both use music slot 4 and leave
                        // only on code 1, which returns to the title.
                        using (Ranking ranking = new Ranking(graphics, BUT_return))
                        {
                            bool RankFlag = true;

                            BGM_manag.Setup(4);
                            BGM_manag.Loop(true);
                            BGM_manag.Volume(0.625f);
                            while (RankFlag)
                            {
                                GC.Collect();

                                //システムイベントをチェック
                                SystemEvents.CheckEvents();

                                int sePlay = -1;
                                switch (ranking.Run(ref sePlay))
                                {
                                    case -1:
                                        nowLoading.Update();
                                        nowLoading.Render();
                                        BGM_manag.Stop();
                                        break;

                                    //RETURN時
                                    case 1:
                                        RankFlag = false;
                                        TargetChange(GAME_STATE.TITLE);
                                        BGM_manag.Stop();
                                        break;

                                    default:
                                        BGM_manag.Play();
                                        break;
                                }
                                //SE
                                SoundEffect(sePlay);
                            }
                        }
                        SE_manag.AllStop();
                        break;
                    case GAME_STATE.CREDIT://---------クレジット---------------
                        using (Credit credit = new Credit(graphics, BUT_return))
                        {
                            bool GuideFlag = true;

                            BGM_manag.Setup(4);
                            BGM_manag.Loop(true);
                            BGM_manag.Volume(0.625f);
                            while (GuideFlag)
                            {
                                GC.Collect();

                                //システムイベントをチェック
                                SystemEvents.CheckEvents();

                                int sePlay = -1;
                                switch (credit.Run(ref sePlay))
                                {
                                    case -1:
                                        nowLoading.Update();
                                        nowLoading.Render();
                                        BGM_manag.Stop();
                                        break;

                                    case 1:
                                        GuideFlag = false;
                                        TargetChange(GAME_STATE.TITLE);
                                        BGM_manag.Stop();
                                        break;

                                    default:
                                        BGM_manag.Play();
                                        break;
                                }
                                //SE
                                SoundEffect(sePlay);
                            }
                        }
                        SE_manag.AllStop();
                        break;
                    case GAME_STATE.IPL://---------初期設定-------------------
                        // Update and Render repeat until Update returns true. Then state is set
                        // straight to TITLE, which skips TargetChange and the WATING delay.
                        using (IPL ipl = new IPL(graphics))
                        {
                            bool check = false;

                            while (true)
                            {
                                check = ipl.Update();

                                ipl.Render();

                                if (check == true)
                                    break;
                            }

                            //IPL表示を終えたらタイトル画面へ移行する
                            state = GAME_STATE.TITLE;
                        }
                        break;
                    case GAME_STATE.END://---------ゲーム終了-----------------
                        // Setting loop to false ends Main after this pass, which then shuts down
                        // Draw2D.
                        loop = false;
                        break;

                    case GAME_STATE.WATING:
                        // Called once per outer pass while waiting. Each call draws one loading
                        // frame and may switch state to targetState.
                        LockTime();
                        break;

                    // Catches any state without a case, such as RESULT: it draws one loading frame
                    // and ends the main loop.
                    default:
                        nowLoading.Update();
                        nowLoading.Render();
                        loop = false;
                        break;
				}
			}
            // Pairs with Draw2D.Init in Initialize and runs once after the outer loop has ended.
            Rpg.Draw2D.Term();
        }

        //////////////////////////
        // 初期化
        //////////////////////////
        public static void Initialize()
        { 
            // 色
            clearColor = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);

            // GraphicsContextクラス
            graphics = new GraphicsContext(0, 0, PixelFormat.Rgba, PixelFormat.Depth16, MultiSampleMode.None);
            // The screen size is read from the newly created context, and the viewport set below
            // covers that whole screen.
            ScreenWidth  = graphics.Screen.Width;
            ScreenHeight = graphics.Screen.Height;

            // 画面クリア色
            graphics.SetClearColor(clearColor);

            // 描画範囲
            Console.WriteLine(string.Format("{0},{1}", ScreenWidth, ScreenHeight));
            graphics.SetViewport(0, 0, ScreenWidth, ScreenHeight);

            // ブレンドモード（透過）
            graphics.SetBlendFunc(BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);

            // カリング
            graphics.SetCullFace(CullFaceMode.Back, CullFaceDirection.Ccw);

            // 深度テスト
            graphics.SetDepthFunc(DepthFuncMode.LEqual, true);

            // 深度テスト設定（深度バッファの有効化）
            graphics.Enable(EnableMode.DepthTest);

            // カリング設定（カリングの有効化）
            graphics.Enable(EnableMode.CullFace);

            // ブレンド設定（ブレンドの有効化）
            graphics.Enable(EnableMode.Blend);

            // スクリーンレンダリングに必要なインスタンスの取得
            screenBuffer  = graphics.GetFrameBuffer();				// フレームバッファを取得(FrameBufferクラス)
            colorTarget   = graphics.Screen.GetColorTarget();		// カラーターゲットを取得(RenderTargetクラス)
            depthTarget   = graphics.Screen.GetDepthTarget();		// 深度ターゲットを取得(RenderTargetクラス)
            // Read after SetViewport, so it holds the full-screen rectangle set above.
            screenViewPort = graphics.GetViewport();				// ビューポートを取得(ImageRectクラス)

            // オフスクリーンレンダリングに必要なインスタンスの生成
            offscreenTexture = new Texture2D(OffscreenWidth, OffscreenHeight, false, PixelFormat.Rgba, PixelBufferOption.Renderable);	// テクスチャの作成(カラーターゲット)
            offscreenTexture.SetFilter(TextureFilterMode.Linear, TextureFilterMode.Linear, TextureFilterMode.Linear);					// テクスチャの拡縮

            offscreenSprite = new Sub.SpriteSet();													// スプライトの初期化
            offscreenSprite.Set(offscreenTexture);													// スプライトへテクスチャを設定
            
            offscreenDepthBuffer = new DepthBuffer(OffscreenWidth, OffscreenHeight, PixelFormat.Depth16);		// 深度バッファの作成
            offscreenFrameBuffer = new FrameBuffer();																// フレームバッファの作成
            offscreenViewPort = new ImageRect(0, 0, OffscreenWidth, OffscreenHeight);								// ビューポート領域の作成
            // With the texture as color target and the depth buffer as depth target, drawing into
            // offscreenFrameBuffer fills the same texture that offscreenSprite shows.
            offscreenFrameBuffer.SetColorTarget(offscreenTexture, 0);												// カラーターゲットを設定
            offscreenFrameBuffer.SetDepthTarget(offscreenDepthBuffer);												// 深度ターゲットを設定

            //状態の初期化
            loop = true;
            // Starting in IPL makes the first pass of Main run the startup screen before the
            // title.
            state = GAME_STATE.IPL;

            ///2D描画の初期化
            Rpg.Draw2D.Init(graphics);

            //-----------------------Graphicインスタンス-------
            collabo = new Graphic_Collabo();
            panel = new Graphic_Panel();
            BUT_retry = new Graphic_Retry();
            BUT_return = new Graphic_Return();
            BUT_yes = new Graphic_Yes();
            BUT_no = new Graphic_No();
            //-----------------------Audioインスタンス-------
            BGM_manag = new BgmManager();
            SE_manag = new SEManager();

            ///外部ファイル、画像
            nowLoading = new Now_Loading(graphics);
            
            ///ロードの時に使おうと思って
            stopwatch = new System.Diagnostics.Stopwatch();

            /*
             * Pazzle.csをロードする時に画像を
             * nowloading画像を最優先でロードしていないとNowLoadingが表示されないので、先にロードさせる
             */
            while (true)
            {
                // Each Load(false) is polled until it returns true. A false from any image jumps
                // back to the top, so images that already succeeded are asked again on the next
                // pass. The loop has no limit, so it keeps waiting as long as any image returns
                // false.
                if (panel.Load(false) == false)
                    continue;
                
                if(collabo.Load(false)==false)
                    continue;
                
                if(BUT_retry.Load(false)==false)
                    continue;
                
                if(BUT_return.Load(false)==false)
                    continue;
                if (BUT_yes.Load(false) == false)
                    continue;
                if (BUT_no.Load(false) == false)
                    continue;

                break;
            }
            // Calls Load(true) once on each image in the same order as the loop above; temp values
            // 0 to 5 map to the six cases.
            for (int temp = 0; temp < 6; ++temp)
            {
                switch (temp)
                {
                    case 0: panel.Load(true); break;
                    case 1: collabo.Load(true); break;
                    case 2: BUT_retry.Load(true); break;
                    case 3: BUT_return.Load(true); break;
                    case 4: BUT_yes.Load(true); break;
                    case 5: BUT_no.Load(true); break;
                }
            }
            
        }

        //サウンドのファイルが数字で指定されているため、短縮の為に再生する場合のみの条件式で処理を書いています
        //サウンドファイルの番号が違う場合は面倒ですがここを修正しましょう
        public static void SoundEffect(int sePlay)
        {
            // Negative values, such as the -1 each scene starts a frame with, do nothing.
            if (sePlay >= 0)
            {
                //autoflagオフバージョン
                if (sePlay == 26)
                {
                        // Codes 26 and 2 are set up on option channels 0 and 1 instead of the main
                        // effect channel, and the switch below plays them through the matching
                        // Option calls.
                        AppMain.SE_manag.OptionSetup(sePlay % AppMain.SE_manag.Track, 0);
                    
                }
                else if (sePlay == 2)
                {
                    
                        AppMain.SE_manag.OptionSetup(sePlay % AppMain.SE_manag.Track, 1);
                    
                }
                else
                 {
                    // The number picks a slot modulo Track; for example, with Track at 8, sound 13
                    // uses slot 5.
                    AppMain.SE_manag.Setup(sePlay % AppMain.SE_manag.Track);
                 }
                // Only the listed codes set parameters and play. A code with no case, such as 7 or
                // 11, is set up but not played. Case 0 plays at volume 1.0 * 0.8125 = 0.8125 and
                // double speed, while cases 4, 5, 6, 8, 9 and 10 never call Volume.
                switch (sePlay)
                {
                    //AddPoint用
                    case 0: AppMain.SE_manag.Loop(false); AppMain.SE_manag.Volume(1.0f *0.8125f); AppMain.SE_manag.Speed(2.0f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //スワップ用
                    case 1: AppMain.SE_manag.Loop(false); AppMain.SE_manag.Volume(1.0f * 0.8125f); AppMain.SE_manag.Speed(1.0f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //タイマーカウントダウン
                    case 2: AppMain.SE_manag.OptionLoop(1, false); AppMain.SE_manag.OptionVolume(1, 1.0f); AppMain.SE_manag.OptionSpeed(1, 1.0f); AppMain.SE_manag.OptionPan(1, 0.0f); AppMain.SE_manag.OptionPlay(1); break;

                    //ゲームスタート
                    case 3: AppMain.SE_manag.Loop(false); AppMain.SE_manag.Volume(1.0f  ); AppMain.SE_manag.Speed(1.0f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //ページ遷移Se「ぷに」
                    case 4: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Speed(1.0f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //ゲームスタート
                    case 5: AppMain.SE_manag.Loop(false); AppMain.SE_manag.Speed(1.0f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //ブロック消しの音
                    case 6: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Speed(1.0f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //制限時間後半のBGM変化時
                    case 8: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Speed(0.75f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //タイトル画面点滅開始（消えたり表示されたり）
                    case 9: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Speed(1.0f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //回答ボタン表示
                    case 10: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Speed(1.0f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //終了前カウントダウンＢＧＭ
                    case 13: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Volume(0.90f); AppMain.SE_manag.Speed(2.5f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //IPLロゴ音
                    case 14: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Volume(0.75f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //キャラクター音
                    case 15: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Volume(0.75f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //背景音（気泡の音）
                    case 16: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Volume(0.75f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //水滴タップ
                    case 17: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Volume(0.75f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //画面漂わす用
                    case 18: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Volume(0.75f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    //1~3公開
                    case 19: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Volume(0.875f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;


                    //IPLボイス再生
                    case 20: AppMain.SE_manag.Loop(false);  AppMain.SE_manag.Volume(0.875f); AppMain.SE_manag.Pan(0.0f); AppMain.SE_manag.Play(); break;

                    // Code 26 plays once on option channel 0 at volume 1.0 * 0.75 = 0.75.
                    case 26: AppMain.SE_manag.OptionLoop(0, false); AppMain.SE_manag.OptionSpeed(0, 1.0f);  AppMain.SE_manag.OptionPan(0, 0.0f); AppMain.SE_manag.OptionVolume(0, 1.0f *0.75f); AppMain.SE_manag.OptionPlay(0); break;
                }
                // Marker goes up for every non-negative code except 26. That includes 2 and the
                // codes that were set up but not played.
                if (sePlay != 26)
                    AppMain.SE_manag.Marker = AppMain.SE_manag.Marker + 1;

             }
        }
		
        //////////////////////////
        // デバッグ用
        //////////////////////////
        public static void Deb(string mode)
        {
        }

		//////////////////////////
		// オフスクリーン画面クリア
		//////////////////////////
        public static void Clear()
        {
            // Sends all later drawing to the offscreen buffer and its 960x544 viewport before
            // clearing, so scene drawing done after Clear lands in offscreenTexture.
            graphics.SetFrameBuffer(offscreenFrameBuffer);	// フレームバッファの設定
            graphics.SetViewport(offscreenViewPort);		// ビューポートを設定
            graphics.SetClearColor(clearColor);				// 画面クリア色を設定
            graphics.Clear();								// クリア
        }

		//////////////////////////
		// オフスクリーンをスクリーンに描画
		//////////////////////////
        public static void Print()
        {
            // Meant to run after drawing into the buffer that Clear bound; the sprite shows
            // offscreenTexture as it stands at this point.
            offscreenSprite.Set(offscreenTexture);				// スプライトへテクスチャを設定
            offscreenSprite.Draw(0, 0, 0, 1.0f, -1.0f);			// テクスチャを 0 0 位置に上下反転して表示させる
        }

        //////////////////////////
        // ゲーム状態変更
        //////////////////////////
        public static void TargetChange(GAME_STATE TC)
        {
            // Only records the target and switches to WATING. The scene's inner loop must still
            // end before Main can reach the wait.
            targetState = TC;
            state = GAME_STATE.WATING;
        }

        //////////////////////////
        // 画面ロードウェイト
        //////////////////////////
        public static void LockTime()
        {
            // Starts the stopwatch on the first waiting pass only, so the elapsed time counts from
            // the first LockTime call after TargetChange.
            if (!stopwatch.IsRunning)
                stopwatch.Start();

            nowLoading.Update();
            nowLoading.Render();

            // WAIT is compared against milliseconds, so the loading screen stays for at least 4096
            // ms, about 4.1 seconds, before the target scene starts. Stop and Reset ready the
            // stopwatch for the next transition.
            if (stopwatch.ElapsedMilliseconds >= WAIT)
            {
                stopwatch.Stop();
                stopwatch.Reset();
                state = targetState;
                GC.Collect();
            }
        }

		//////////////////////////
		// リソース解放
		//////////////////////////
		public void Dispose()
		{
            //ここで画像を解放しないと、メモリエラー発生します
            //ボツになった画像もあるかもしれないので、あくまでも参考程度に思っていただけると
            nowLoading.Dispose();
            panel.Dispose();
            BUT_retry.Dispose();
            BUT_return.Dispose();
            collabo.Dispose();
            BUT_yes.Dispose();
            BUT_no.Dispose();
            BGM_manag.Dispose();
            SE_manag.Dispose();

            // Clearing the static fields after disposal drops every reference to the released
            // objects. Any later use of these fields finds null.
            nowLoading = null;
            panel = null;
            BUT_retry = null;
            BUT_return = null;
            collabo = null;
            BUT_yes = null;
            BUT_no = null;
            BGM_manag = null;
            SE_manag = null;
		}
	}
}
