/*
 * Has no payload: read leaves the stream unchanged, and getCode returns 3356.
 */
using Proto;
using System.IO;

//::13028
namespace Proto{
public class SkillMonHurtToMeMsg_13_28{


	public SkillMonHurtToMeMsg_13_28(){
	}
	public static int getCode(){
		return 3356;
	}
	public void read(MemoryStream msdata){
	}
}
}
