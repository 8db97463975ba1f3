/*
 * Callback that receives a map id as an unsigned integer and returns nothing.
 */
namespace com.game
{
	public delegate void MapCallback(uint mapId);
}
