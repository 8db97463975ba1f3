/*
 * Carries no payload: read consumes nothing, and getCode returns 3340.
 */
using Proto;
using System.IO;

//::13012
namespace Proto{
public class SkillHurtMsg_13_12{


	public SkillHurtMsg_13_12(){
	}
	public static int getCode(){
		return 3340;
	}
	public void read(MemoryStream msdata){
	}
}
}
