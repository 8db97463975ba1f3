/*
 * Static encoders for 13 messages that append fields to the caller's MemoryStream in parameter
 * order. Scalar fields go through the proto_util helper that matches their width: byte, ushort,
 * uint, ulong or bool. Lists of PHurt, PMonHurt and PPullObject are encoded by those types' own
 * writeLoop methods. Several messages put a ulong rid or id first, followed by narrower fields.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{   
	public class Module_13
	{
	
		public Module_13()
		{
		
		}
	
		public static void write_13_4(MemoryStream msdata)
		{
			
		}
		
	
		public static void write_13_5(MemoryStream msdata,uint skillId,uint nextId)
		{
			proto_util.writeUInt(msdata, skillId);
			proto_util.writeUInt(msdata, nextId);
		}
		
	
		public static void write_13_6(MemoryStream msdata,uint skillId)
		{
			proto_util.writeUInt(msdata, skillId);
		}
		
	
		/// <summary>
		/// This is the largest layout here: a ulong id, a byte type, two uints, then five ushorts
		/// for x, y, angle, targetX and targetY, with the ulong milliSec last. Being ushort, the
		/// coordinates and angle are limited to 0..65535.
		/// </summary>
		public static void write_13_11(MemoryStream msdata,ulong id,byte type,uint petId,uint skillId,ushort x,ushort y,ushort angle,ushort targetX,ushort targetY,ulong milliSec)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, petId);
			proto_util.writeUInt(msdata, skillId);
			proto_util.writeUShort(msdata, x);
			proto_util.writeUShort(msdata, y);
			proto_util.writeUShort(msdata, angle);
			proto_util.writeUShort(msdata, targetX);
			proto_util.writeUShort(msdata, targetY);
			proto_util.writeULong(msdata, milliSec);
		}
		
	
		/// <summary>
		/// The damage list is handed whole to PHurt.writeLoop. write_13_28 does the same with
		/// PMonHurt.
		/// </summary>
		public static void write_13_12(MemoryStream msdata,List<PCustomDataType.PHurt> damage)
		{
			PCustomDataType.PHurt.writeLoop(msdata, damage);
		}
		
	
		/// <summary>
		/// level is written as a ushort and actorType as a byte, between the uint buffId and the
		/// ulong actorId. These mixed widths follow the parameter order exactly.
		/// </summary>
		public static void write_13_14(MemoryStream msdata,ulong rid,uint petId,uint buffId,ushort level,byte actorType,ulong actorId,uint actorPet)
		{
			proto_util.writeULong(msdata, rid);
			proto_util.writeUInt(msdata, petId);
			proto_util.writeUInt(msdata, buffId);
			proto_util.writeUShort(msdata, level);
			proto_util.writeUByte(msdata, actorType);
			proto_util.writeULong(msdata, actorId);
			proto_util.writeUInt(msdata, actorPet);
		}
		
	
		public static void write_13_15(MemoryStream msdata,byte type,uint petId,ulong addHp)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, petId);
			proto_util.writeULong(msdata, addHp);
		}
		
	
		public static void write_13_16(MemoryStream msdata,uint skillId,uint petId,ushort x,ushort y,ulong hp)
		{
			proto_util.writeUInt(msdata, skillId);
			proto_util.writeUInt(msdata, petId);
			proto_util.writeUShort(msdata, x);
			proto_util.writeUShort(msdata, y);
			proto_util.writeULong(msdata, hp);
		}
		
	
		public static void write_13_17(MemoryStream msdata)
		{
			
		}
		
	
		/// <summary>
		/// mp is a ushort here and in write_13_19, unlike the uint mp in write_111_8.
		/// </summary>
		public static void write_13_18(MemoryStream msdata,ushort mp)
		{
			proto_util.writeUShort(msdata, mp);
		}
		
	
		public static void write_13_19(MemoryStream msdata,ulong rid,byte op,ushort mp)
		{
			proto_util.writeULong(msdata, rid);
			proto_util.writeUByte(msdata, op);
			proto_util.writeUShort(msdata, mp);
		}
		
	
		public static void write_13_21(MemoryStream msdata)
		{
			
		}
		
	
		/// <summary>
		/// autoBuyPoint is written with writeBool after the uint refineId.
		/// </summary>
		public static void write_13_22(MemoryStream msdata,uint refineId,bool autoBuyPoint)
		{
			proto_util.writeUInt(msdata, refineId);
			proto_util.writeBool(msdata, autoBuyPoint);
		}
		
	
		public static void write_13_24(MemoryStream msdata,uint point)
		{
			proto_util.writeUInt(msdata, point);
		}
		
	
		public static void write_13_26(MemoryStream msdata,byte num)
		{
			proto_util.writeUByte(msdata, num);
		}
		
	
		public static void write_13_27(MemoryStream msdata,byte num)
		{
			proto_util.writeUByte(msdata, num);
		}
		
	
		public static void write_13_28(MemoryStream msdata,List<PCustomDataType.PMonHurt> damage)
		{
			PCustomDataType.PMonHurt.writeLoop(msdata, damage);
		}
		
	
		/// <summary>
		/// skillId is written before the list, so the PPullObject entries follow a fixed uint
		/// prefix.
		/// </summary>
		public static void write_13_29(MemoryStream msdata,uint skillId,List<PCustomDataType.PPullObject> list)
		{
			proto_util.writeUInt(msdata, skillId);
			PCustomDataType.PPullObject.writeLoop(msdata, list);
		}
		
	}
	
}
