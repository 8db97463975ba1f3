/*
 * Holds three writers for group 41, and none of them writes any bytes to the stream.
 */
using System.IO;

namespace Proto{ 
	public class Module_41 {
		public Module_41(){}
		public static void write_41_1(MemoryStream msdata){
		}
		public static void write_41_2(MemoryStream msdata){
		}
		public static void write_41_3(MemoryStream msdata){
		}
	} 
}
