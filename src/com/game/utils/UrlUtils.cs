namespace com.game.utils
{
    /// <summary>
    /// Bundle urls of the effects by id, in the layout the literal urls of the code use
    /// ("Effect/Skill/401141.assetbundle", "Effect/Map/NAME.assetbundle").
    /// </summary>
    public static class UrlUtils
    {
        public static string GetUIEffectUrl(string id)
        {
            return "Effect/UI/" + id + ".assetbundle";
        }

        public static string GetMainEffectUrl(string id)
        {
            return "Effect/Main/" + id + ".assetbundle";
        }

        public static string GetSkillEffectUrl(string id)
        {
            return "Effect/Skill/" + id + ".assetbundle";
        }
    }
}
