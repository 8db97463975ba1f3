/*
 * Provides a base for chat views that share a top panel with a recording hint, an emotion picker
 * and a quick-reply list, and subclasses handle the chosen reply or emotion. InitTopPanel wires
 * each panel's mask to hide it, fills the reply list from numbered language keys and counts
 * emotion frames into ChatMode once. On the first run it also sets up the emotion buttons and then
 * closes the view again. InitEmotions opens the view only when emotions are not yet set up, so the
 * open path can run that first-time setup.
 */
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 聊天界面顶部功能区域
    /// </summary>
    public abstract class ChatTopPanelView<T> : BaseView<T> where T : new()
    {
        protected GameObject soundBeginView;
        protected UILabel soundBeginLabel;
        protected GameObject quickReplyView;
        protected GameObject emotionPkgView;
        private bool _isInitEmotions = false;
        protected abstract void OnQuickReply(string reply);

        protected abstract void EmotionOnClick(GameObject obj);

        protected ChatTopPanelView()
        {
        }

        protected void InitTopPanel()
        {
            //初始化TopPanel
            FindChild("TopPanel").SetActive(true);
            soundBeginView = FindInChild<Transform>("TopPanel/sound").gameObject;
            soundBeginLabel = FindInChild<UILabel>("TopPanel/sound/label");

            emotionPkgView = FindInChild<Transform>("TopPanel/bq").gameObject;
            NGUITools.FindInChild<UIWidgetContainer>(emotionPkgView, "mask").onClick = (go) =>
            {
                emotionPkgView.SetActive(false);
            };

            quickReplyView = FindInChild<Transform>("TopPanel/reply").gameObject;
            NGUITools.FindInChild<UIWidgetContainer>(quickReplyView, "mask").onClick = (go) =>
            {
                quickReplyView.SetActive(false);
            };
            initQuickReplyLang();
            // The frame counts live in ChatMode and are shared, so they are built only while the
            // dictionary is empty.
            if (ChatMode.Instance.emotionFrameDic.Count == 0)
            {
                var allKeys = AtlasManager.Instance.GetAtlas("ChatAtlas").GetListOfSprites();
                foreach (var key in allKeys)
                {
                    // Sprites are grouped by their first five characters, so two sprites sharing
                    // that prefix count as 2 frames; each sprite name needs at least five
                    // characters.
                    var emoticonType = key.Substring(0, 5);
                    if (ChatMode.Instance.emotionFrameDic.ContainsKey(emoticonType))
                    {
                        ChatMode.Instance.emotionFrameDic[emoticonType]++;
                    }
                    else
                    {
                        ChatMode.Instance.emotionFrameDic.Add(emoticonType, 1);
                    }
                }
            }
            if (!_isInitEmotions)
            {
                initEmotions();
                // Closing right after the one-time setup lets InitEmotions open the view purely to
                // initialise it.
                CloseView();
            }
        }

        private void initQuickReplyLang()
        {
            // Kept active while filling and hidden again at the end.
            quickReplyView.SetActive(true);
            var tb = NGUITools.FindInChild<UITable>(quickReplyView, "window/txts");
            GameObject tempTxt = tb.transform.GetChild(0).gameObject;
            var key = "ChatView.QuickReply";
            var i = 1;
            // Reads numbered keys from 1 upward until one is missing. It reuses existing table
            // children first and clones the first child for any extra.
            for (; LanguageManager.ContainsKey(key + i); i++)
            {
                GameObject go;
                if (i <= tb.transform.childCount)
                {
                    go = tb.transform.GetChild(i - 1).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(tb.gameObject, tempTxt);
                }
                go.name = i + "";

                var uiLabel = go.GetComponent<UILabel>();
                uiLabel.text = LanguageManager.GetWord(key + i);
                var wc = go.GetComponent<UIWidgetContainer>();
                wc.onClick = OnQuickReplyLangClick;
            }
            // The loop ends one past the last key found, so i becomes the number of replies.
            i--;
            var height = tempTxt.GetComponent<UILabel>().height;
            var diban = NGUITools.FindInChild<UISprite>(quickReplyView, "window/diban");
            // Example: label height 24, padding.y 5 and 3 replies give 28 + 72 + 5 * 2 * 2 = 120.
            diban.height = (int)(28 + height * (i) + tb.padding.y * 2 * (i - 1));
            quickReplyView.SetActive(false);

        }

        private void OnQuickReplyLangClick(GameObject go)
        {
            var reply = go.GetComponent<UILabel>().text;
            OnQuickReply(reply);
            quickReplyView.SetActive(false);
        }

        /// <summary>
        /// Returns without action once emotions are set up.
        /// </summary>
        public void InitEmotions()
        {
            if (!_isInitEmotions)
            {
                OpenView();
            }
        }

        protected void initEmotions()
        {
            if (_isInitEmotions)
            {
                return;
            }

            var transEmotions = FindInChild<Transform>("TopPanel/bq/bq_packge");
            foreach (Transform child in transEmotions)
            {
                var sprite = child.GetComponent<UISprite>();
                sprite.atlas = AtlasManager.Instance.GetAtlas("ChatAtlas");
                ResetSpriteSize(sprite, 36);
                child.GetComponent<Button>().onClick = EmotionOnClick;
                // Records each emotion button's name in ChatMode.emoDic.
                ChatMode.Instance.emoDic[child.name] = true;
            }
            _isInitEmotions = true;
        }

        /// <summary>
        /// Makes the sprite size by size with aspect ratio 1: a wider sprite is driven by its
        /// height and any other by its width. If the sprite is not found in its atlas, it is left
        /// unchanged.
        /// </summary>
        protected void ResetSpriteSize(UISprite sprite, int size)
        {
            UISpriteData data = sprite.atlas.GetSprite(sprite.spriteName);
            if (data != null)
            {
                if (data.width > data.height)
                {
                    sprite.aspectRatio = 1f;
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.height = size;
                }
                else
                {
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.aspectRatio = 1f;
                    sprite.width = size;
                }
            }
        }
    }
}
