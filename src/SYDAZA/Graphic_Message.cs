/*
 * Holds the eight tutorial page images and a small motion helper. Graphic_Message loads all pages
 * together and draws them by a one-based page number that wraps between 1 and 8, using sprite
 * index page minus one. FeadIn_And_Out moves a position in from a start point, waits for input,
 * moves it out to an end point, and counts each finished pass. Its Update is called once per
 * frame.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace SYDAZA
{
  public class Graphic_Message : IDisposable
  {
    private const int speed = 30;

    Sub.SpriteSet[] spSet;
    Rpg.LoadFile[] load;

    /// <summary>
    /// X is the first page number and Y the last, so pages run 1 to 8 while sprites run 0 to 7.
    /// </summary>
    Sub.POSITION PAGE_LIMIT = new Sub.POSITION( 1, 8 );

    bool flag;

    Sub.POSITION TOLERANCE;

    int nowPage;


    public Graphic_Message()
    {
      spSet = new Sub.SpriteSet[8];
      load = new Rpg.LoadFile[8];


      load[0] =
        new Rpg.LoadFile( "/Application/graphics/tutorial/tutorial01.png" );

      load[1] =
        new Rpg.LoadFile( "/Application/graphics/tutorial/tutorial02.png" );

      load[2] =
        new Rpg.LoadFile( "/Application/graphics/tutorial/tutorial03.png" );

      load[3] =
        new Rpg.LoadFile( "/Application/graphics/tutorial/tutorial04.png" );

      load[4] =
        new Rpg.LoadFile( "/Application/graphics/tutorial/tutorial05.png" );

      load[5] =
        new Rpg.LoadFile( "/Application/graphics/tutorial/tutorial06.png" );

      load[6] =
        new Rpg.LoadFile( "/Application/graphics/tutorial/tutorial07.png" );

      load[7] =
        new Rpg.LoadFile( "/Application/graphics/tutorial/tutorial08.png" );


      flag = false;

      init();
    }

    public void init()
    {
      TOLERANCE = new Sub.POSITION( 0, 0 );

      // Starts on page 1. TOLERANCE is reset only here and added to the position by Draw_Next and
      // Draw_Former, so the offset stays (0, 0).
      nowPage = PAGE_LIMIT.X;
    }

    public bool Load( bool mode )
    {
      if ( !mode )
      {
        // This local hides the field. It starts true and is ANDed with every loader's flag, so the
        // result is true only once all eight files have loaded.
        bool flag = true;

        for ( int i = 0; i < load.GetLength( 0 ); i++ )
          flag &= load[i].LoadFlag;

        return flag;
      }
      else
      {
        if ( !flag )
        {
          for ( int i = 0; i < load.GetLength( 0 ); i++ )
          {
            spSet[i] = new Sub.SpriteSet();

            spSet[i].Set( new Texture2D(
              load[i].GetBuffer(), false ) );
          }
          flag = true;

          return false;
        }
        else
        {
          return true;
        }
      }
    }


    public int NowPage
    {
      get { return nowPage; }
      set
      {
        // Values outside 1..8 are ignored and the current page is kept, so setting 9 leaves
        // nowPage unchanged.
        nowPage =
          ( value >= PAGE_LIMIT.X && value <= PAGE_LIMIT.Y ) ? value : nowPage;
      }
    }


    // 次のページを求める
    public int Next( int page )
    {
      page++;
      // Wraps past the last page: Next(8) gives 1 and Next(3) gives 4. Former mirrors this, so
      // Former(1) gives 8.
      if ( page > PAGE_LIMIT.Y ) page = PAGE_LIMIT.X;

      return page;
    }

    // 前のページを求める
    public int Former( int page )
    {
      page--;
      if ( page < PAGE_LIMIT.X ) page = PAGE_LIMIT.Y;

      return page;
    }


    public Sub.POSITION Tolerance { get { return TOLERANCE; } }


    public void Draw( int index, int x, int y )
    {
      if ( index < spSet.GetLength( 0 ) )
        spSet[index].Draw( x, y );
    }

    public void Draw_Next( int index, int x, int y )
    {
      // Converts the wrapped page number to a sprite index. For index 8, Next gives 1 and sprite 0
      // is drawn.
      Draw( Next( index ) - 1, x + TOLERANCE.X, y + TOLERANCE.Y );
    }

    public void Draw_Former( int index, int x, int y )
    {
      Draw( Former( index ) - 1, x + TOLERANCE.X, y + TOLERANCE.Y );
    }


    public void Dispose()
    {
      for ( int i = 0; i < load.GetLength( 0 ); i++ ) load[i].Dispose();

      for ( int i = 0; i < load.GetLength( 0 ); i++ ) load[i] = null;

      for ( int i = 0; i < spSet.GetLength( 0 ); i++ ) spSet[i].Dispose();

      for ( int i = 0; i < spSet.GetLength( 0 ); i++ ) spSet[i] = null;
    }
  }


  public class FeadIn_And_Out
  {
    Sub.POSITION farst;
    Sub.POSITION senter;
    Sub.POSITION final;

    Sub.POSITION speed;

    Sub.POSITION pos;

    int count;


    /// <summary>
    /// 1 waits for input before moving in, 2 moves toward senter, 3 waits for input before moving
    /// out, and 4 moves toward final.
    /// </summary>
    int state;


    public FeadIn_And_Out( Sub.POSITION fa, Sub.POSITION se,
      Sub.POSITION fi, Sub.POSITION sp, int cn )
    {
      farst = fa;
      senter = se;
      final = fi;

      speed = sp;

      pos = farst;

      count = cn;


      // Starts already moving in, skipping the first wait.
      state = 2;
    }

    public bool Update( bool input )
    {
      bool flag = false;

      int count_old = count;


      switch ( state )
      {
        case 1:
          if ( input ) state++;
          break;

        case 2:
          pos.X += speed.X;
          pos.Y += speed.Y;
          // An axis counts as arrived once pos >= target and is clamped there. The state advances
          // only when both axes have arrived. Example: X from 0 with speed 30 toward 100 gives 30,
          // 60, 90, then 120 clamped to 100.
          flag = ( pos.X >= senter.X ) ? true : false;
          if ( pos.X >= senter.X ) pos.X = senter.X;
          flag = ( pos.Y >= senter.Y ) ? flag : false;
          if ( pos.Y >= senter.Y ) pos.Y = senter.Y;

          if ( flag ) state++;
          break;

        case 3:
          if ( input ) state++;
          break;

        case 4:
          pos.X += speed.X;
          pos.Y += speed.Y;
          flag = ( pos.X >= final.X ) ? true : false;
          if ( pos.X >= final.X ) pos.X = final.X;
          flag = ( pos.Y >= final.Y ) ? flag : false;
          if ( pos.Y >= final.Y ) pos.Y = final.Y;

          if ( flag )
          {
            // At the end the pass is counted and the position jumps back to farst. State 1 then
            // waits for input before the next pass.
            state = 1;
            count++;
            pos = farst;
          }
          break;

        default:
          break;
      }


      // True only on the call that finished a pass.
      return ( count_old != count ) ? true : false;
    }

    public int Count { get { return count; } }

    public Sub.POSITION position { get { return pos; } }

    public int State { get { return state; } }
  }
}
