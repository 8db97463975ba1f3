/*
 * Writes the bodies of group 40 messages into a MemoryStream. Scalars go in parameter order, and
 * lists of PTrumpSet or PAdventurePet entries are handed to each type's writeLoop. write_40_1 and
 * write_40_4 write nothing.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{ 
	public class Module_40 {
		public Module_40(){}
		public static void write_40_1(MemoryStream msdata){
		}
		/// <summary>
		/// adventureId is written first, then the active list through PTrumpSet.writeLoop; the same
		/// list writer is used by write_38_20.
		/// </summary>
		public static void write_40_2(MemoryStream msdata,uint adventureId,List<PCustomDataType.PTrumpSet> activeList) {
			proto_util.writeUInt(msdata,adventureId);
			PCustomDataType.PTrumpSet.writeLoop(msdata,activeList);
		}
		/// <summary>
		/// Three scalars come first: result as a byte, time as a ushort and hpRate as a uint. They
		/// are followed by the per-pet list, which PAdventurePet.writeLoop lays out.
		/// </summary>
		public static void write_40_3(MemoryStream msdata,byte result,ushort time,uint hpRate,List<PCustomDataType.PAdventurePet> petHpRate) {
			proto_util.writeUByte(msdata,result);
			proto_util.writeUShort(msdata,time);
			proto_util.writeUInt(msdata,hpRate);
			PCustomDataType.PAdventurePet.writeLoop(msdata,petHpRate);
		}
		public static void write_40_4(MemoryStream msdata){
		}
		/// <summary>
		/// The adventureId is the only field.
		/// </summary>
		public static void write_40_5(MemoryStream msdata,uint adventureId) {
			proto_util.writeUInt(msdata,adventureId);
		}
		public static void write_40_6(MemoryStream msdata,byte type) {
			proto_util.writeUByte(msdata,type);
		}
	} 
}
