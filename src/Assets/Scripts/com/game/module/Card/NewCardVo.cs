/*
 * Holds three values for one card change, a byte group id, a card id and a new card id, which the
 * constructor sets together.
 */
namespace Assets.Scripts.com.game.module.Card
{
    public class NewCardVo
    {
        public byte groupId;
        public uint cardId;
        public uint newCardId;
        public NewCardVo(byte groupId, uint cardId, uint newCardId)
        {
            this.groupId = groupId;
            this.cardId = cardId;
            this.newCardId = newCardId;
        }
    }
}
