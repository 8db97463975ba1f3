/*
 * Drives one convoy entry in a list. The constructor finds the child widgets of its GameObject,
 * and SetData fills name, fame and gold from a ConvoyVo and then starts loading an elf model. The
 * load callback parents that model under the container child. SetSelect swaps the background
 * sprite to mark the entry as selected.
 */
using com.game.data;
using com.game.consts;
using com.game.manager;
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using Com.Game.Module.Manager;

namespace com.game.module.Convoy
{
    class ConvoyItem
    {
        UISprite spBg;
        UISprite spIcon;

        GameObject container;
        UILabel labelName;
        UILabel labelFame;
        UILabel labelGold;
        ElfDisplay elfDisplay;
        public GameObject Go
        {
            get;
            private set;
        }
        public ConvoyVo Data
        {
            get;
            private set;
        }
        public ConvoyItem(GameObject go)
        {
            this.Go = go;
            initView();
        }

        private void initView()
        {
            // The first UISprite found under Go, with no path given, is taken as the background
            // that SetSelect changes.
            spBg = Go.FindInChild<UISprite>();
            labelName = Go.FindInChild<UILabel>("name");
            labelFame = Go.FindInChild<UILabel>("fame");
            labelGold = Go.FindInChild<UILabel>("money");
            container = Go.FindChild("container");
            spIcon = Go.FindInChild<UISprite>("icon1");
        }

        internal void SetData(ConvoyVo vo)
        {
            Data = vo;
            labelName.text = vo.name;
            labelName.color = GoodsConst.ConvertColor((int)vo.color);
            labelFame.text = vo.fame.ToString();
            spIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The icon is a fixed sprite from the CommonIcon atlas, shrunk to 0.4 after
            // MakePixelPerfect sets its native size.
            spIcon.spriteName = 900033u.ToString();
            spIcon.MakePixelPerfect();
            spIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            labelGold.text = vo.gold.ToString();
            loadModel();
        }

        void loadModel()
        {
            // The previous model is disposed before a new one is requested, so repeated SetData
            // calls do not stack models under the container.
            if(elfDisplay!=null)
                elfDisplay.Dispose();
            DisplayCreater.CreateElf(
                new ElfVo
                {
                    ElfId = Data.id,
                    ModelLoadCallBack = LoadModelComplete
                }, false);
        }

        private void LoadModelComplete(BaseDisplay display)
        {
            // The model finishes loading later; if the item's object is gone or inactive by then,
            // the new model is disposed instead of attached.
            if (Go == null || !Go.activeSelf) 
            {
                display.Dispose();
                return;
            }
            elfDisplay = (ElfDisplay)display;
            elfDisplay.GoBase.transform.parent = container.transform;
            elfDisplay.GoBase.transform.localPosition = new Vector3(0, 0, 0);
            elfDisplay.GoBase.transform.localScale = new Vector3(100, 100, 100);
            // The Mode layer is applied to the whole model hierarchy through NGUITools.SetLayer.
            NGUITools.SetLayer(elfDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            elfDisplay.ChangeDire(3);
            elfDisplay.setEffectVisible(true);
        }

        internal void SetSelect(bool select = true)
        {
            spBg.spriteName = select ? "diban07" : "diban06";
        }
    }
}
