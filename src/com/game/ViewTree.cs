using com.game.module.test;
using UnityEngine;

namespace com.game
{
    /// <summary>
    /// The root of the UI: one holder per window layer under go, in layer order so that a higher
    /// layer draws over a lower one, plus the UI and model cameras and the city holder. Built on
    /// first use; it outlives a change of map (a level load).
    /// </summary>
    public static class ViewTree
    {
        private static GameObject root;
        private static Transform[] layers;
        private static Camera ui;
        private static Camera model;
        private static GameObject cityGo;

        public static GameObject go
        {
            get
            {
                if (root == null)
                {
                    root = new GameObject("ViewTree");
                    Object.DontDestroyOnLoad(root);
                    ui = new GameObject("UICamera").AddComponent<Camera>();
                    // Pixel perfect: one UI unit is one pixel of the screen; NGUI's events come through it.
                    ui.orthographic = true;
                    ui.orthographicSize = Screen.height / 2f;
                    ui.gameObject.AddComponent<UICamera>();
                    ui.transform.parent = root.transform;
                    model = new GameObject("ModelCamera").AddComponent<Camera>();
                    model.transform.parent = root.transform;
                    cityGo = new GameObject("city");
                    cityGo.transform.parent = root.transform;
                    layers = new Transform[(int)ViewLayer.NoneLayer];
                    for (int i = 0; i < layers.Length; i++)
                    {
                        layers[i] = new GameObject(((ViewLayer)i).ToString()).transform;
                        layers[i].parent = root.transform;
                    }
                }
                return root;
            }
        }

        public static Camera uiCamera
        {
            get { return go == null ? null : ui; }
        }

        public static Camera modelCamera
        {
            get { return go == null ? null : model; }
        }

        public static GameObject city
        {
            get { return go == null ? null : cityGo; }
        }

        /// <summary>
        /// Where a window of layer goes; NoneLayer windows sit on the root itself.
        /// </summary>
        internal static Transform Layer(ViewLayer layer)
        {
            Transform rootTransform = go.transform;
            return layer == ViewLayer.NoneLayer ? rootTransform : layers[(int)layer];
        }
    }
}
