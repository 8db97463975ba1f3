using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Shader and colour work on a model's renderers: shaders looked up again after a bundle load,
    /// a tint, and see-through alpha.
    /// </summary>
    public static class ModelEffectManager
    {
        private static Shader alphaShader;
        /// <summary>
        /// The shader a material had before ChangeAlpha made it see-through.
        /// </summary>
        private static readonly Dictionary<Material, Shader> opaqueShaders = new Dictionary<Material, Shader>();

        public static void Init()
        {
            alphaShader = Shader.Find("Transparent/Diffuse");
        }

        /// <summary>
        /// A bundle's materials carry the shaders it was built with; each is replaced by the loaded
        /// shader of the same name.
        /// </summary>
        public static void ReloadShader(GameObject obj)
        {
            if (obj == null)
                return;
            foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>(true))
            {
                Material material = renderer.sharedMaterial;
                if (material != null && material.shader != null)
                    material.shader = Shader.Find(material.shader.name);
            }
        }

        public static void ShowSpriteColorEffect(GameObject obj, Color color)
        {
            if (obj == null)
                return;
            foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>(true))
                renderer.material.color = color;
        }

        /// <summary>
        /// Below 1 the materials take the see-through shader; at 1 they get their own back.
        /// </summary>
        public static void ChangeAlpha(GameObject obj, float alpha, bool includeInactive = true)
        {
            if (obj == null)
                return;
            foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>(includeInactive))
            {
                Material material = renderer.material;
                Shader shader;
                if (alpha < 1f && alphaShader != null && !opaqueShaders.ContainsKey(material))
                {
                    opaqueShaders[material] = material.shader;
                    material.shader = alphaShader;
                }
                else if (alpha >= 1f && opaqueShaders.TryGetValue(material, out shader))
                {
                    material.shader = shader;
                    opaqueShaders.Remove(material);
                }
                Color color = material.color;
                color.a = alpha;
                material.color = color;
            }
        }
    }
}
