/*
 * Records voice through AppNet.main, hands the recorded file's bytes to the chat view, and plays
 * received voice clips one after another through SoundMgr while ambient sound is muted. PlaySound
 * either plays a clip at once or, for a non-cover clip arriving while another plays, queues it
 * with its progress tween in two parallel lists. StopPlayCallback is given to SoundMgr as the
 * end-of-clip callback. It plays the next queued clip, or unmutes and resets the last tween when
 * the queue is empty.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.sound;
using Com.Game.Module.Chat;

/// <summary>
/// 声音发送器.
/// 当收到服务器传来的数据时,调用SoundMgr.Instance.PlaySound播放声音.
/// </summary>
public class ChatSpeakSender
{
    private bool recording = false;

    /// <summary>
    /// 测试语音文件的路径
    /// </summary>
    public static string Testpath
    {
        get { return "/sdcard/myabc.pcm"; }
    }

    private static ChatSpeakSender _instance;
    /// <summary>
    /// Lazily created on first access.
    /// </summary>
    public static ChatSpeakSender Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ChatSpeakSender();
            }
            return _instance;
        }
    }

    /// <summary>
    /// true starts recognition; false stops it and has the recording saved to Testpath.
    /// </summary>
    public void DoRecording(bool value)
    {
        recording = value;
        if (recording)
        {
            AppNet.main.Recognizer();
        }
        else
        {
            AppNet.main.StopRecognizer(Testpath);
        }
        
    }
    public bool GetRecording()
    {
        return recording;
    }

    /// <summary>
    /// Reads the whole recording at Testpath and stores it as the chat view's current sound.
    /// </summary>
    public void USpeakOnSerializeAudio(int dataLength)
    {
        byte[] bytes = System.IO.File.ReadAllBytes(Testpath);
        USpeakOnSerializeAudio(bytes);
    }

    public void USpeakOnSerializeAudio(byte[] bytes)
    {
        ChatView.Instance.CurrentSound = bytes;
    }


    private List<byte[]> cachedDatas = new List<byte[]>();
    private List<TweenAlpha> cachedProgresses = new List<TweenAlpha>();
    private TweenAlpha _lastProgress;
    /// <summary>
    /// A cover clip always plays immediately and takes over the progress display: the previous
    /// tween is reset to full alpha and disabled, and the new one becomes _lastProgress.
    /// </summary>
    public void PlaySound(byte[] data, bool cover, TweenAlpha progress)
    {
        //环境声音静音
        SoundMgr.Instance.Mute = true;
        if (cover)
        {
            if (_lastProgress != null)
            {
                _lastProgress.cachedRect.alpha = 1;
                _lastProgress.enabled = false;
                _lastProgress = null;
            }
            if (progress)
            {
                progress.enabled = true;
            }
            _lastProgress = progress;
        }
      
        // Only a non-cover clip waits, and only while another sound is playing.
        if (!cover && SoundMgr.Instance.IsSoundPlaying())
        {
            cachedDatas.Add(data);
            cachedProgresses.Add(progress);
        }
        else
        {
            SoundMgr.Instance.PlaySound(data, StopPlayCallback);
        }
    }

    public void StopPlayCallback()
    {
        if (cachedDatas.Count > 0)
        {
            // Dequeued clips replay with cover true, so they never re-enter the lists, and index 0
            // is still the same item when removed below.
            PlaySound(cachedDatas[0], true, cachedProgresses[0]);
            cachedDatas.RemoveAt(0);
            cachedProgresses.RemoveAt(0);
        }
        else
        {
            //还原环境声音
            SoundMgr.Instance.Mute = false;
            if (_lastProgress != null)
            {
                _lastProgress.cachedRect.alpha = 1;
                _lastProgress.enabled = false;
                _lastProgress = null;
            }
        }
    }
}
