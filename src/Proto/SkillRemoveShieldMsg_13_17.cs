/*
 * No payload: read consumes no bytes, and getCode returns 3345, which is 13*256+17.
 */
using Proto;
using System.IO;

//::13017
namespace Proto{
public class SkillRemoveShieldMsg_13_17{


	public SkillRemoveShieldMsg_13_17(){
	}
	public static int getCode(){
		return 3345;
	}
	public void read(MemoryStream msdata){
	}
}
}
