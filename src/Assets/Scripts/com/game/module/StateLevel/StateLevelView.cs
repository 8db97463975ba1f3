using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.StateLevel
{
    /// <summary>
    /// The realm-level tab of StateLevelMenuView (its object is handed over by the menu): the
    /// level's name (its SysLevelVo row), its five kinds of tasks (spirit, equipment, medicine,
    /// trump, equip: the number each needs, done by typeInfo's bit, its reward got by rewardState's)
    /// and the reward button, which asks for the first kind done whose reward is not got. It
    /// refreshes on level info and rewards and runs updateCallback once after each refresh.
    /// </summary>
    public class StateLevelView : BaseView<StateLevelView>
    {
        private Button btnReward;
        private UILabel lblTitle;
        private UILabel[] lblNeeds = new UILabel[5];
        private GameObject[] doneTasks = new GameObject[5];
        private GameObject[] gotRewards = new GameObject[5];

        protected override void Init()
        {
            btnReward = FindInChild<Button>("btn_reward");
            btnReward.onClick = OnRewardClick;
            lblTitle = FindInChild<UILabel>("info/txt_title");
            for (int i = 0; i < 5; i++)
            {
                lblNeeds[i] = FindInChild<UILabel>("tasks/" + (i + 1) + "/num");
                doneTasks[i] = FindChild("tasks/" + (i + 1) + "/done");
                gotRewards[i] = FindChild("tasks/" + (i + 1) + "/get");
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<StateLevelModel>.Instance.dataUpdated += OnLevelUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<StateLevelModel>.Instance.dataUpdated -= OnLevelUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            OnLevelUpdated(null, Singleton<StateLevelModel>.Instance.MSG_GET_LEVEL_INFO);
        }

        private void OnLevelUpdated(object sender, int code)
        {
            StateLevelModel model = Singleton<StateLevelModel>.Instance;
            SysLevelVo vo = BaseDataMgr.instance.GetDataById<SysLevelVo>(model.stateLevelId);
            if (vo != null)
            {
                lblTitle.text = vo.lvl_name;
                int[] needs = { vo.spirit, vo.equipment, vo.medicine, vo.trump, vo.equip };
                for (int i = 0; i < 5; i++)
                {
                    lblNeeds[i].text = needs[i].ToString();
                    NGUITools.SetActive(doneTasks[i], (model.typeInfo & (1u << i)) != 0);
                    NGUITools.SetActive(gotRewards[i], (model.rewardState & (1 << i)) != 0);
                }
            }
            btnReward.isEnabled = RewardType() != 0;
            if (updateCallback != null)
            {
                OpenViewGuideDelegate callback = updateCallback;
                updateCallback = null;
                callback();
            }
        }

        /// <summary>The first kind (from 1) whose tasks are done and whose reward is not got; 0 for none.</summary>
        private byte RewardType()
        {
            StateLevelModel model = Singleton<StateLevelModel>.Instance;
            for (int i = 0; i < 5; i++)
            {
                if ((model.typeInfo & (1u << i)) != 0 && (model.rewardState & (1 << i)) == 0)
                {
                    return (byte)(i + 1);
                }
            }
            return 0;
        }

        private void OnRewardClick(GameObject go)
        {
            Singleton<StateLevelControl>.Instance.requestGetReward(RewardType());
        }

        /// <summary>The reward button the guide points at, while a reward waits.</summary>
        public Button GetGuideReward()
        {
            return RewardType() != 0 ? btnReward : null;
        }
    }
}
