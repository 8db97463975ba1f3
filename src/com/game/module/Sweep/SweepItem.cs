/*
 * One cell of the sweep board as a Unity component. init caches the child objects once and wires
 * the click, so it must run before updateGridState or setEnabled; updateGridState maps the
 * server's state and data to which of cover, flag, bomb, mask and number show. Clicks reach the
 * callback set by addItemClickCallBack only in states 0 and 3.
 */
using com.game.module.SurviveDungeon;
using UnityEngine;

namespace com.game.module.Sweep
{
    class SweepItem : MonoBehaviour
    {

        
        public int row = 1;
        public int col = 1;

        private CallBack callBack;

        private int state = 0;

        private int data = 0;

        bool initied = false;

        private GameObject flag;

        private GameObject bomb;

        private UISprite frontBg;

        private UISprite mask;

        private Button button;

        private UILabel number;

        public void updateGridState(int state, int data)
        {
            // Stores the latest values for onClickItem's state check; the display below is redrawn
            // either way.
            if (this.state != state || this.data != data)
            {
                this.state = state;
                this.data = data;
            }
            GridState gridState = (GridState)state;

            NGUITools.SetActive(frontBg, gridState == GridState.closed);


            this.flag.SetActive(gridState == GridState.right_flag || gridState == GridState.fault_flag);
            // In this cell a data value of 100 marks a bomb, whatever the state.
            bomb.SetActive(data == 100);
            // The mask shows on a fault flag or an opened bomb, with a different sprite for each
            // case.
            bool maskVisible = gridState == GridState.fault_flag || (gridState == GridState.opened && data == 100);
            NGUITools.SetActive(mask, maskVisible);
            if (maskVisible)
            {
                mask.spriteName = gridState == GridState.fault_flag ? "sl_gezi3" : "sl_gezi4";
            }

            // Only opened cells with a count show it; e.g. opened with data 3 shows "3", while 0
            // and 100 show no number.
            if (data != 0 && data != 100 && gridState == GridState.opened)
            {
                NGUITools.SetActive(number, true);
                number.text = data.ToString();
            }
            else
            {
                NGUITools.SetActive(number, false);
            }

        }

        public void setBombVisible(bool value)
        {
            bomb.SetActive(value);
        }

        public void playBomb()
        {
        }

        private void onFinished()
        {
        }

        public void setEnabled(bool value)
        {
            // Disabling also resets the cell to its covered look before graying it.
            if (!value)
            {
                flag.SetActive(false);
                bomb.SetActive(false);
                NGUITools.SetActive(mask, false);
                NGUITools.SetActive(frontBg, true);
            }
            frontBg.IsGray = !value;
            BoxCollider bc = NGUITools.FindInChild<BoxCollider>(gameObject);
            // Turning the collider off stops the cell from taking clicks.
            bc.enabled = value;
        }

        public void init()
        {
            // The guard makes repeated init calls harmless.
            if (!initied)
            {
                initied = true;
                frontBg = NGUITools.FindInChild<UISprite>(gameObject, "fontBg");
                flag = NGUITools.FindChild(gameObject, "flag");
                bomb = NGUITools.FindChild(gameObject, "bomb");
                mask = NGUITools.FindInChild<UISprite>(gameObject, "mask");
                number = NGUITools.FindInChild<UILabel>(gameObject, "number");
                button = NGUITools.FindInChild<Button>(gameObject);
                button.onClick = onClickItem;
                NGUITools.SetActive(number, false);
            }
        }

        public void addItemClickCallBack(CallBack callBack)
        {
            this.callBack = callBack;
        }

        private void onClickItem(GameObject go)
        {
            // Clicks in any state other than 0 and 3 only show a message; with no callback set,
            // allowed clicks do nothing.
            if (state!=0 && state!=3)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SweepItem_100"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                return;
            }

            if (callBack != null)
            {
                callBack(this);
            }
        }

        public delegate void CallBack(SweepItem item);

    }
}
