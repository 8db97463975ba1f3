using UnityEngine;

namespace com.game.sound
{
    /// <summary>Finds the scene's audio listener, which voice chat switches back on before a message is sent.</summary>
    public static class SoundPlayer
    {
        /// <summary>The first listener of the scene; one is made when the scene has none.</summary>
        public static Object GetAudioListener()
        {
            Object[] found = Object.FindObjectsOfType(typeof(AudioListener));
            return found.Length > 0 ? found[0] : new GameObject("AudioListener").AddComponent<AudioListener>();
        }
    }
}
