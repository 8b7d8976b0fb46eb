/*
 * Collabo_Pattern numbers eight animal pairings 0 to 7; Collabo_number gives the same eight
 * pairings each their own fixed value, unrelated to that order.
 */
namespace Sub
{
    public enum Collabo_Pattern
    {
        RabbitFish = 0,
        RabbitSheep,
        BearCat,
        RabbitBear,
        BearFish,
        RabbitCat,
        DogFish,
        DogSheep,
    }

    public enum Collabo_number
    {
        RabbitFish  = 10,
        RabbitSheep = 18,
        BearCat     = 36,
        RabbitBear  = 6,
        BearFish    = 12,
        RabbitCat   = 34,
        DogFish     = 9,
        DogSheep    = 17,
    }

}
