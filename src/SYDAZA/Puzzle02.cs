/*
 * Declares the GAME_STATE values that AppMain.Main switches on, and a struct holding one board
 * panel's kind, flags, position, rotation and scale.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

using System.IO.IsolatedStorage;

namespace SYDAZA
{
    public enum GAME_STATE {
        /// <summary>
        /// Values count up from MAIN = 0. WATING is the transient state set by TargetChange.
        /// </summary>
        MAIN = 0, TITLE, MISSION, MODE_SELECT, HISCORE, CREDIT, RESULT, IPL, END, WATING
    }
}

namespace Sub
{
    public struct PazzlePanel
    {
        public SYDAZA.PANEL type;
        public bool draw;          // 描画フラグ
        public bool black;         //キラキラを最初黒くするため
        public bool clear;         // クリアフラグ
        public int posX;        // 現在地ｘ
        public int posY;        // 現在地ｙ
        public int angle;       // 回転角
        public int scale;       // 拡大率
        public int scaleX;      // 拡大率
        public int scaleY;      // 拡大率

        /// <summary>
        /// A struct constructor must assign every field before returning, so fields equal to their
        /// zero or false defaults are set here too.
        /// </summary>
        public PazzlePanel(SYDAZA.PANEL ty)         // 盤面初期化(種類を指定)
        {
            type = ty;          // 種類
            draw = true;        // 描画フラグ
            black = false;        // キラキラ初期判定
            clear = false;      // クリアフラグ
            posX = 0;           // 現在地ｘ
            posY = 0;           // 現在地ｙ
            angle = 0;          // 回転角
            scale = 100;        // 拡大率
            scaleX = 100;       // 拡大率
            scaleY = 100;       // 拡大率
        }
    }
}
