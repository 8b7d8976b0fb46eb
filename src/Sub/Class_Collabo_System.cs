/*
 * Runs the pairing step of a puzzle board: it finds a 2x2 block of one panel type, lets the player
 * touch four panels of a type that pairs with it, and turns the pair into a pattern, a score and a
 * time reward. CollaboChack sets the base block, Input gathers matching touches until four are
 * held, CollaboID and CollaboSuc name the pair, and BaseClear and MatchClear flag those cells and
 * reset the selection. All game state is static, so every instance shares it and each new instance
 * resets it. Update_Anima separately drives a banner that drops, grows, holds and leaves.
 */
using System;
using Rpg;
using SYDAZA;

namespace Sub
{
    /// <summary>
    /// Board cell coordinates; -1 in both fields marks an empty slot in the base and match lists.
    /// </summary>
    public struct POSITION
    {
        public int X;
        public int Y;
        public POSITION(int x, int y) { X = x; Y = y; }
    }

    public class Collabo_system
    {
        /// <summary>
        /// Collabo_Rates sizes both position arrays and is also the touch count Input waits for.
        /// </summary>
        private const int Collabo_Pattern_SUM = 8;
        private const int Collabo_Rates = 4;
        private const int MAX_level = 9;

        #region フィールド

        /// <summary>
        /// Static, so shared by every Collabo_system and reset whenever a new one is built.
        /// </summary>
        private static int level;
        private static PANEL base_type;
        private static POSITION[] base_pos;
        private static PANEL match_type;
        private static POSITION[] match_pos;
        private static int match_cnt;
        private static int time;
        private static int time_limit;

        /// <summary>
        /// Per-pattern counters, cleared only by init(true).
        /// </summary>
        private static int[] success;
        private static int combo;
        private static int[] getScore;
        private static int[] getTime;

        //初期化
        public Collabo_system()
        {
            // Reward tables are indexed by level minus one through SuccScore and SuccTime.
            success = new int[Collabo_Pattern_SUM];
            base_pos = new POSITION[Collabo_Rates];
            match_pos = new POSITION[Collabo_Rates];
            getScore = new int[MAX_level];
            getScore[0] = 1000;
            getScore[1] = 2000;
            getScore[2] = 2000;
            getScore[3] = 5000;
            getScore[4] = 5000;
            getScore[5] = 10000;
            getScore[6] = 10000;
            getScore[7] = 15000;
            getScore[8] = 20000;

            getTime = new int[MAX_level];
            getTime[0] = 900; getTime[1] = 900;
            getTime[2] = 1800; getTime[3] = 1800;
            getTime[4] = 2700; getTime[5] = 2700;
            getTime[6] = 3600; getTime[7] = 3600;
            getTime[8] = 5400;

            init(true);
        }

        #endregion

        #region マッチング関係

        /// <summary>
        /// Starts a round at level 1 with no base or match and with timers and combo at zero;
        /// passing false keeps the success counters.
        /// </summary>
        public void init(bool succ)
        {
            level = 1;
            base_type = PANEL.SPACE;
            match_type = PANEL.SPACE;
            for (int i = 0; i < Collabo_Rates; i++)
            {
                base_pos[i].X = -1;
                base_pos[i].Y = -1;
                match_pos[i].X = -1;
                match_pos[i].Y = -1;
            }
            time = 0;
            time_limit = 0;
            combo = 0;

            if (succ)
            {
                for (int i = 0; i < Collabo_Pattern_SUM; i++)
                {
                    success[i] = 0;
                }
            }
        }

        /// <summary>
        /// Compares each cell with the cells at x-1, y-1 and both, so boards smaller than 2x2 find
        /// nothing. The scan starts at the bottom-right and each hit overwrites the last, so the
        /// block kept is the last one in scan order. For example, with blocks at x 3-4, y 4-5 and
        /// at x 0-1, y 0-1, the one found at x = 1, y = 1 is stored. Returns true if any block
        /// exists.
        /// </summary>
        public bool CollaboChack(ref PazzlePanel[,] field, int lengthX, int lengthY)
        {
            bool flag = false;
            for (int y = lengthY - 1; y > 0; y--)
            {
                for (int x = lengthX - 1; x > 0; x--)
                {
                    if ((field[x, y].type == field[x - 1, y].type) &&
                        (field[x, y].type == field[x, y - 1].type) &&
                        (field[x, y].type == field[x - 1, y - 1].type))
                    {
                        flag = true;
                        base_type = field[x, y].type;
                        // Slot 0 is the cell that triggered the hit, and slots 1 to 3 are its
                        // three neighbours.
                        base_pos[0].X = x; base_pos[0].Y = y;
                        base_pos[1].X = x - 1; base_pos[1].Y = y;
                        base_pos[2].X = x; base_pos[2].Y = y - 1;
                        base_pos[3].X = x - 1; base_pos[3].Y = y - 1;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// While no match type is set, a touch starts the match only if its panel pairs with the
        /// base per MatchChack. After that, each touch on a new cell of the same type is added.
        /// Returns true once four cells are held; for example, four distinct Fish cells after a Dog
        /// base.
        /// </summary>
        public bool Input(POSITION touch, ref PazzlePanel[,] field, int lengthX, int lengthY)
        {
            bool flag = false;
            if (match_type == PANEL.SPACE)
            {
                if (MatchChack(field[touch.X, touch.Y].type))
                {
                    match_type = field[touch.X, touch.Y].type;
                    match_pos[0] = touch;
                    match_cnt = 1;
                }
            }
            else
            {
                // Touches on a cell already held are ignored, so the count grows only with
                // distinct cells.
                if (!MatchCross(touch))
                {
                    if (field[touch.X, touch.Y].type == match_type)
                    {
                        match_pos[match_cnt].X = touch.X;
                        match_pos[match_cnt].Y = touch.Y;
                        match_cnt++;
                    }
                }
            }
            flag = (match_cnt == Collabo_Rates ? true : false);
            return flag;
        }

        /// <summary>
        /// Checks all four slots; empty slots hold -1, so they match no cell with non-negative
        /// coordinates.
        /// </summary>
        public bool MatchCross(POSITION touch)
        {
            bool flag = false;
            for (int i = 0; i < match_pos.GetLength(0); i++)
            {
                if ((match_pos[i].X == touch.X) && (match_pos[i].Y == touch.Y)) flag = true;
            }
            return flag;
        }

        public bool BaseCross(POSITION touch)
        {
            bool flag = false;
            for (int i = 0; i < base_pos.GetLength(0); i++)
            {
                if ((base_pos[i].X == touch.X) && (base_pos[i].Y == touch.Y)) flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Resets the match fully, positions included, so MatchCross no longer sees earlier
        /// touches.
        /// </summary>
        public void MatchClear()
        {
            match_type = PANEL.SPACE;
            match_cnt = 0;
            for (int i = 0; i < match_pos.GetLength(0); i++)
            {
                match_pos[i].X = -1;
                match_pos[i].Y = -1;
            }
        }

        /// <summary>
        /// Marks each held cell as cleared with angle 360, then drops the type and count but keeps
        /// the positions. Call MatchClear() afterwards if MatchCross must forget them.
        /// </summary>
        public void MatchClear(ref PazzlePanel[,] field)
        {
            if (match_type != PANEL.SPACE)
            {
                for (int i = 0; i < match_pos.GetLength(0); i++)
                {
                    field[match_pos[i].X, match_pos[i].Y].clear = true;
                    field[match_pos[i].X, match_pos[i].Y].angle = 360;
                }
            }
            match_type = PANEL.SPACE;
            match_cnt = 0;
        }

        public void BaseClear()
        {
            for (int i = 0; i < base_pos.GetLength(0); i++)
            {
                base_pos[i].X = -1;
                base_pos[i].Y = -1;
            }
            base_type = PANEL.SPACE;
        }

        /// <summary>
        /// Works like the match version: it flags the four base cells and resets the type, and
        /// leaves positions to BaseClear().
        /// </summary>
        public void BaseClear(ref PazzlePanel[,] field)
        {
            if (base_type != PANEL.SPACE)
            {
                for (int i = 0; i < base_pos.GetLength(0); i++)
                {
                    field[base_pos[i].X, base_pos[i].Y].clear = true;
                    field[base_pos[i].X, base_pos[i].Y].angle = 360;
                }
            }
            base_type = PANEL.SPACE;
        }

        /// <summary>
        /// Pairing table keyed by the base type; with a SPACE base nothing pairs. The table is
        /// symmetric and lists eight pairs, the same eight that CollaboSuc names.
        /// </summary>
        public bool MatchChack(PANEL matType)
        {
            bool flag = false;
            switch (base_type)
            {
                case PANEL.Dog:
                    if (matType == PANEL.Fish) flag = true;
                    if (matType == PANEL.Sheep) flag = true;
                    break;
                case PANEL.Rabbit:
                    if (matType == PANEL.Fish) flag = true;
                    if (matType == PANEL.Sheep) flag = true;
                    if (matType == PANEL.Cat) flag = true;
                    if (matType == PANEL.Bear) flag = true;
                    break;
                case PANEL.Bear:
                    if (matType == PANEL.Rabbit) flag = true;
                    if (matType == PANEL.Cat) flag = true;
                    if (matType == PANEL.Fish) flag = true;
                    break;
                case PANEL.Fish:
                    if (matType == PANEL.Rabbit) flag = true;
                    if (matType == PANEL.Bear) flag = true;
                    if (matType == PANEL.Dog) flag = true;
                    break;
                case PANEL.Sheep:
                    if (matType == PANEL.Dog) flag = true;
                    if (matType == PANEL.Rabbit) flag = true;
                    break;
                case PANEL.Cat:
                    if (matType == PANEL.Rabbit) flag = true;
                    if (matType == PANEL.Bear) flag = true;
                    break;
                default:
                    break;
            }
            return flag;
        }

        /// <summary>
        /// Levels 1 to 9 map into the table, so level 4 gives 5000. Any level outside that range
        /// gives 0.
        /// </summary>
        public int SuccScore(int Lv)
        {
            return (Lv <= 0 || Lv > MAX_level ? 0 : getScore[Lv - 1]);
        }
        /// <summary>
        /// Uses the same mapping for time: level 9 gives 5400, while level 0 or 10 gives 0.
        /// </summary>
        public int SuccTime(int Lv)
        {
            return (Lv <= 0 || Lv > MAX_level ? 0 : getTime[Lv - 1]);
        }

        public Collabo_number CollaboID()
        {
            // Adds one bit per type, so the value is the same whichever type is the base and
            // whichever is the match; with enum values 1 and 3 it is 2 + 8 = 10.
            return (Collabo_number)((1 << (int)base_type) + (1 << (int)match_type));
        }

        public Collabo_Pattern CollaboSuc(Collabo_number maze)
        {
            // Numbers that name no listed pair fall back to RabbitCat.
            Collabo_Pattern pattern = Collabo_Pattern.RabbitCat;
            switch (maze)
            {
                case Collabo_number.BearCat: pattern = Collabo_Pattern.BearCat; break;
                case Collabo_number.BearFish: pattern = Collabo_Pattern.BearFish; break;
                case Collabo_number.DogFish: pattern = Collabo_Pattern.DogFish; break;
                case Collabo_number.DogSheep: pattern = Collabo_Pattern.DogSheep; break;
                case Collabo_number.RabbitBear: pattern = Collabo_Pattern.RabbitBear; break;
                case Collabo_number.RabbitCat: pattern = Collabo_Pattern.RabbitCat; break;
                case Collabo_number.RabbitFish: pattern = Collabo_Pattern.RabbitFish; break;
                case Collabo_number.RabbitSheep: pattern = Collabo_Pattern.RabbitSheep; break;
                default: break;
            }
            return pattern;
        }

        #endregion

        #region プロパティ

        public int Time_Limit
        {
            get { return time_limit; }
            set { time_limit = value; }
        }
        public int Time
        {
            get { return time; }
            set { time = value; }
        }
        public int Level
        {
            get { return level; }
            set { level = value; }
        }
        public void LevelUp()
        {
            // Level stops at 9, the last table entry.
            level += (level < MAX_level ? 1 : 0);
        }
        public int Combo
        {
            get { return combo; }
            set { combo = value; }
        }

        /// <summary>
        /// Sets black on every cell whose type does not pair with the base, SPACE cells included.
        /// It never clears black, so cells already dark stay dark.
        /// </summary>
        public void FieldBlack(ref PazzlePanel[,] field, int lengthX, int lengthY)
        {
            for (int x = 0; x < lengthX; x++)
            {
                for (int y = 0; y < lengthY; y++)
                    if (!MatchChack(field[x, y].type)) field[x, y].black = true;
            }
        }

        /// <summary>
        /// Lifts the dark overlay from every cell of the chosen match type, and does nothing while
        /// no match type is set.
        /// </summary>
        public void FieldBlack_Match(ref PazzlePanel[,] field, int lengthX, int lengthY)
        {
            for (int x = 0; x < lengthX; x++)
            {
                for (int y = 0; y < lengthY; y++)
                {
                    if (field[x, y].type == match_type && match_type != PANEL.SPACE)
                    {
                        field[x, y].black = false;
                    }
                }
            }

        }

        public void AnimationPanel(PANEL type, int time, ref int angle, ref float scale, ref bool black)
        {
            // && binds tighter than ||, so a panel animates when it is the match type, or when no
            // match is chosen and it pairs with the base. Time moves in steps of 4: for time 0 to
            // 31 the angle goes 270, 260, 250, 260, 270, 280, 290, 280, and the scale is 0.85, 0.8
            // or 0.75 by distance from 270. For example, time 10 gives 250 and 0.75. Other times
            // give 270 and 0.85, and panels that do not qualify keep their values.
            if (match_type == type || match_type == PANEL.SPACE && MatchChack(type))
            {
                black = false;
                if (time >= 0 && time <= 3)
                {
                    angle = 270;
                    scale = 0.85f;
                }
                else if (time >= 4 && time <= 7)
                {
                    angle = 260;
                    scale = 0.8f;
                }
                else if (time >= 8 && time <= 11)
                {
                    angle = 250;
                    scale = 0.75f;
                }
                else if (time >= 12 && time <= 15)
                {
                    angle = 260;
                    scale = 0.8f;
                }
                else if (time >= 16 && time <= 19)
                {
                    angle = 270;
                    scale = 0.85f;
                }
                else if (time >= 20 && time <= 23)
                {
                    angle = 280;
                    scale = 0.8f;
                }
                else if (time >= 24 && time <= 27)
                {
                    angle = 290;
                    scale = 0.75f;
                }
                else if (time >= 28 && time <= 31)
                {
                    angle = 280;
                    scale = 0.8f;
                }
                else
                {
                    angle = 270;
                    scale = 0.85f;
                }
            }
        }

        #endregion

        /// <summary>
        /// Banner position, pattern and scale used for drawing; Update_Anima writes X, Y and Size,
        /// while Type is set only from outside.
        /// </summary>
        public int X
        {
            get { return x; }
            set { x = value; }
        }
        public int Y
        {
            get { return y; }
            set { y = value; }
        }
        public Collabo_Pattern Type
        {
            get { return type; }
            set { type = value; }
        }
        public float Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Number of cells held in the current match, from 0 to 4.
        /// </summary>
        public int Count
        {
            get { return match_cnt; }
        }

        /// <summary>
        /// The index must be 0 to 3; a slot holds -1 while empty.
        /// </summary>
        public POSITION BasePos(int index)
        {
            return base_pos[index];
        }

        public POSITION MatchPos(int index)
        {
            return match_pos[index];
        }

        #region アニメ系
        /// <summary>
        /// Banner phase: 0 places it, 1 drops it, 2 grows it, 3 holds it and 4 moves it off.
        /// </summary>
        private int state;
        public int State
        {
            get { return state; }
        }
        private Collabo_Pattern type;
        private int x;
        private int y;
        private int wait;
        private float size;

        /// <summary>
        /// Call once per update. From y = -300, steps of 50 reach 122 on the ninth call (-300 + 450
        /// = 150, clamped). Size then grows by 0.3 from 0.6 up to 1.5, and 45 calls pass. Finally
        /// the drop from 122 passes 854 on the fifteenth call (122 + 750 = 872, clamped). Returns
        /// true only on that last call, which also sets the phase back to 0 for the next run.
        /// </summary>
        public bool Update_Anima()
        {
            bool flag = false;
            switch (state)
            {
                case 0:
                    x = 240; y = -300; size = 0.6f;
                    state = 1;
                    break;
                case 1:
                    y += 50;
                    if (y >= 122)
                    {
                        y = 122;
                        state = 2;
                    }
                    break;
                case 2:
                    size += 0.3f;
                    if (size >= 1.5f)
                    {
                        size = 1.5f;
                        state = 3;
                        wait = 45;
                    }
                    break;
                case 3:
                    wait--;
                    if (wait <= 0)
                    {
                        wait = 0;
                        state = 4;
                    }
                    break;
                case 4:
                    y += 50;
                    if (y >= 854)
                    {
                        y = 854;
                        state = 0;
                        flag = true;
                    }
                    break;
            }
            return flag;
        }

        #endregion
    }
}
