using UnityEngine;

namespace com.game.module.hud
{
    /// <summary>
    /// The labels, bars and titles over the heads of what stands on the map. Each item hangs
    /// under one root and follows its target (UIFollowTarget); a label item holds "obj/label".
    /// </summary>
    public class HudView
    {
        /// <summary>What an item is over: it picks the item's name (and so its look).</summary>
        public enum Type
        {
            Text,
            Npc,
            Pet,
            MapPoint
        }

        public static HudView Instance = new HudView();

        /// <summary>The font of the fight numbers.</summary>
        public UIFont FightFont;

        private GameObject _root;

        private GameObject Root
        {
            get
            {
                if (_root == null)
                {
                    _root = new GameObject("HudView");
                    Object.DontDestroyOnLoad(_root);
                }
                return _root;
            }
        }

        private GameObject AddFollower(string name, Transform target)
        {
            GameObject item = NGUITools.AddChild(Root);
            item.name = name;
            item.AddComponent<UIFollowTarget>().target = target;
            return item;
        }

        /// <summary>A text over target, offset in pixels, in a font of fontSize.</summary>
        public GameObject AddItem(string text, Transform target, Type type, int fontSize, Vector3 offset, bool followScale = true, bool clip = true)
        {
            GameObject item = AddFollower(type.ToString(), target);
            GameObject obj = NGUITools.AddChild(item);
            obj.name = "obj";
            obj.transform.localPosition = offset;
            GameObject labelGo = NGUITools.AddChild(obj);
            labelGo.name = "label";
            UILabel label = labelGo.AddComponent<UILabel>();
            label.text = text;
            label.fontSize = fontSize;
            if (type == Type.Pet && text == "msg")
            {
                // A pet's speech bubble (PlayerDisplay.PetLoadCallBack): its "msg" label and "gantanhao" mark (ActionDisplay.InitSpeakView).
                NGUITools.AddChild(item).name = "gantanhao";
                labelGo.transform.parent = item.transform;
                labelGo.name = "msg";
            }
            return item;
        }

        /// <summary>A health bar ("health") over target.</summary>
        public GameObject AddHeadInfo(Transform target)
        {
            GameObject item = AddFollower("HeadInfo", target);
            GameObject health = NGUITools.AddChild(item);
            health.name = "health";
            health.AddComponent<UISlider>().value = 1f;
            return item;
        }

        /// <summary>The mark over a dead pet: its first child bobs (TweenPosition); hidden until the pet dies.</summary>
        public GameObject AddPetDeathHead(Transform target)
        {
            GameObject item = AddFollower("PetDeath", target);
            GameObject mark = NGUITools.AddChild(item);
            mark.name = "mark";
            mark.AddComponent<TweenPosition>();
            item.SetActive(false);
            return item;
        }

        /// <summary>Three title slots "0" to "2" (each with its "image") under parent.</summary>
        public GameObject AddTitleUI(GameObject parent)
        {
            GameObject title = NGUITools.AddChild(parent);
            title.name = "title";
            for (int i = 0; i < 3; i++)
            {
                GameObject slot = NGUITools.AddChild(title);
                slot.name = i.ToString();
                GameObject image = NGUITools.AddChild(slot);
                image.name = "image";
                image.AddComponent<UISprite>();
                slot.SetActive(false);
            }
            return title;
        }
    }
}
