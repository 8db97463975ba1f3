/*
 * Digger result kinds as bytes 1 to 6, internal to this assembly.
 */
namespace Assets.Scripts.com.game.module.WaBao
{
    enum DiggerType:byte
    {
        Item = 1,
        BossMin = 2,
        BossMax = 3,
        GoldTree = 4,
        box = 5,
        MysticalFB = 6
    }
}
