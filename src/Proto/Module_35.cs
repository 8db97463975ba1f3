/*
 * Writes the bodies of group 35 messages into a MemoryStream. Each method adds its arguments in
 * parameter order, and the proto_util writer for each field is picked by the parameter's C# type.
 * Only write_35_1 writes nothing.
 */
using System.IO;

namespace Proto{ 
	public class Module_35 {
		public Module_35(){}
		public static void write_35_1(MemoryStream msdata){
		}
		/// <summary>
		/// Seven fields in a fixed order: type and objectId, then buffId and lvl, then skillId,
		/// then actorType and actorId. The two byte fields and the two ulong fields must stay in
		/// these positions for the reader.
		/// </summary>
		public static void write_35_2(MemoryStream msdata,byte type,ulong objectId,uint buffId,ushort lvl,uint skillId,byte actorType,ulong actorId) {
			proto_util.writeUByte(msdata,type);
			proto_util.writeULong(msdata,objectId);
			proto_util.writeUInt(msdata,buffId);
			proto_util.writeUShort(msdata,lvl);
			proto_util.writeUInt(msdata,skillId);
			proto_util.writeUByte(msdata,actorType);
			proto_util.writeULong(msdata,actorId);
		}
		/// <summary>
		/// Starts with the same type, objectId and buffId fields as write_35_2 and stops there.
		/// </summary>
		public static void write_35_4(MemoryStream msdata,byte type,ulong objectId,uint buffId) {
			proto_util.writeUByte(msdata,type);
			proto_util.writeULong(msdata,objectId);
			proto_util.writeUInt(msdata,buffId);
		}
		/// <summary>
		/// hp goes through writeULong but mp goes through writeUInt, so the two fields are written
		/// at different widths.
		/// </summary>
		public static void write_35_6(MemoryStream msdata,uint buffId,ulong hp,uint mp) {
			proto_util.writeUInt(msdata,buffId);
			proto_util.writeULong(msdata,hp);
			proto_util.writeUInt(msdata,mp);
		}
		/// <summary>
		/// The byte, uint, byte and ulong fields are written in that order, with diff as the wide
		/// field at the end.
		/// </summary>
		public static void write_35_7(MemoryStream msdata,byte type,uint petId,byte opt,ulong diff) {
			proto_util.writeUByte(msdata,type);
			proto_util.writeUInt(msdata,petId);
			proto_util.writeUByte(msdata,opt);
			proto_util.writeULong(msdata,diff);
		}
	} 
}
