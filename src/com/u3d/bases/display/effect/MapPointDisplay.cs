/*
 * A scene portal display that attaches a MapPointController, shows its HUD labels and can update a
 * player-count label. AddScript adds the controller and starts a coroutine on the display's
 * Controller. After a delay, the coroutine looks up the SysTransPosVo row for the display's Id and
 * builds a name label. If that row's show flag is set, it also builds a count label. ShowRoleNum
 * writes into that count label, so calls made before the coroutine has created it change nothing.
 * Dispose releases the controller before the base display.
 */
using System.Collections;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.hud;
using com.u3d.bases.controller;
using com.u3d.bases.display.vo;

namespace com.u3d.bases.display.effect
{
    public class MapPointDisplay : BaseDisplay
    {
        public string mapId;//跳转目标场景id
        public uint jumpMapId;
        private MapPointController _mapPointControl;
        UILabel fb_numlbl;//地图传送门人数

        protected override void AddScript(GameObject go)
        {
            base.AddScript(go);
            // AddMissingComponent reuses a controller already on the object, and SetDisplay links
            // it back to this display.
            _mapPointControl = NGUITools.AddMissingComponent<MapPointController>(go);
            _mapPointControl.SetDisplay(this);

            this.Controller.StartCoroutine(showNPCHeadInfo());
            
        }

        IEnumerator showNPCHeadInfo()
        {
            //这里解决如果同一时间有上百个请求进来 这个Hud加载时间会很长 所以设置个等待时间显示 可以缓解性能压力
            yield return new WaitForSeconds(1.0f);

            // A missing row means no HUD items are created at all, and ShowRoleNum then stays a
            // no-op.
            SysTransPosVo posVO = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)this.GetVo().Id);

            if (posVO != null)
            {
                // The labels hang off a child named "name" at the controller's origin, not off the
                // controller itself.
                GameObject nameObj = NGUITools.AddChild(this.Controller.gameObject);
                nameObj.name = "name";
                Transform trans = nameObj.transform;
                trans.localPosition = new Vector3(0f,-0f,0f);
                GameObject goName = HudView.Instance.AddItem(posVO.name,trans,HudView.Type.MapPoint,18, new Vector3(),false,false);
                this.Controller.GoName =goName;

                if (posVO.show == true)
                {
                    GameObject goNum = HudView.Instance.AddItem("player_num", trans, HudView.Type.MapPoint, 18, new Vector3(), false, false);
                    this.Controller.GoNpcNum = goNum;
                }
            }

        }

        public void ShowRoleNum(string str)
        {
            // The label lookup is retried on each call until GoNpcNum exists, then cached in
            // fb_numlbl.
            if (fb_numlbl == null&&Controller!=null&&Controller.GoNpcNum!=null)
            {
                fb_numlbl = NGUITools.FindInChild<UILabel>(Controller.GoNpcNum, "label");          
            }
            if (fb_numlbl != null)
	        {
                fb_numlbl.text = str;       
	        }
           

        }


        public override void Dispose()
        {
            if (_mapPointControl != null)
                _mapPointControl.Dispose();
            base.Dispose();
        }

    }
}
