/*
 * Static encoders for 110 messages that append fields to the caller's MemoryStream in parameter
 * order. Scalar fields go through proto_util. Lists of PCustomDataType.PKeyValue are written by
 * that type's own writeLoop, so the list encoding is defined there. Several messages share a
 * layout of a byte groupId followed by a uint cardId.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{   
	public class Module_110
	{
	
		public Module_110()
		{
		
		}
	
		public static void write_110_1(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_110_2(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_110_3(MemoryStream msdata,byte pos)
		{
			proto_util.writeUByte(msdata, pos);
		}
		
	
		public static void write_110_4(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_110_5(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_110_6(MemoryStream msdata,byte groupId)
		{
			proto_util.writeUByte(msdata, groupId);
		}
		
	
		public static void write_110_7(MemoryStream msdata,byte groupId)
		{
			proto_util.writeUByte(msdata, groupId);
		}
		
	
		/// <summary>
		/// write_110_8, write_110_9 and write_110_10 make the same calls in the same order. Their
		/// encoded bytes alone therefore do not tell them apart.
		/// </summary>
		public static void write_110_8(MemoryStream msdata,byte groupId,uint cardId)
		{
			proto_util.writeUByte(msdata, groupId);
			proto_util.writeUInt(msdata, cardId);
		}
		
	
		public static void write_110_9(MemoryStream msdata,byte groupId,uint cardId)
		{
			proto_util.writeUByte(msdata, groupId);
			proto_util.writeUInt(msdata, cardId);
		}
		
	
		public static void write_110_10(MemoryStream msdata,byte groupId,uint cardId)
		{
			proto_util.writeUByte(msdata, groupId);
			proto_util.writeUInt(msdata, cardId);
		}
		
	
		public static void write_110_11(MemoryStream msdata,uint cardId,uint num)
		{
			proto_util.writeUInt(msdata, cardId);
			proto_util.writeUInt(msdata, num);
		}
		
	
		/// <summary>
		/// The list is passed whole to PKeyValue.writeLoop, and nothing else is written.
		/// </summary>
		public static void write_110_12(MemoryStream msdata,List<PCustomDataType.PKeyValue> goodsList)
		{
			PCustomDataType.PKeyValue.writeLoop(msdata, goodsList);
		}
		
	
		public static void write_110_13(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_110_14(MemoryStream msdata,List<PCustomDataType.PKeyValue> costList)
		{
			PCustomDataType.PKeyValue.writeLoop(msdata, costList);
		}
		
	
		/// <summary>
		/// Extends the groupId and cardId layout by appending costList last through
		/// PKeyValue.writeLoop.
		/// </summary>
		public static void write_110_15(MemoryStream msdata,byte groupId,uint cardId,List<PCustomDataType.PKeyValue> costList)
		{
			proto_util.writeUByte(msdata, groupId);
			proto_util.writeUInt(msdata, cardId);
			PCustomDataType.PKeyValue.writeLoop(msdata, costList);
		}
		
	}
	
}
