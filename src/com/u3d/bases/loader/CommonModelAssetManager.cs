using UnityEngine;

namespace com.u3d.bases.loader
{
    /// <summary>
    /// Models that many places instantiate, loaded once on first request and kept.
    /// </summary>
    public class CommonModelAssetManager
    {
        public static CommonModelAssetManager Instance = new CommonModelAssetManager();
        private GameObject footArrow;

        /// <summary>The arrow shown at the player's feet, pointing the way (a prefab to instantiate).</summary>
        public GameObject GetFootArrowGameObject()
        {
            if (footArrow == null)
                footArrow = AssetBundle.LoadFromFile("Model/Common/FootArrow.assetbundle").LoadAsset<GameObject>("FootArrow");
            return footArrow;
        }
    }
}
