/*
 * Numbers the six animal panel kinds 0 to 5, with SPACE as -1.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Rpg;
using Sub;

namespace SYDAZA
{
    public enum PANEL
    {
        SPACE=-1,
        Dog=0,
        Rabbit=1,
        Bear=2,
        Fish=3,
        Sheep=4,
        Cat=5,
    }
}
