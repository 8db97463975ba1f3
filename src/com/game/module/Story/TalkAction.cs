/*
 * Shows a line over a story role and holds the story until the set time has passed since Run. The
 * bubble is hidden when the story moves on (AfterPlayed) or stops the action. Show is virtual, so
 * a subclass can present the line another way while keeping the same timing.
 */
using System;
using com.u3d.bases.display;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// The role "@id" says "@content" in its speech bubble for "@time" seconds; a role without a
    /// bubble only waits.
    /// </summary>
    public class TalkAction : BaseAction
    {
        protected string createId;
        protected string content;
        protected float time;
        private float startTime;
        private ActionDisplay speaker;

        public override bool CanInterrupt
        {
            // The wait depends only on time, not on the bubble: with time 3 and Run at 10.0, the
            // story can move on from 13.0 even when no speaker was found.
            get { return Time.time - startTime >= time; }
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            content = node.GetValue("@content");
            time = Convert.ToSingle(node.GetValue("@time"));
        }

        public override void Run()
        {
            startTime = Time.time;
            Show();
        }

        protected virtual void Show()
        {
            speaker = StoryMode.Instance.GetRoleDisplay(createId);
            if (speaker != null && speaker._speakGameObject != null && speaker.SpeakLabel != null)
            {
                speaker._speakGameObject.SetActive(true);
                speaker.SpeakLabel.text = content;
            }
        }

        public override void AfterPlayed()
        {
            Stop();
        }

        public override void Stop()
        {
            if (speaker != null && speaker._speakGameObject != null)
            {
                speaker._speakGameObject.SetActive(false);
            }
            // Dropping the speaker makes a second Stop, such as AfterPlayed followed by a story
            // stop, do nothing.
            speaker = null;
        }
    }
}
