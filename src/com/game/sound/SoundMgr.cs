using System;
using System.Collections;
using System.Collections.Generic;
using com.game.manager;
using UnityEngine;

namespace com.game.sound
{
    /// <summary>
    /// Starts the UI and skill sounds (their clips loaded by id) and the chat voice, and keeps the
    /// ones playing. Nothing is heard, and a clip has no length here, so each sound ends on the frame
    /// after it starts.
    /// </summary>
    public class SoundMgr
    {
        public static SoundMgr Instance = new SoundMgr();
        /// <summary>While true no new sound starts.</summary>
        public bool Mute;
        public string lastSkillSoundId;
        private readonly List<KeyValuePair<string, AudioClip>> playing = new List<KeyValuePair<string, AudioClip>>();
        private bool voicePlaying;

        public string GetUISoundAssetPath(string id)
        {
            return "Sound/UI/" + id + ".assetbundle";
        }

        /// <summary>
        /// Starts after delay seconds; without repeat a sound of the id that is playing is not
        /// started again.
        /// </summary>
        public void PlayUIAudio(string id, float delay = 0f, bool repeat = false)
        {
            Play(id, GetUISoundAssetPath(id), delay, repeat);
        }

        public void PlaySkillAudio(string id)
        {
            lastSkillSoundId = id;
            Play(id, "Sound/Skill/" + id + ".assetbundle", 0f, true);
        }

        /// <summary>Stops every sound of the id, or with all false the latest one.</summary>
        public void Stop(string id, bool all = true)
        {
            for (int i = playing.Count - 1; i >= 0; i--)
            {
                if (playing[i].Key != id)
                    continue;
                playing.RemoveAt(i);
                if (!all)
                    return;
            }
        }

        public void StopAll()
        {
            playing.Clear();
        }

        /// <summary>Whether the chat voice is playing.</summary>
        public bool IsSoundPlaying()
        {
            return voicePlaying;
        }

        /// <summary>Plays a chat voice clip; stopCallback is called when it ends.</summary>
        public void PlaySound(byte[] data, Action stopCallback)
        {
            voicePlaying = true;
            AssetManager.Instance.StartCoroutine(PlayVoice(stopCallback));
        }

        private IEnumerator PlayVoice(Action stopCallback)
        {
            yield return null;
            voicePlaying = false;
            if (stopCallback != null)
                stopCallback();
        }

        private void Play(string id, string url, float delay, bool repeat)
        {
            if (Mute || !repeat && playing.Exists(sound => sound.Key == id))
                return;
            AssetManager.Instance.StartCoroutine(PlayClip(id, url, delay));
        }

        private IEnumerator PlayClip(string id, string url, float delay)
        {
            if (delay > 0f)
                yield return new WaitForSeconds(delay);
            AudioClip clip = null;
            bool loaded = false;
            AssetManager.Instance.LoadAsset<AudioClip>(url, loadedClip => { clip = loadedClip; loaded = true; }, id);
            while (!loaded)
                yield return null;
            if (clip == null)
                yield break;
            KeyValuePair<string, AudioClip> sound = new KeyValuePair<string, AudioClip>(id, clip);
            playing.Add(sound);
            yield return null;
            playing.Remove(sound);
        }
    }
}
