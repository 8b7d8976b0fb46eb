/*
 * Loads one credit image and cuts it into two sprites, then draws one of them depending on an
 * on/off state. Callers poll Load(false) until the file has arrived. Load(true) then builds the
 * sprites on its first call and returns true only on later calls.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace SYDAZA
{
  public class Graphic_Credit : IDisposable
  {
    Sub.SpriteSet[] spSet;
    Rpg.LoadFile load;

    bool flag;

    bool state;

    public Graphic_Credit()
    {
      // One slot for each look of the button. Both stay null until Load(true) has run.
      spSet = new Sub.SpriteSet[2];
      load = new Rpg.LoadFile( "/Application/graphics/title/credit.png" );

      flag = false;

      state = false;
    }

    public bool Load( bool mode )
    {
      if ( !mode )
      {
        return load.LoadFlag;
      }
      else
      {
        if ( !flag )
        {
          Image image = new Image( load.GetBuffer() );

          for ( int i = 0; i < 2; i++ )
          {
            spSet[i] = new Sub.SpriteSet();

            // The second argument steps by 120 per sprite, giving 0 for sprite 0 and 120 for
            // sprite 1. The decoded Image is only needed while the sprites are cut, so it is
            // disposed straight after.
            spSet[i].SetImage( image, i * 120, 0, 120, 150 );
          }

          image.Dispose();
          image = null;

          flag = true;

          return false;
        }
        else
        {
          return true;
        }
      }
    }


    public bool State
    {
      get { return state; }
      set { state = value; }
    }

    public void Draw( int index, int x, int y )
    {
      spSet[index].Draw( x, y );
    }

    public void DrawBUT( int x, int y )
    {
      // State true draws sprite 1 and false draws sprite 0.
      if ( state )
      {
        spSet[1].Draw( x, y );
      }
      else
      {
        spSet[0].Draw( x, y );
      }
    }


    public void Dispose()
    {
      load.Dispose();
      load = null;

      // Assumes Load(true) has filled both slots, since each sprite is disposed without a null
      // check.
      for ( int i = 0; i < spSet.GetLength( 0 ); i++ ) spSet[i].Dispose();

      for ( int i = 0; i < spSet.GetLength( 0 ); i++ ) spSet[i] = null;
    }
  }
}
