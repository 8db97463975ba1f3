/*
 * Loads the story XML once and turns each story's entry into a ScriptBaseEntry kept in
 * StoryMode.Entries. It then plays the actions of a chosen entry. Each play request goes through
 * LoadStory, which runs the request at once or keeps it until the asset arrives. PlayStory runs
 * the first action and starts a frame timer whose OnFrame moves through the list. StopStory is the
 * single end path, reached when the list runs out, when a new story starts, or on StoryMode's
 * FORCE_STOP_STORY. It restores the map flags and the camera before running the closed callback.
 */
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.net.debug;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Plays the stories of the script Xml/Story: &lt;root&gt;&lt;story&gt;&lt;entry type="..."/&gt;
    /// &lt;action type="..." .../&gt;...&lt;/story&gt;&lt;/root&gt;. The actions of a story run one after
    /// another on the frame clock: each starts when the one before can be interrupted.
    /// </summary>
    public class StoryControl : BaseControl<StoryControl>
    {
        private bool loaded;
        /// <summary>
        /// Only one pending request is kept; a second call before the asset arrives replaces the
        /// first.
        /// </summary>
        private LoadActionData afterLoad;
        private List<BaseAction> actions;
        /// <summary>
        /// Position of the current action in actions; StopStory calls Stop on the action at this
        /// index if the list was not finished.
        /// </summary>
        private int index;
        private ClosedCallback closedCallback;
        /// <summary>
        /// One handle for the repeating frame timer, so that the Cancel in StopStory ends it.
        /// </summary>
        private readonly vp_Timer.Handle frameTimer = new vp_Timer.Handle();

        public StoryControl()
        {
            Singleton<StoryMode>.Instance.dataUpdated += (sender, code) =>
            {
                if (code == Singleton<StoryMode>.Instance.FORCE_STOP_STORY)
                {
                    StopStory();
                }
            };
        }

        /// <summary>Plays the wedding story; closed runs when it ends.</summary>
        public void MarryStart(ClosedCallback closed)
        {
            LoadStory(() => PlayStory(Singleton<StoryMode>.Instance.GetEntry<ScriptMarry>(), closed));
        }

        public void PlayFirstPetStory()
        {
            LoadStory(() => PlayStory(Singleton<StoryMode>.Instance.GetEntry<ScriptFirstPet>(), null));
        }

        private void LoadStory(LoadActionData callback)
        {
            if (loaded)
            {
                callback();
                return;
            }
            afterLoad = callback;
            AssetManager.Instance.LoadAsset<TextAsset>("Xml/Story.assetbundle", LoadStoryCallback);
        }

        private void LoadStoryCallback(TextAsset storyAsset)
        {
            // loaded is set before parsing, whether or not the asset came, so later plays use
            // Entries as parsed here without loading again.
            loaded = true;
            StoryMode mode = Singleton<StoryMode>.Instance;
            mode.Entries.Clear();
            XMLNodeList roots = storyAsset == null ? null : XMLParser.Parse(storyAsset.ToString())["root"] as XMLNodeList;
            XMLNodeList stories = roots == null ? null : ((XMLNode)roots[0])["story"] as XMLNodeList;
            if (stories != null)
            {
                foreach (XMLNode story in stories)
                {
                    XMLNodeList entryNodes = story["entry"] as XMLNodeList;
                    // Only a story's first entry is read; a story with no entry, or with a type
                    // StoryFactory returns null for, is skipped.
                    XMLNode entryNode = entryNodes == null ? null : (XMLNode)entryNodes[0];
                    ScriptBaseEntry entry = entryNode == null ? null : StoryFactory.GetEntry(entryNode.GetValue("@type"));
                    if (entry != null)
                    {
                        entry.ParseNode(entryNode);
                        // The whole story node is kept so that its actions can be built from it
                        // when the entry plays.
                        entry.Story = story;
                        mode.Entries.Add(entry);
                    }
                }
            }
            LoadActionData callback = afterLoad;
            // Cleared before the call, so the pending request runs once.
            afterLoad = null;
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>Starts the actions of the entry's story; with no such story, closed runs at once.</summary>
        private void PlayStory(ScriptBaseEntry entry, ClosedCallback closed)
        {
            // Any playing story is ended first, so its closed callback runs before the new one is
            // stored.
            StopStory();
            if (entry == null)
            {
                if (closed != null)
                {
                    closed();
                }
                return;
            }
            StoryMode mode = Singleton<StoryMode>.Instance;
            // Whether the player's and the story pet's name objects are active is recorded in
            // StoryMode before the story starts.
            mode.RoleGoActive = AppMap.Instance.me.Controller.GoName != null && AppMap.Instance.me.Controller.GoName.activeSelf;
            mode.PetGoActive = AppMap.Instance.me.StroyPetDisplay != null && AppMap.Instance.me.StroyPetDisplay.Controller.GoName != null
                && AppMap.Instance.me.StroyPetDisplay.Controller.GoName.activeSelf;
            closedCallback = closed;
            actions = mode.GetActionListByXmlNode(entry.Story, "action");
            index = 0;
            MapMode.InStory = true;
            StatisLog.PlayStory();
            if (actions.Count > 0)
            {
                actions[0].Run();
            }
            // The first action has already run; from here the timer drives OnFrame, and StopStory
            // cancels it through frameTimer.
            vp_Timer.In(0f, OnFrame, 0, 0f, frameTimer);
        }

        private void OnFrame()
        {
            // Several actions can finish in one frame, because the loop goes on while each current
            // action reports CanInterrupt. For example, with [talk 2s, effect, move], once 2 s
            // have passed the talk's AfterPlayed runs and the effect runs; if the effect can
            // already be interrupted, the move starts in the same frame, and the loop returns
            // while it walks.
            while (actions != null && index < actions.Count)
            {
                BaseAction action = actions[index];
                action.Update();
                if (!action.CanInterrupt)
                {
                    return;
                }
                action.AfterPlayed();
                index++;
                if (index < actions.Count)
                {
                    actions[index].Run();
                }
            }
            // Reached when the list is exhausted or was cleared, which ends the story.
            StopStory();
        }

        /// <summary>Ends the playing story: its actions are cleared, its characters removed, and the closed callback runs.</summary>
        private void StopStory()
        {
            // The timer is cancelled even when no story is playing.
            frameTimer.Cancel();
            if (actions == null)
            {
                return;
            }
            List<BaseAction> played = actions;
            // actions is set to null before the stop calls, so a stop that arrives during cleanup
            // returns at the null check and doesn't run twice.
            actions = null;
            // Only the current, unfinished action gets Stop; every action, played or not, gets
            // Clear.
            if (index < played.Count)
            {
                played[index].Stop();
            }
            foreach (BaseAction action in played)
            {
                action.Clear();
            }
            Singleton<StoryMode>.Instance.RemoveCreateActions();
            MapMode.InStory = false;
            MapMode.InStoryMove = false;
            if (Singleton<MapControl>.Instance.MyCamera != null)
            {
                Singleton<MapControl>.Instance.MyCamera.toNormal();
            }
            // The callback is taken and cleared first, so it runs once even if it starts another
            // story.
            ClosedCallback closed = closedCallback;
            closedCallback = null;
            if (closed != null)
            {
                closed();
            }
        }
    }
}
