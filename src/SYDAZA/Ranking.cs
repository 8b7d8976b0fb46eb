/*
 * Runs the high score screen, one frame per Run call. It waits for the background, the digit
 * graphics and the saved scores. After that, each frame handles the return button and draws seven
 * scores. Run returns -1 while loading, 1 when a touch is released over the return button, and 0
 * otherwise. The sound index passed by reference is set as on the mode screen: 13 on entering the
 * button, 0 on release over it, and 1 on a release elsewhere.
 */
#region Using Statements
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
#endregion

namespace SYDAZA
{
  public class Ranking : IDisposable
  {
    GraphicsContext graphics;

    Graphic_Return BUT_return;

    Graphic_number_0to9 gra_number;

    Graphic_rankingBack back;

    SaveHighScore2 scoreData;

    Sub.InputTouch touch;

    DRAW_STATE dState;
    private enum DRAW_STATE
    {
      LOAD_G = 1,
      MAIN,
    }

    int se;


    public Ranking( GraphicsContext gc, Graphic_Return gr )
    {
      graphics = gc;

      BUT_return = gr;

      gra_number = new Graphic_number_0to9();

      back = new Graphic_rankingBack();

      scoreData = new SaveHighScore2();

      touch = new Sub.InputTouch();

      dState = DRAW_STATE.LOAD_G;
    }


    public int Run( ref int sePlay )
    {
      int ret = 0;
      se = sePlay;

      switch ( dState )
      {
        case DRAW_STATE.LOAD_G:
          ret = -1;

          if ( !back.Load( false ) ) break;
          if ( !gra_number.Load( false ) ) break;

          if ( !back.Load( true ) ) break;
          if ( !gra_number.Load( true ) ) break;

          // The scores must also load before the screen leaves the loading state. Until LoadData
          // reports true, Run keeps returning -1.
          if ( !scoreData.LoadData() ) break;

          dState = DRAW_STATE.MAIN;
          break;

        case DRAW_STATE.MAIN:
          ret = Update();
          Render();
          break;

        default:
          break;
      }

      sePlay = se;

      return ret;
    }


    public int Update()
    {
      touch.Update();

      int ret = 0;

      // ボタンと画面領域に指が乗っていたら
      if ( BUT_Collosion.Box( touch.PosX, touch.PosY, 830, 454, 70, 70 ) )
      {
        if ( !BUT_return.State ) se = 13;
        BUT_return.State = true;
      }
      else
      {
        BUT_return.State = false;
      }


      // ボタンに乗っていた指が離されたら
      if ( BUT_Collosion.Box( touch.PosLastX, touch.PosLastY, 830, 454, 70, 70 ) )
      {
        ret = 1;

        // Touch state is cleared and read again after a release, so the next call starts from a
        // fresh reading.
        touch.AllClear();
        touch.Update();

        BUT_return.State = true;
        se = 0;
      }
      else if ( touch.CountOld > 0 && touch.Count == 0 )
      {
        se = 1;

        touch.AllClear();
        touch.Update();

      }


      return ret;
    }


    public void Render()
    {
      graphics.SetClearColor( 0, 0, 0, 0 );
      graphics.Clear();

      Rpg.Draw2D.AutoClearTexts();

      back.Draw();

      // Ranks 0 to 6 are laid out left to right at y 76, from x 199 in steps of about 85.
      gra_number.DrawPoint( scoreData.Score( 0 ), 199, 76 );
      gra_number.DrawPoint( scoreData.Score( 1 ), 286, 76 );
      gra_number.DrawPoint( scoreData.Score( 2 ), 370, 76 );
      gra_number.DrawPoint( scoreData.Score( 3 ), 454, 76 );
      gra_number.DrawPoint( scoreData.Score( 4 ), 539, 76 );
      gra_number.DrawPoint( scoreData.Score( 5 ), 624, 76 );
      gra_number.DrawPoint( scoreData.Score( 6 ), 709, 76 );

      BUT_return.DrawBUT( 830, 454 );

      graphics.SwapBuffers();
    }


    public void Dispose()
    {
      // BUT_return is left to the caller that supplied it.
      back.Dispose();
      gra_number.Dispose();
      scoreData.Dispose();

      back = null;
      gra_number = null;
      scoreData = null;
    }
  }
}
