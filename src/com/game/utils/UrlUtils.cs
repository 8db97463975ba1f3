namespace com.game.utils
{
    /// <summary>
    /// Bundle urls of effects and models, in the layout the literal urls of the code use
    /// ("Effect/Skill/401141.assetbundle", "Model/Monster/ID/Model/BIP.assetbundle").
    /// </summary>
    public static class UrlUtils
    {
        /// <summary>The background texture of SDKLoginView, beside its prefab.</summary>
        public const string SDKLoginBg = "UI/Login/SDKLoginBg.assetbundle";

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

        /// <summary>
        /// An NPC's model: render mode 2 draws it with a job model (Model/Role), any other with a
        /// monster model.
        /// </summary>
        public static string npcModeUrl(string modelId, byte renderMode)
        {
            return renderMode == 2 ? "Model/Role/" + modelId + "/Model/" + modelId + ".assetbundle" : "Model/Monster/" + modelId + "/Model/BIP.assetbundle";
        }

        public static string npcMappingUrl(string modelId, int print, byte renderMode)
        {
            return (renderMode == 2 ? "Model/Role/" : "Model/Monster/") + modelId + "/FBX/Materials/" + print + ".assetbundle";
        }
    }
}
