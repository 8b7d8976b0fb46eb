/*
 * Lists the game's drawing phases, 1 to 19, and four timer modes, 0 to 3. Inside Credit, its
 * private DRAW_STATE hides this one, so the two do not mix.
 */
namespace Sub
{
    public enum DRAW_STATE
    {
        G_LOAD = 1,
        B_LOAD = 2,
        GAME   = 3,
        GAME_MOTION=4,
        POSE = 5,
        START  = 6,
        TIME_OVER=7,
        RESULT = 8,
        COLLABO_IN=9,
        COLLABO_SUCC=10,        // 他の組み合わせ揃え(
        COLLABO_ANIME = 11,     // 他の組み合わせ揃え(アニメーション
        COLLABO_BAD=12,         // 他の組み合わせ揃え(
        COLLABO_COMBO=13,       // 他の組み合わせ揃え(
        SELECT=14,
        CLEAR=15,
        NEXT_TRY=16,
        NEXT_TITLE=17,
        NEXT_SELECT=18,
        TUTORIAL=19,
    }

    public enum TIMER_MODE
    {
        NOT    = 0,
        Elapse = 1,
        Totle  = 2,
        ALL    = 3,
    }

}
