/*
 * Keeps two counters against a limit: a running total that wraps, and an elapsed time that grows
 * by a fixed step and is compared with the limit.
 */
using Sce.PlayStation.Core;
using SYDAZA;

namespace Sub
{
    public class Time_system
    {
        private const int Total_MAX = 1000000000;

        private int time_Total;
        private int time_Elapsed;
        private int time_Mass;
        private int time_Limit;

        public Time_system(int limit)
        {
            Times_init(limit);
        }

        //初期化
        public void Times_init(int lim)
        {
            time_Total = 0;			//総流時間
            time_Elapsed = 0;		//経過時間
            time_Mass = 100;		//最小単位時間
            time_Limit = lim;		//タイムリミット
        }
        //総流時間カウント
        public void Total_Count()
        {
            time_Total++;
            // Wraps to 0 at one billion, keeping the counter well below int overflow.
            if (time_Total >= Total_MAX) time_Total = 0;
        }
        //経過時間カウント
        public void Elapsed_Count()
        {
            // Each call adds Mass, 100 by default; with a limit of 900 the over-limit check turns
            // true after nine calls.
            time_Elapsed += time_Mass;
        }
        //経過時間が制限時間を越えたかチェック
        public bool Elapsed_OverChack()
        {
            return (time_Elapsed >= time_Limit ? true : false);
        }

        #region プロパティ

        //総経過時間
        public int Total
        {
            set { time_Total = value; }
            get { return time_Total; }
        }
        //経過時間
        public int Elapse
        {
            // Negative values are clamped to 0.
            set { time_Elapsed = value; if (time_Elapsed < 0)time_Elapsed = 0; }
            get { return time_Elapsed; }
        }
        //最小単位時間
        public int Mass
        {
            set { time_Mass = value; }
            get { return time_Mass; }
        }
        //制限時間
        public int Limit
        {
            set { time_Limit = value; }
            get { return time_Limit; }
        }
        #endregion
    }
}
