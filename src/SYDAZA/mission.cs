/*
 * Runs the mission mode of the puzzle game as a per-frame state machine: Run is called once per
 * frame, moves dState through loading, mission selection, a tutorial, play, the collabo sequence,
 * and clear or time over, and returns a mode code to its caller. Mission takes the puzzle field,
 * timer, score and shared graphics from Puzzle02 and adds a select screen, a tutorial overlay, a
 * clear animation and a SaveMissionCrear2 record of cleared missions. The mission number is set in
 * SELECT_Update and read by TUTORIAL_Update, ClearChack and the GAME case, so it must stay set
 * until the clear slot is written. The other classes each load one PNG through LoadFile and share
 * a two-phase Load: false polls whether the file has loaded, and true slices sprites on its first
 * call and reports done on later calls.
 */
using System;

using System.IO;//+ファイルクラス

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

using Sub;
using Rpg;

namespace SYDAZA
{
    /// <summary>
    /// ミッションモードのメインクラス
    /// </summary>
    public class Mission : Puzzle02
    {
        /// <summary>
        /// Full-screen backdrop of the mission select screen, drawn at 0,0 by SELECT_Render.
        /// </summary>
        Graphic_MissionBack selectBack;
        /// <summary>
        /// Five mission buttons. Its Target (1 to 5, or 0 for none) is set by the hover checks in
        /// SELECT_Update and decides which button SELECT_Render draws highlighted.
        /// </summary>
        Graphic_MissionMenu menuBUT;
        /// <summary>
        /// Letter drop and spin shown in the CLEAR state. B_LOAD rewinds it with init before each
        /// new game.
        /// </summary>
        Graphic_Clear clearGra;
        Graphic_Message tutolialGra;
        Graphic_nextBUT nextBUT;
        /// <summary>
        /// Mark drawn over the button of each mission that clearData reports as cleared.
        /// </summary>
        Graphic_ClearSymbol symbol;
        int mission;//どのミッションに入っているか
        bool clear;//クリアフラグ
        FeadIn_And_Out feadInOut;//チュートリアル演出用フィールド
        SaveMissionCrear2 clearData;//ミッションクリアデータ

        /// <summary>
        /// パズルフィールドのコンストクラタ
        /// </summary>
        /// <param name="gra">グラフィックスコンテキスト</param>
        /// <param name="gp">パネルグラフィック</param>
        public Mission(ref GraphicsContext gra, ref Graphic_Panel gp, ref Graphic_Collabo gc,
            ref Graphic_Retry retryG, ref Graphic_Return returnG, ref Graphic_Yes yesG, ref Graphic_No noG)
            :base( gra, gp, gc, retryG, returnG, yesG, noG)
        {
            // Only the mission-specific objects are created here. None of them can draw until the
            // G_LOAD state of Run has taken its Load(false) and Load(true) to completion.
            selectBack = new Graphic_MissionBack();
            menuBUT = new Graphic_MissionMenu();
            clearGra = new Graphic_Clear();
            tutolialGra = new Graphic_Message();
            nextBUT=new Graphic_nextBUT();
            // Read in G_LOAD, marked in the GAME state, and written to storage in the CLEAR state.
            clearData = new SaveMissionCrear2();
            symbol = new Graphic_ClearSymbol();
        }

        //メインルーチン
        public int Run(ref int sePlay)
        {
            // Each state may replace this default of 0. The caller gets -1 while files load or
            // saves finish, 15 right after B_LOAD, 13 on the frame the tutorial ends, 10 when the
            // time-over animation ends, 1, 14 or 16 from the states below.
            int retMode = 0;
            // se is copied in from the caller, may be changed by any state or update method during
            // the frame, and is written back to sePlay before returning.
            se = sePlay;

            // clear is only ever ORed here, so a goal once met stays met until B_LOAD resets it.
            // The check runs in every state, START and TUTORIAL included, whenever mission is 1 to
            // 5.
            if (mission != 0)//0はチュートリアル除外
                clear |= ClearChack();

            // TimerCount(TIMER_MODE.Totle) is skipped only in GAME, GAME_MOTION and COLLABO_IN and
            // runs in every other state.
            if (dState != DRAW_STATE.GAME &&
                        dState != DRAW_STATE.GAME_MOTION &&
                        dState != DRAW_STATE.COLLABO_IN)
                TimerCount(TIMER_MODE.Totle);

            switch (dState)
            {
                // Each failed step breaks out with retMode -1, so this case runs again on every
                // frame until all steps pass. The shown classes' Load(true) returns false on the
                // call that slices their sprites and true afterwards. For example, the frame that
                // slices selectBack breaks before menuBUT, and menuBUT is sliced on the next
                // frame.
                case DRAW_STATE.G_LOAD:
                    /*ファイルロード*/
                    retMode = -1;
                    //モード情報ロード
                    if (!clearData.LoadData())
                        break;
                    if (!saveCollabo.LoadData())
                        break;

                    //画像ロード
                    if (!time.Load(false))
                        break;
                    if (!mainBack.Load(false))
                        break;
                    if (!num1to9.Load(false))
                        break;
                    if (!num0to9.Load(false))
                        break;
                    if (!startGra.Load(false))
                        break;
                    if (!resultGra.Load(false))
                        break;
                    if (!play.Load(false))
                        break;
                    if (!pause.Load(false))
                        break;
                    if (!strPlay.Load(false))
                        break;
                    if (!strRetry.Load(false))
                        break;
                    if (!gotoTitle.Load(false))
                        break;
                    if (!pauseBack.Load(false))
                        break;
                    if (!mesBox.Load(false))
                        break;
                    if (!clockIco.Load(false))
                        break;
                    if (!plus.Load(false))
                        break;
                    if (!cancel.Load(false))
                        break;
                    if (!selectBack.Load(false))
                        break;
                    if (!menuBUT.Load(false))
                        break;
                    if (!clearGra.Load(false))
                        break;
                    if (!overGra.Load(false))
                        break;
                    if (!tutolialGra.Load(false))
                        break;
                    if (!nextBUT.Load(false))
                        break;
                    if (!symbol.Load(false))
                        break;
                    
                    // Reached only in a frame where every file above reports loaded. From here
                    // each object builds its sprites from its loaded buffer, one new object per
                    // frame.
                    if (!time.Load(true))
                        break;
                    if (!mainBack.Load(true))
                        break;
                    if (!num1to9.Load(true))
                        break;
                    if (!num0to9.Load(true))
                        break;
                    if (!startGra.Load(true))
                        break;
                    if (!resultGra.Load(true))
                        break;
                    if (!play.Load(true))
                        break;
                    if (!pause.Load(true))
                        break;
                    if (!strPlay.Load(true))
                        break;
                    if (!strRetry.Load(true))
                        break;
                    if (!gotoTitle.Load(true))
                        break;
                    if (!pauseBack.Load(true))
                        break;
                    if (!mesBox.Load(true))
                        break;
                    if (!clockIco.Load(true))
                        break;
                    if (!plus.Load(true))
                        break;
                    if (!cancel.Load(true))
                        break;
                    if (!selectBack.Load(true))
                        break;
                    if (!menuBUT.Load(true))
                        break;
                    if (!clearGra.Load(true))
                        break;
                    if (!overGra.Load(true))
                        break;
                    if (!tutolialGra.Load(true))
                        break;
                    if (!nextBUT.Load(true))
                        break;
                    if (!symbol.Load(true))
                        break;
                    
                    // Set only in a frame where every Load(true) returned true.
                    dState = DRAW_STATE.B_LOAD;
                    break;

                // Entered after G_LOAD, after a time over, after choice 1 on the result screen or
                // choice 2 in pause, and after the clear save finishes. Each time it prepares a
                // new game and then returns to SELECT.
                case DRAW_STATE.B_LOAD:
                    //クラス生成
                    score = new Score_Control();
                    // New objects replace the score, touch input and GameTension state of the last
                    // attempt.
                    touch = new InputTouch();
                    gameTens = new GameTension();

                    //変数初期化
                    CRC.init(true);//ゲーム制御クラス初期化
                    lengthX = MaxLengthX;//フィールドサイズ
                    lengthY = MaxLengthY;
                    startGra.init();//スタート演出初期化

                    // Puts the clear letters back above the screen with no spin, so the next CLEAR
                    // starts from the beginning.
                    clearGra.init();

                    FieldSet(true, 6);//レベル6
                    // Elapse starts at 0 here. Choosing mission 4 later replaces it with half of
                    // timer.Limit.
                    timer.Elapse = 0;
                    timer.Mass = 50;

                    // With mission at 0 ClearChack stops running, and resetting clear keeps an
                    // earlier success out of the next attempt.
                    mission = 0;
                    clear = false;

                    dState = DRAW_STATE.SELECT;
                    retMode = 15;
                    break;

                // START_Render also runs on the frame that moves to GAME.
                case DRAW_STATE.START:
                    /*スタート画面*/
                    if (START_Update())
                        dState = DRAW_STATE.GAME;

                    START_Render();
                    retMode = 14;
                    break;
                
                case DRAW_STATE.GAME:
                    /*ゲーム画面*/
                    if (!clear)
                    {
                        // Play goes on while the goal is unmet, and TIME_OVER follows once
                        // timer.Elapsed_OverChack reports true. clear is tested first, so a goal
                        // met on the same frame the time runs out still goes to CLEAR.
                        GAME_Update();

                        if (timer.Elapsed_OverChack())
                            dState = DRAW_STATE.TIME_OVER;
                    }
                    else
                    {
                        // This must run before CLEAR_Update zeroes mission. Clear(mission - 1)
                        // stores missions 1..5 in slots 0..4, the same slots that ClearFlag reads
                        // in SELECT_Render. For example, mission 3 writes slot 2.
                        dState = DRAW_STATE.CLEAR;
                        clearData.Clear(mission-1);
                        se = 8;
                    }
                        
                    // GAME_Render also runs on the frame that switches to CLEAR or TIME_OVER.
                    GAME_Render();
                    break;

                case DRAW_STATE.GAME_MOTION:
                    /*グラビティ状態*/
                    if (GAME_MOTION_Update())
                    {
                        // The &= evaluates both sides, so FieldNewPanel runs every frame even when
                        // FieldFall returns false. Play resumes only when both report true.
                        bool flag = FieldFall();//フィールドを満杯確認をする 引数:パズルフィールド配列添字
                        flag &= FieldNewPanel();//新パネルを出す
                        if (flag)
                            dState = DRAW_STATE.GAME;
                    }

                    GAME_Render();
                    break;

                case DRAW_STATE.COLLABO_IN:
                    /*コラボ演出*/
                    if (COLLABO_IN_Update())
                    {
                        // A collabo counts as a success while CRC.Time is still under CRC.Time_Limit.
                        dState = (CRC.Time < CRC.Time_Limit) ? 
                            DRAW_STATE.COLLABO_SUCC : DRAW_STATE.COLLABO_BAD;
                    }

                    COLLABO_IN_Render();
                    break;

                // COLLABO_BAD, COLLABO_SUCC and COLLABO_COMBO call no render method of their own
                // and change state after a single frame.
                case DRAW_STATE.COLLABO_BAD:
                    /*コラボ失敗*/
                    COLLABO_BAD_Update();
                    // Calls CRC.init with false, unlike the init(true) in B_LOAD. Play then
                    // resumes through GAME_MOTION.
                    CRC.init(false);
                    dState = DRAW_STATE.GAME_MOTION;
                    break;

                case DRAW_STATE.COLLABO_SUCC:
                    /*コラボ成功*/
                    COLLABO_SUCC_Update();
                    dState = DRAW_STATE.COLLABO_ANIME;
                    break;

                case DRAW_STATE.COLLABO_ANIME:
                    /*コラボアニメ*/
                    int collaAnime = COLLABO_ANIMA_Update();
                    // A return of 3 moves on to COLLABO_COMBO. A return of 1 renders with false,
                    // and any other value renders with true.
                    if (collaAnime == 3)
                        dState = DRAW_STATE.COLLABO_COMBO;

                    COLLABO_ANIME_Render((collaAnime == 1) ? false : true);
                    break;

                case DRAW_STATE.COLLABO_COMBO:
                    /*足し声なし*/
                    if (COLLABO_COMBO_Update())
                    {
                        // true loops back to COLLABO_IN for another collabo. false returns to
                        // play.
                        dState = DRAW_STATE.COLLABO_IN;
                    }
                    else
                    {
                        dState = DRAW_STATE.GAME;
                    }

                    break;

                case DRAW_STATE.TIME_OVER:
                    /*タイムオーバー*/
                    retMode = 14;
                    // overGra.Anime is polled every frame. When it reports true, the stopwatch is
                    // stopped and zeroed, retMode is 10 for that one frame, and a new game is
                    // prepared through B_LOAD.
                    if (overGra.Anime())
                    {
                        retMode = 10;
                        stopwatch.Stop();
                        stopwatch.Reset();
                        dState = DRAW_STATE.B_LOAD;
                    }

                    TIME_OVER_Render();
                    break;

                case DRAW_STATE.RESULT:
                    /*リザルト*/
                    int retnum = RESULT_Update();
                    // 1 starts over through B_LOAD. 2 stays in RESULT and returns 1 to the caller.
                    // Any other value only redraws.
                    if (retnum == 1)
                    {
                        dState = DRAW_STATE.B_LOAD;
                    }
                    else if (retnum == 2)
                    {
                        retMode = 1;
                    }

                    RESULT_Render();

                    break;

                case DRAW_STATE.POSE:
                    /*ポーズ*/
                    switch (POSE_Update())
                    {
                        // Choice 3 leaves dState at POSE and returns 1. Any value other than 1 to
                        // 3 keeps pause open and returns 16.
                        case 1:
                            dState = DRAW_STATE.GAME;
                            break;

                        case 2:
                            dState = DRAW_STATE.B_LOAD;
                            break;

                        case 3:
                            retMode = 1;
                            break;

                        default:
                            retMode = 16;
                            break;

                    }
                    POSE_Render();
                    break;

                case DRAW_STATE.SELECT:
                    /* 選択 */
                    mission=0;
                    // mission is zeroed here on every frame so ClearChack stays off. SELECT_Update
                    // sets mission to 1 to 5 only on the frame a mission button is chosen, and the
                    // state then becomes TUTORIAL.
                    switch (SELECT_Update())
                    {
                        case 1:
                            dState =DRAW_STATE.TUTORIAL;
                            break;

                        case 2:
                            retMode = 1;
                            break;
                    }
                    SELECT_Render();
                    break;

                case DRAW_STATE.CLEAR:
                    /* クリア */
                    retMode = 14;
                    // Touch input is dropped on every frame of the animation. Once clearGra.Anime
                    // reports done, the state changes, the stopwatch is zeroed, the count from
                    // MazeCounts is added to saveCollabo, and saving of both objects begins.
                    if (CLEAR_Update())
                    {
                        touch.Update();
                        dState = DRAW_STATE.NEXT_TRY;
                        touch.AllClear();
                        clearData.SaveData();
                        stopwatch.Stop();
                        stopwatch.Reset();
                        saveCollabo.Count(MazeCounts());
                        saveCollabo.SaveCollabo();
                        clearData.SaveData();
                        retMode = 14;
                    }

                    CLEAR_Render();
                    break;

                case DRAW_STATE.NEXT_TRY:
                    /* 再チャレンジ(セーブ終わり待機) */
                    retMode = -1;
                    // Nothing is drawn while waiting. FileMove runs on both save objects only
                    // after both report their save finished, then B_LOAD sets up the next
                    // selection.
                    if (saveCollabo.SaveEndChack() && clearData.SaveEndChack())
                    {
                        dState = DRAW_STATE.B_LOAD;
                        saveCollabo.FileMove();
                        clearData.FileMove();
                    }
                    break;

                default:
                    /*チュートリアル*/
                    retMode = 14;
                    // Every dState not listed above, including TUTORIAL entered from SELECT, is
                    // handled as the tutorial.
                    if(TUTORIAL_Update())
                    {
                        dState=DRAW_STATE.START;
                        Random rand =new Random();
                        // rand.Next(2) returns 0 or 1, so se becomes 14 or 15 as play starts.
                        se = 14+rand.Next(2);
                        retMode = 13;
                    }
                    TUTORIAL_Render();
                    break;
            }

            sePlay = se;
            return retMode;
        }

        /// <summary>
        /// 全てのファイルの解放
        /// </summary>
        public new void Dispose()
        {
            //自クラスの解放
            selectBack.Dispose();
            // Because of new, this hides Puzzle02's Dispose: only a call through a Mission-typed
            // reference reaches it. Every object is nulled after disposal, so a second call would
            // hit a null reference at once.
            menuBUT.Dispose();
            clearGra.Dispose();
            tutolialGra.Dispose();
            nextBUT.Dispose();
            symbol.Dispose();
            clearData.Dispose();

            selectBack = null;
            menuBUT = null;
            clearGra = null;
            tutolialGra = null;
            nextBUT = null;
            symbol = null;
            clearData = null;

            //親クラスの関連なので続けて解放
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
            // The inherited save objects are released together with the images.
            saveCollabo.Dispose();
            saveHigh.Dispose();

            mainBack = null;
            time = null;
            num0to9 = null;
            num1to9 = null;
            startGra = null;
            resultGra = null;
            play = null;
            pause = null;
            strPlay = null;
            strRetry = null;
            gotoTitle = null;
            pauseBack = null;
            mesBox = null;
            clockIco = null;
            plus = null;
            cancel = null;
            overGra = null;
            saveCollabo = null;
            saveHigh = null;

            //起動時生成のクラス
            stopwatch = null;

            //ゲーム内クラス
            touch = null;
        }

        /*セレクト画面更新*/
        private int SELECT_Update()
        {
            // The first pass uses the current touch position to set the highlights. The second
            // pass uses PosLastX/PosLastY to act on a finished touch. The box arguments match the
            // positions and the 90×450 size used to draw the buttons in SELECT_Render.
            touch.Update();
            int ret = 0;

            //ガイド画面(チュートリアル呼び出し)
            if (BUT_Collosion.Box(touch.PosX, touch.PosY, 180, 54, 90, 450))
            {
                // se becomes 13 only on the frame the highlight moves to this button. While the
                // finger is held, Target is already 1 and se is left alone.
                se = (menuBUT.Target == 1) ? se : 13;
                menuBUT.Target = 1;
            }
            else if (BUT_Collosion.Box(touch.PosX, touch.PosY, 310, 54, 90, 450))
            {
                se = (menuBUT.Target == 2) ? se : 13;
                menuBUT.Target = 2;
            }
            else if (BUT_Collosion.Box(touch.PosX, touch.PosY, 440, 54, 90, 450))
            {
                se = (menuBUT.Target == 3) ? se : 13;
                menuBUT.Target = 3;
            }
            else if (BUT_Collosion.Box(touch.PosX, touch.PosY, 570, 54, 90, 450))
            {
                se = (menuBUT.Target == 4) ? se : 13;
                menuBUT.Target = 4;
            }
            else if (BUT_Collosion.Box(touch.PosX, touch.PosY, 700, 54, 90, 450))
            {
                se = (menuBUT.Target == 5) ? se : 13;
                menuBUT.Target = 5;
            }
            else
                menuBUT.Target = 0;

            //リターンボタン
            if (BUT_Collosion.Box(touch.PosX, touch.PosY, 840, 454, 70, 70))
            {
                // Same rule as the mission buttons: se becomes 13 only when this highlight turns
                // on.
                se = (returnBUT.State) ? se : 13;
                returnBUT.State = true;
            }
            else
                returnBUT.State = false;

            /* ガイド画面ボタン処理 */
            if (BUT_Collosion.Box(touch.PosLastX, touch.PosLastY, 840, 454, 70, 70))
            {
                // The return button is tested before the mission buttons. It returns 2, which Run
                // turns into retMode 1.
                touch.AllClear();
                returnBUT.State = true;
                ret = 2;
                se = 0;
            }

            //どこががやタッチされたかを処理する
            else if (BUT_Collosion.Box(touch.PosLastX, touch.PosLastY, 180, 54, 90, 450))
            {
                // Each mission button clears touch input, removes the highlight, stores its
                // mission number and builds a new FeadIn_And_Out for the tutorial. Only the last
                // constructor argument differs: 1, 4, 6, 7 or 8 for missions 1 to 5.
                touch.AllClear();
                menuBUT.Target = 0;
                mission = 1;
                feadInOut = new FeadIn_And_Out(new POSITION(315, -510), new POSITION(315, 19),
                    new POSITION(315, 544), new POSITION(0, 10), 1);
                ret = 1;
                se = 0;
            }
            else if (BUT_Collosion.Box(touch.PosLastX, touch.PosLastY, 310, 54, 90, 450))
            {
                touch.AllClear();
                menuBUT.Target = 0;
                mission = 2;
                feadInOut = new FeadIn_And_Out(new POSITION(315, -510), new POSITION(315, 19),
                    new POSITION(315, 544), new POSITION(0, 10), 4);
                feadInOut.Update(true);
                ret = 1;
                se = 0;
            }
            else if (BUT_Collosion.Box(touch.PosLastX, touch.PosLastY, 440, 54, 90, 450))
            {
                touch.AllClear();
                menuBUT.Target = 0;
                mission = 3;
                feadInOut = new FeadIn_And_Out(new POSITION(315, -510), new POSITION(315, 19),
                    new POSITION(315, 544), new POSITION(0, 10), 6);
                feadInOut.Update(true);
                ret = 1;
                se = 0;
            }
            else if (BUT_Collosion.Box(touch.PosLastX, touch.PosLastY, 570, 54, 90, 450))
            {
                touch.AllClear();
                menuBUT.Target = 0;
                mission = 4;
                feadInOut = new FeadIn_And_Out(new POSITION(315, -510), new POSITION(315, 19),
                    new POSITION(315, 544), new POSITION(0, 10), 7);
                feadInOut.Update(true);
                // Only mission 4 changes the timer before play. Elapse starts at half of Limit
                // instead of the 0 set in B_LOAD, for example 50 when Limit is 100.
                timer.Elapse = timer.Limit / 2;
                ret = 1;
                se = 0;
            }
            else if (BUT_Collosion.Box(touch.PosLastX, touch.PosLastY, 700, 54, 90, 450))
            {
                touch.AllClear();
                menuBUT.Target = 0;
                mission = 5;
                feadInOut = new FeadIn_And_Out(new POSITION(315, -510), new POSITION(315, 19),
                    new POSITION(315, 544), new POSITION(0, 10), 8);
                feadInOut.Update(true);
                ret = 1;
                se = 0;
            }

            //指がタッチパネルから離れたが、どこにもボタンがタッチされなかった場合
            else if (touch.CountOld > 0 && touch.Count == 0)
            {
                // A release that hit no button sets se to 1, clears the touch state and reads it
                // again.
                se = 1;
                touch.AllClear();
                touch.Update();
            }
            // 0 means no action, 1 means a mission was chosen, and 2 means the return button.
            return ret;
        }

        /* クリア画面更新 */
        public bool CLEAR_Update()
        {
            // Touch input is cleared on every frame of the clear animation, so taps made during it
            // are discarded.
            touch.AllClear();
            mission = 0;//チュートリアルに移行する可能性があるのでここで

            // Becomes true only after the letters have landed, paused and spun. See
            // Graphic_Clear.Anime.
            return clearGra.Anime();
        }

        /* チュートリアル更新 */
        bool TUTORIAL_Update()
        {
            // flag makes feadInOut advance on this call. end tells Run to leave the tutorial and
            // start play.
            bool flag = false;
            bool end = false;
            touch.Update();
            TimerCount(TIMER_MODE.Totle);

            // Input is read only while tutolialGra.Tolerance.Y is 0. At any other value the next
            // button neither tracks the finger nor accepts a tap.
            if (tutolialGra.Tolerance.Y == 0)
            {
                //ボタン押し込み確認
                if (BUT_Collosion.Box(touch.PosX, touch.PosY, 645, 20, 40, 250))
                {
                    // Hovering keeps the next button lit and sets se to 13 on its first frame.
                    // Otherwise State flips each time timer.Total is a multiple of 40, so the
                    // button blinks.
                    se = (nextBUT.State) ? se : 13;
                    nextBUT.State = true;
                }
                else if (timer.Total % 40 == 0)
                    nextBUT.State ^= true;

                //押したボタンを離したか確認
                if (BUT_Collosion.Box(touch.PosLastX, touch.PosLastY, 645, 20, 40, 250))
                {
                    // A release on the next button sets flag, so the feadInOut.Update call below
                    // receives true.
                    se = 0;
                    flag = true;
                    touch.AllClear();
                    touch.Update();
                }
                //指が離れたが、どこにも触れていない場合
                else if (touch.CountOld > 0 && touch.Count == 0)
                {
                    se = 1;
                    touch.AllClear();
                    touch.Update();
                }
            }

            //演出用フィールドの移動 
            if (feadInOut.Update(flag))
            {
                // feadInOut.Update(flag) runs on every call. When it returns true, the mission's
                // Count threshold decides between ending and another Update(true): 4, 6, 7, 8 or 9
                // for missions 1 to 5. A mission outside 1 to 5 matches no case, so end stays
                // false.
                switch (mission)//仕切りの指定
                {
                    case 1:
                        if (feadInOut.Count >= 4)
                            end = true;
                        else
                            feadInOut.Update(true);
                        break;

                    case 2:
                        if (feadInOut.Count >= 6)
                            end = true;
                        else
                            feadInOut.Update(true);
                        break;

                    case 3:
                        if (feadInOut.Count >= 7)
                            end = true;
                        else
                            feadInOut.Update(true);
                        break;

                    case 4:
                        if (feadInOut.Count >= 8)
                            end = true;
                        else
                            feadInOut.Update(true);
                        break;

                    case 5:
                        if (feadInOut.Count >= 9)
                            end = true;
                        else
                            feadInOut.Update(true);
                        break;
                }
            }
            return end;
        }

        /* セレクト画面描画 */
        public void SELECT_Render()
        {
            // Uses the same clear color as the other two render methods. The backdrop is drawn
            // first, then the buttons, then the clear marks.
            graphics.SetClearColor(34, 98, 61, 250);
            graphics.Clear();
            Rpg.Draw2D.AutoClearTexts();//新

            selectBack.Draw();
            returnBUT.DrawBUT(840, 454);

            // The buttons sit 130 px apart from x 180 to 700. DrawBUT highlights index i when
            // menuBUT.Target is i+1.
            menuBUT.DrawBUT(0, 180, 54);
            menuBUT.DrawBUT(1, 310, 54);
            menuBUT.DrawBUT(2, 440, 54);
            menuBUT.DrawBUT(3, 570, 54);
            menuBUT.DrawBUT(4, 700, 54);

            // ClearFlag(0) to ClearFlag(4) are missions 1 to 5. Each mark sits 14 px left of and
            // 16 px above its column, for example at 166,38 against 180,54.
            if (clearData.ClearFlag(0))
                symbol.Draw(166, 38);
            if (clearData.ClearFlag(1))
                symbol.Draw(296, 38);
            if (clearData.ClearFlag(2))
                symbol.Draw(426, 38);
            if (clearData.ClearFlag(3))
                symbol.Draw(556, 38);
            if (clearData.ClearFlag(4))
                symbol.Draw(686, 38);

            graphics.SwapBuffers();
        }

        /* クリア画面描画 */
        public void CLEAR_Render()
        {
            graphics.SetClearColor(34, 98, 61, 250);
            graphics.Clear();
            Rpg.Draw2D.AutoClearTexts();//新

            // Draws the same play screen as TUTORIAL_Render: the field, the bar, time.Draw with
            // Limit and Elapse, the backdrop, the pause button, the level and the score. The clear
            // letters go on top.
            FieldRender(field_posX, field_posY);

            Rpg.Draw2D.FillRect(0xff9fa5b9, 71, 280, 56, 230);//アメバー

            time.Draw(timer.Limit, timer.Elapse, 59, 280);

            mainBack.Draw();
            pause.DrawBUT(830, 320);

            num1to9.Draw(CRC.Level, 54, 58);
            num0to9.SwingNumberSet(score.Score);
            num0to9.DrawSwing(875, 50);

            // Draws the positions and angle that clearGra.Anime advanced during CLEAR_Update.
            clearGra.Draw_GameClear();
            graphics.SwapBuffers();
        }

        /* チュートリアル描画 */
        public void TUTORIAL_Render()
        {
            graphics.SetClearColor(34, 98, 61, 250);
            graphics.Clear();
            Rpg.Draw2D.AutoClearTexts();//新

            FieldRender(field_posX, field_posY);

            Rpg.Draw2D.FillRect(0xff9fa5b9, 71, 280, 56, 230);//アメバー

            time.Draw(timer.Limit, timer.Elapse, 59, 280);

            mainBack.Draw();
            pause.DrawBUT(830, 320);

            num1to9.Draw(CRC.Level, 54, 58);
            num0to9.SwingNumberSet(score.Score);
            num0to9.DrawSwing(875, 50);

            // The image index is feadInOut.Count - 1. It is drawn at the position feadInOut moves
            // on each update.
            tutolialGra.Draw(feadInOut.Count - 1, feadInOut.position.X, feadInOut.position.Y);

            // The next button is drawn only while feadInOut.State is 3.
            if (feadInOut.State == 3)
                nextBUT.DrawBUT(645, 19);
            graphics.SwapBuffers();
        }

        /*クリア判定*/
        bool ClearChack()
        {
            // Returns true when the selected mission's goal is met. Mission 0 or any value outside
            // 1 to 5 returns false.
            bool flag = false;

            switch (mission)
            {
                case 1:
                    // Mission 1 needs CRC.Level to equal 9 exactly.
                    if (CRC.Level == 9)
                        flag = true;
                    break;

                case 2:
                    // MazeSumUp is called on every check, before MazeSum is compared with 3, and
                    // the check runs on every frame while mission is 2.
                    score.MazeSumUp();
                    if (score.MazeSum >= 3)
                        flag = true;
                    break;

                case 3:
                    // Mission 3 needs a score of 30000 or more.
                    if (score.Score >= 30000)
                        flag = true;
                    break;

                case 4:
                    // Mission 4 passes once timer.Elapse is 0 or below. SELECT_Update starts it at
                    // half of timer.Limit.
                    if (timer.Elapse <= 0)
                        flag = true;
                    break;

                case 5:
                    // Mission 5 needs CRC.Combo to be 2 or more.
                    if (CRC.Combo > 1)
                        flag = true;
                    break;
            }

            return flag;
        }
    }

    //*********
    //*クラス**
    //*********

    /* ミッションモードの背景クラス */
    public class Graphic_MissionBack : IDisposable
    {
        /// <summary>
        /// Created only by Load(true). Draw and Dispose need that call to have happened.
        /// </summary>
        private SpriteSet spSet;
        private LoadFile load;
        private bool flag;

        /// <summary>
        /// クラス初期化
        /// </summary>
        public Graphic_MissionBack()
        {
            //画像読み込み
            load = new LoadFile(@"/Application/graphics/mission/back_mission.png");
            // Records whether Load(true) has already built the sprite, so the build runs only
            // once.
            flag = false;
        }

        /// <summary>
        /// 画像読み込み、スプライトセットのセット
        /// </summary>
        /// <param name="mode">false:読み込み true:切り出し</param>
        /// <returns>今まで</returns>
        public bool Load(bool mode)
        {
            // Called with false until the file is loaded, then with true. The first true call
            // wraps the whole buffer in one Texture2D and returns false. Later calls return true
            // without building again.
            if (!mode)
            {
                return load.LoadFlag;
            }
            else
            {
                if (!flag)
                {
                    //スプライトの切り分け
                    spSet = new SpriteSet();
                    spSet.Set(new Texture2D(load.GetBuffer(), false));
                    flag = true;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 背景描画
        /// </summary>
        /// <param name="x">コッチから見て左上の座標</param>
        /// <param name="y">コッチから見て左上の座標</param>
        public void Draw(int x, int y)
        {
            spSet.Draw(x, y);
        }

        /// <summary>
        /// 背景描画オーバーロード
        /// </summary>
        public void Draw()
        {
            Draw(0, 0);
        }

        /// <summary>
        /// 解放処理
        /// </summary>
        public void Dispose()
        {
            // Before Load(true) spSet is still null, so disposing earlier would hit a null
            // reference.
            load.Dispose();
            load = null;
            spSet.Dispose();
            spSet = null;
        }
    }

    /* ミッションモードのメニューボタンクラス */
    public class Graphic_MissionMenu : IDisposable
    {
        /// <summary>
        /// The first index is 0 for normal and 1 for focused. The second index is the button, 0 to
        /// 4.
        /// </summary>
        private SpriteSet[,] spSet;
        private LoadFile load;
        private bool flag;
        /// <summary>
        /// 0 means no button is highlighted. 1 to 5 select buttons 0 to 4.
        /// </summary>
        int target;

        /// <summary>
        /// クラス初期化
        /// </summary>
        public Graphic_MissionMenu()
        {
            //画像読み込み
            load = new LoadFile(@"/Application/graphics/mission/mission_menu.png");

            //添字0は通常画像、添字1はフォーカス時の画像
            spSet = new SpriteSet[2, 5];

            flag = false;
            target = 0;
        }

        /// <summary>
        /// 画像読み込み、スプライトセットのセット
        /// </summary>
        /// <param name="mode">false:読み込み true:切り出し</param>
        /// <returns>読み込み状況</returns>
        public bool Load(bool mode)
        {
            if (!mode)
            {
                return load.LoadFlag;
            }
            else
            {
                if (!flag)
                {
                    //スプライトの切り分け
                    Image img = new Image(load.GetBuffer());

                    // Buttons come from the image in reverse order. Image column i becomes index 4
                    // - i, so the strip at x 0 is index 4 and the strip at x 360 is index 0. Row j
                    // at y 0 or 450 gives the normal or the focused image.
                    for (int j = 0; j < 2; j++)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            spSet[j, 4 - i] = new SpriteSet();
                            spSet[j, 4 - i].SetImage(img, i * 90, j * 450, 90, 450);
                        }
                    }
                    flag = true;
                    // The Image is needed only for slicing and is released once all ten sprites
                    // are set.
                    img.Dispose();
                    img = null;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// フォーカスがあっているパネル番号のセッタ
        /// </summary>
        public int Target
        {
            get { return target; }
            // Values above 5 become 0, which highlights nothing. Other values are kept as given,
            // negatives included.
            set { target = (value > 5) ? 0 : value; }
        }

        /// <summary>
        /// ボタン描画
        /// </summary>
        /// <param name="index">0から添字を振って管理</param>
        /// <param name="x">コッチから見て左上の座標</param>
        /// <param name="y">コッチから見て左上の座標</param>
        public void Draw(int index, int x, int y)
        {
            // Always draws the normal image, whatever Target is.
            spSet[0, index].Draw(x, y);
        }

        /// <summary>
        /// ボタン描画
        /// </summary>
        /// <param name="index">0~4までふって管理</param>
        /// <param name="x">コッチから見て左上の座標</param>
        /// <param name="y">コッチから見て左上の座標</param>
        public void DrawBUT(int index, int x, int y)
        {
            // Target is 1-based and index is 0-based. For example, Target 3 highlights index 2,
            // which SELECT_Render draws at x 440.
            if (index == target - 1)//1~5　→　0~4
            {
                spSet[1, index].Draw(x, y);
            }
            else
            {
                spSet[0, index].Draw(x, y);
            }
        }

        /// <summary>
        /// 解放処理
        /// </summary>
        public void Dispose()
        {
            load.Dispose();
            load = null;
            // All ten sprites must exist, so this must follow Load(true).
            for (int j = 0; j < spSet.GetLength(0); j++)
                for (int i = 0; i < spSet.GetLength(1); i++)
                    spSet[j, i].Dispose();
            for (int j = 0; j < spSet.GetLength(0); j++)
                for (int i = 0; i < spSet.GetLength(1); i++)
                    spSet[j, i] = null;
        }

    }

    /* クリア画面の演出クラス */
    public class Graphic_Clear : IDisposable
    {
        /// <summary>
        /// Pixels each letter falls per Anime call.
        /// </summary>
        const int speed = 12;
        private SpriteSet[] spSet;
        private LoadFile load;
        private bool flag;

        /// <summary>
        /// Only read and written through Time.
        /// </summary>
        int time;//演出時間

        /// <summary>
        /// Current top-left of each of the four letters. Anime changes only Y.
        /// </summary>
        POSITION[] moji;
        POSITION[] target;
        /// <summary>
        /// true once a letter has reached its target Y.
        /// </summary>
        bool[] mojiFlag;
        /// <summary>
        /// Added to 270 for every letter when drawing. It rises by 24 per call after the pause.
        /// </summary>
        int angle;
        /// <summary>
        /// Number of calls to pause between landing and spinning.
        /// </summary>
        int wait;


        /// <summary>
        /// クラス初期化
        /// </summary>
        public Graphic_Clear()
        {
            //コンストラクタ
            spSet = new SpriteSet[4];
            load = new LoadFile(@"/Application/graphics/effect/clear.png");
            flag = false;

            moji = new POSITION[4];
            for (int i = 0; i < moji.GetLength(0); i++)
                moji[i] = new POSITION();
            target = new POSITION[4];
            for (int i = 0; i < target.GetLength(0); i++)
                target[i] = new POSITION();
            mojiFlag = new bool[4];

            // Called here and again from Mission's B_LOAD, so each clear replays from the start.
            init();
        }

        //初期化処理
        public void init()
        {
            moji[0].X = 450;
            moji[1].X = 450;
            moji[2].X = 450;
            moji[3].X = 450;

            // The letters start stacked 126 px apart above the screen. Each one falls 524 px to
            // its target, for example -126 to 398 for letter 0, so all four land on the same call.
            moji[0].Y = -126;
            moji[1].Y = -252;
            moji[2].Y = -378;
            moji[3].Y = -504;

            target[0].X = 300;
            target[1].X = 300;
            target[2].X = 300;
            target[3].X = 300;

            target[0].Y = 398;
            target[1].Y = 272;
            target[2].Y = 146;
            target[3].Y = 20;

            for (int i = 0; i < mojiFlag.GetLength(0); i++)
                mojiFlag[i] = false;

            angle = 0;
            wait = 45;  
        }

        /// <summary>
        /// 画像読み込み、スプライトセットのセット
        /// </summary>
        /// <param name="mode">false:読み込み true:切り出し</param>
        /// <returns>ままで</returns>
        public bool Load(bool mode)
        {
            if (!mode)
            {
                return load.LoadFlag;
            }
            else
            {
                if (!flag)
                {
                    //スプライトの切り分け
                    Image img = new Image(load.GetBuffer());
                    for (int i = 0; i < 4; i++)
                    {
                        spSet[i] = new SpriteSet();
                        // Four 126×126 letters lie side by side at x 0, 126, 252 and 378.
                        spSet[i].SetImage(img, 126 * i, 0, 126, 126);
                    }
                    flag = true;
                    img.Dispose();
                    img = null;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 演出時間のセッタ
        /// </summary>
        public int Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// 文字パーツ描画
        /// </summary>
        /// <param name="index">文字の添字</param>
        /// <param name="x">コッチから見て左上の座標</param>
        /// <param name="y">コッチから見て左上の座標</param>
        /// <param name="ang">文字の角度</param>
        public void Draw(int index, int x, int y, int ang)
        {
            spSet[index].Draw(x, y, ang);
        }

        /// <summary>
        /// メイン画面から呼び出せる描画処理
        /// </summary>
        public void Draw_GameClear()
        {
            // All four letters share one rotation, offset by 270.
            Draw(0, moji[0].X, moji[0].Y, angle+270);
            Draw(1, moji[1].X, moji[1].Y, angle+270);
            Draw(2, moji[2].X, moji[2].Y, angle+270);
            Draw(3, moji[3].X, moji[3].Y, angle+270);           
        }      
        
        /// <summary>
        /// 演出処理
        /// </summary>
        /// <returns>アニメが終了しているか確認できる戻り値</returns>
        public bool Anime()
        {
            //描画位置を決める
            bool ret = true;

            // Trace after init: each letter moves 12 px for 43 calls to Y -126 + 516 = 390, and
            // the 44th call snaps it to 398. Calls 45 to 89 count wait down from 45. Calls 90 to
            // 120 turn angle up to 744. The 121st call returns true.
            for(int i=0;i<4;i++)
            {
                // ret uses each flag before this call's move, so a letter that lands now counts
                // only from the next call.
                ret &= mojiFlag[i];

                if (!mojiFlag[i])
                {
                    //文字の移動
                    if(i>=0 && i<4)
                    {
                        // Snaps instead of overshooting: from 390, 390 + 12 = 402 is not below
                        // 398, so Y is set to 398 and the letter is marked landed.
                        if(moji[i].Y+speed<target[i].Y)
                        {
                            moji[i].Y += speed;
                        }
                        else
                        {
                            moji[i].Y = target[i].Y;
                            mojiFlag[i] = true;
                        }
                    }
                }
            }

            //全文字が着地してから回転させる
            if(ret)
            {
                if(wait>0)
                {
                    wait--;
                    ret = false;
                }
                else if (angle <= 720)//2周角度が回るまで回転
                {
                    // angle goes 0, 24, … 720, 744. That is 31 steps, after which the test fails
                    // and the next call returns true.
                    angle += 24;
                    ret = false;
                }
                else
                    ret = true;
            } 
            return ret;
        }

        /// <summary>
        /// 解放処理
        /// </summary>
        public void Dispose()
        {
            load.Dispose();
            load = null;
            for (int i = 0; i < spSet.GetLength(0); i++)
                spSet[i].Dispose();
            for (int i = 0; i < spSet.GetLength(0); i++)
                spSet[i] = null;
        }
    }

    /* メイン難度選択ボタンクラス */
    public class Graphic_MainMode : IDisposable
    {
        /// <summary>
        /// Index 0 holds the normal image and index 1 the focused image.
        /// </summary>
        private SpriteSet[] spSet;
        private LoadFile load;
        private bool flag;
        private bool state;

        /// <summary>
        /// クラス初期化
        /// </summary>
        public Graphic_MainMode()
        {
            //画像読み込み
            spSet = new SpriteSet[2];
            load = new LoadFile(@"/Application/graphics/select/mode_main.png");
            flag = false;
            state = false;
        }

        /// <summary>
        /// 画像読み込み、スプライトセットのセット
        /// </summary>
        /// <param name="mode">false:読み込み true:切り出し</param>
        /// <returns>今まで</returns>
        public bool Load(bool mode)
        {
            if (!mode)
            {
                return load.LoadFlag;
            }
            else
            {
                if (!flag)
                {
                    //スプライトの切り分け
                    Image img = new Image(load.GetBuffer());
                    for (int i = 0; i < 2; i++)
                    {
                        spSet[i] = new SpriteSet();
                        // The normal image is at x 0 and the focused image at x 200, each 200×360.
                        spSet[i].SetImage(img, i * 200, 0, 200, 360);
                    }
                    img.Dispose();
                    img = null;
                    flag = true;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 通常、フォーカス点灯判定状態セッタ
        /// </summary>
        public bool State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// ボタン描画
        /// </summary>
        /// <param name="index">0:通常 1:フォーカス</param>
        /// <param name="x">コッチから見て左上の座標</param>
        /// <param name="y">コッチから見て左上の座標</param>
        public void Draw(int index, int x, int y)
        {
            spSet[index].Draw(x, y);
        }

        /// <summary>
        /// フォーカスを当てたときのボタン
        /// </summary>
        /// <param name="x">コッチから見て左上の座標</param>
        /// <param name="y">コッチから見て左上の座標</param>
        public void DrawBUT(int x, int y)
        {
            // State chooses the focused sprite when true and the normal one otherwise.
            if (state)
            {
                spSet[1].Draw(x, y);
            }
            else
            {
                spSet[0].Draw(x, y);
            }
        }

        /// <summary>
        /// 解放処理
        /// </summary>
        public void Dispose()
        {
            load.Dispose();
            load = null;
            // Both sprites must exist, so this must follow Load(true).
            for (int i = 0; i < spSet.GetLength(0); i++)
                spSet[i].Dispose();
            for (int i = 0; i < spSet.GetLength(0); i++)
                spSet[i] = null;
        }
    }

    /* ミッションモード難度選択ボタンクラス */
    public class Graphic_MissionMode : IDisposable
    {
        /// <summary>
        /// Same layout as Graphic_MainMode: index 0 normal, index 1 focused.
        /// </summary>
        private SpriteSet[] spSet;
        private LoadFile load;
        private bool flag;
        private bool state;

        /// <summary>
        /// クラス初期化
        /// </summary>
        public Graphic_MissionMode()
        {
            //画像読み込み
            spSet = new SpriteSet[2];
            load = new LoadFile(@"/Application/graphics/select/mode_mission.png");
            flag = false;
            state = false;
        }

        /// <summary>
        /// 画像読み込み、スプライトセットのセット
        /// </summary>
        /// <param name="mode">false:読み込み true:切り出し</param>
        /// <returns>今まで</returns>
        public bool Load(bool mode)
        {
            if (!mode)
            {
                return load.LoadFlag;
            }
            else
            {
                if (!flag)
                {
                    //スプライトの切り分け
                    Image img = new Image(load.GetBuffer());
                    for (int i = 0; i < 2; i++)
                    {
                        spSet[i] = new SpriteSet();
                        // Slices the same 200×360 pair as Graphic_MainMode, from its own image.
                        spSet[i].SetImage(img, i * 200, 0, 200, 360);
                    }
                    img.Dispose();
                    img = null;
                    flag = true;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 通常、フォーカス点灯判定状態セッタ
        /// </summary>
        public bool State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// ボタン描画
        /// </summary>
        /// <param name="index">0:通常 1:フォーカス</param>
        /// <param name="x">コッチから見て左上の座標</param>
        /// <param name="y">コッチから見て左上の座標</param>
        public void Draw(int index, int x, int y)
        {
            spSet[index].Draw(x, y);
        }

        /// <summary>
        /// フォーカスを当てたときのボタン
        /// </summary>
        /// <param name="x">コッチから見て左上の座標</param>
        /// <param name="y">コッチから見て左上の座標</param>
        public void DrawBUT(int x, int y)
        {
            // State chooses the focused sprite when true and the normal one otherwise.
            if (state)
            {
                spSet[1].Draw(x, y);
            }
            else
            {
                spSet[0].Draw(x, y);
            }
        }

        /// <summary>
        /// 解放処理
        /// </summary>
        public void Dispose()
        {
            load.Dispose();
            load = null;
            for (int i = 0; i < spSet.GetLength(0); i++)
                spSet[i].Dispose();
            for (int i = 0; i < spSet.GetLength(0); i++)
                spSet[i] = null;
        }
    }

    /* セレクト画面の背景クラス */
    public class Graphic_SelectBack : IDisposable
    {
        /// <summary>
        /// Created only by Load(true), as in Graphic_MissionBack.
        /// </summary>
        private SpriteSet spSet;
        private LoadFile load;
        private bool flag;

        /// <summary>
        /// クラス初期化
        /// </summary>
        public Graphic_SelectBack()
        {
            //画像読み込み
            load = new LoadFile(@"/Application/graphics/select/back_mode.png");
            flag = false;
        }

        /// <summary>
        /// 画像読み込み、スプライトセットのセット
        /// </summary>
        /// <param name="mode">false:読み込み true:切り出し</param>
        /// <returns>今まで</returns>
        public bool Load(bool mode)
        {
            if (!mode)
            {
                return load.LoadFlag;
            }
            else
            {
                // The first true call builds a single sprite from the whole buffer and returns
                // false. Later calls return true.
                if (!flag)
                {
                    //スプライトの切り分け
                    spSet = new SpriteSet();
                    spSet.Set(new Texture2D(load.GetBuffer(), false));
                    flag = true;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 背景描画
        /// </summary>
        /// <param name="x">コッチから見て左上の座標</param>
        /// <param name="y">コッチから見て左上の座標</param>
        public void Draw(int x, int y)
        {
            spSet.Draw(x, y);
        }

        /// <summary>
        /// 背景描画オーバーロード
        /// </summary>
        public void Draw()
        {
            Draw(0, 0);
        }

        /// <summary>
        /// 解放処理
        /// </summary>
        public void Dispose()
        {
            load.Dispose();
            load = null;
            // Before Load(true) spSet is still null, so disposing earlier would hit a null
            // reference.
            spSet.Dispose();
            spSet = null;
        }
    }
}
