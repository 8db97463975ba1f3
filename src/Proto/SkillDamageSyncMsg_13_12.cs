/*
 * Decodes only a PDamage list, the same list type that SkillDamageMsg_13_2 reads after its header
 * fields.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::13012
namespace Proto{
public class SkillDamageSyncMsg_13_12{

	public List<PCustomDataType.PDamage> damage = new List<PCustomDataType.PDamage>();

	public SkillDamageSyncMsg_13_12(){
	}
	public static int getCode(){
		return 3340;
	}
	public void read(MemoryStream msdata){
		PCustomDataType.PDamage.readLoop(msdata,damage);
	}
}
}
