/*
 * Notification callback that receives an ItemContainer for alchemy equipment.
 */
namespace Com.Game.Module.Role.Equip
{
    public delegate void AlchemyEquipNotification(ItemContainer itemContainer);
}
