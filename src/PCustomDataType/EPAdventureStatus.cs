/*
 * Byte-backed codes for PAdventureInfo.status and rewardState, so they compare directly with the
 * raw bytes read off the wire.
 */
namespace PCustomDataType
{
    /// <summary>PAdventureInfo.status: 2 can be fought, 3 beaten.</summary>
    public enum EPAdventureStatus : byte
    {
        Close = 1,
        Open = 2,
        Finish = 3
    }

    /// <summary>PAdventureInfo.rewardState.</summary>
    public enum EPAdventureRewardStatus : byte
    {
        Acquired = 2
    }
}
