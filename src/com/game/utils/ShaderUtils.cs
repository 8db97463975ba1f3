/*
 * Swaps a material's shader for one found by name. The material is left unchanged if it has no
 * current shader or the name finds nothing.
 */
using UnityEngine;

namespace Com.Game.Utils
{
    public class ShaderUtils
    {
        public static void RefreshShader(Material material, string shaderName)
        {
            Shader preShader = material.shader;
            if (preShader != null)
            {
                Shader shader = Shader.Find(shaderName);
                if (shader != null)
                {
                    material.shader = shader;
                }
            }
        }
    }
}
