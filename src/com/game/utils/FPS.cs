using UnityEngine;

namespace com.game.utils
{
    /// <summary>
    /// The frame rate, measured over each half second, for display.
    /// </summary>
    public class FPS : MonoBehaviour
    {
        public float fps;
        private int frames;
        private float elapsed;

        private void Update()
        {
            frames++;
            elapsed += Time.deltaTime;
            if (elapsed >= 0.5f)
            {
                fps = frames / elapsed;
                frames = 0;
                elapsed = 0f;
            }
        }
    }
}
