using com.game.vo;

namespace com.u3d.bases.display.character
{
    /// <summary>The guild's statue, which stands at a level and is rebuilt when the level changes.</summary>
    public class GuildTemperanceDisplay : PlayerDisplay
    {
        public static PlayerVo GetPlayerVo(uint level)
        {
            PlayerVo vo = new PlayerVo();
            vo.Level = (int)level;
            vo.job = MeVo.instance.job;
            vo.Name = MeVo.instance.guildName;
            vo.ModelID = vo.SysRoleBaseInfo.Model;
            vo.ClothUrl = "Model/Role/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
            return vo;
        }
    }
}
