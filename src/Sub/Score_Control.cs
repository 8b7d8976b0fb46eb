/*
 * Tallies a capped score and per-pattern counts indexed by Collabo_Pattern, and finds the most
 * frequent pattern. MazeSum is a cached total that changes only when MazeSumUp is called.
 */
using Rpg;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace Sub
{
	// スコア制御
	public class Score_Control
	{
		const int MAX_score = 9999999;

		int   score;
		int[] maze;
		int   mazeSum;

		// コンストラクタ
		public Score_Control()
		{
			score   = 0;
			maze    = new int[8];
			mazeSum = 0;
		}

		// プロパティ
		public int Score
		{
			get{return score;}
		}
		public int Maze(Collabo_Pattern type)
		{
			return maze[(int)type];
		}
		public int MazeSum
		{
			get{return mazeSum;}
		}

		// スコア加算
		public void ScoreUp(int point)
		{
			score += point;

			// The score is clamped to MAX_score after adding, so adding 20 to 9999990 leaves
			// 9999999.
			if(score > MAX_score)
			{
				score = MAX_score;
			}
		}

		// ベクパターン数加算
		public void MazeUp(Collabo_Pattern type)
		{
			maze[(int)type]++;
		}

		// ベクパターン総数加算
		public void MazeSumUp()
		{
			// Recomputed from scratch over all eight counts; MazeReset does not clear it.
			mazeSum = 0;
			for(int i = 0; i < maze.GetLength(0); i++)
			{
				mazeSum += maze[i];
			}
		}

		// ベクパターン数リセット
		public void MazeReset()
		{
			for(int i = 0; i < maze.GetLength(0); i++)	maze[i] = 0;
		}

		public Collabo_Pattern MostMaze()
		{
			int most = 0;
			for(int i = 1; i < maze.GetLength(0); i++)
			{
				// The strict comparison keeps the first maximum, so counts 3, 5, 5 give pattern 1,
				// and all zeros give pattern 0.
				if (maze[most] < maze[i])
				{
					most = i;
				}
			}
			return (Collabo_Pattern)most;
		}
	}
}
