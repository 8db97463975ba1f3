/*
 * Hosts the mount screen, which has two tabs and embeds SingleMountView and DoubleMountView on its
 * own child objects. Opening resets MountMode's two data-received flags, requests mount info from
 * MountControl and LoveControl, and hides the panel behind the waiting view. SetVisible shows the
 * panel again only once both flags are true. Closing closes both child views before this one.
 */
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using UnityEngine;

public class MountView : BaseView<MountView> {

    public override string url {
        get { return "UI/Mount/MountView.assetbundle"; }
    }

    public override ViewLayer layerType {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool IsShowMoney {
        get { return true; }
    }

    public override bool isDestroy {
        get {
            return true;
        }
    }

    public override int panelID {
        get {
            return 125;
        }
    }

    private UIToggle tgSingle;
    private UIToggle tgDouble;

	protected override void Init ()
    {
		FindInChild<Button>("btn_close").onClick = obj => {
                CloseView();
        };

        FindInChild<Button>("rule").onPress = delegate(GameObject go, bool state)
        {
            // Shows the rules for panelID 125 while the single tab is on, and for 169 otherwise.
            com.game.Public.Rules.RulesView.instance.ShowWindow(tgSingle.value ? panelID : 169);
        };

        // tgSingle is bound to menu_d and tgDouble to menu_s; both share OnStateChange.
        tgSingle = FindInChild<UIToggle>("function/menu_d");
        tgSingle.onStateChange = OnStateChange;

        tgDouble = FindInChild<UIToggle>("function/menu_s");
        tgDouble.onStateChange = OnStateChange;

        // Each child view gets its own child object here, before its OpenView is called.
        Singleton<DoubleMountView>.Instance.gameObject = FindChild("double");
        Singleton<DoubleMountView>.Instance.OpenView();

        Singleton<SingleMountView>.Instance.gameObject = FindChild("single");
        Singleton<SingleMountView>.Instance.OpenView();

        // Starts on the single tab.
        tgSingle.value = true;

	}

	protected override void HandleAfterOpenView ()
    {
        // Both flags are cleared before the requests go out, so SetVisible waits for fresh
        // replies.
        Singleton<MountMode>.Instance.DoubleMountDataReps =  Singleton<MountMode>.Instance.SingleMountDataReps = false;

        Singleton<MountControl>.Instance.GetMountInfo();

        Singleton<Assets.Scripts.com.game.module.Love.LoveControl>.Instance.GetMountInfo();

        Singleton<WaitingView>.Instance.OpenView();
        // The panel stays hidden until SetVisible sees both flags set.
        gameObject.SetActive(false);
	}

    public void SetVisible()
    {
        if (Singleton<MountMode>.Instance.DoubleMountDataReps && Singleton<MountMode>.Instance.SingleMountDataReps)
        {
            gameObject.SetActive(true);
            Singleton<WaitingView>.Instance.CloseView();
        }
        
    }

    void OnStateChange(bool state)
    {
        // Only the toggle being switched on acts; UIToggle.current tells which tab that is.
        if (state)
        {
            if (UIToggle.current == tgSingle)
            {
                Singleton<DoubleMountView>.Instance.gameObject.SetActive(false);
                Singleton<SingleMountView>.Instance.gameObject.SetActive(true);
            }
            else
            {
                Singleton<DoubleMountView>.Instance.gameObject.SetActive(true);
                Singleton<SingleMountView>.Instance.gameObject.SetActive(false);
            }
        }

    }

    public override void CloseView()
    {
        // The child views are closed first, then the base view.
        Singleton<SingleMountView>.Instance.CloseView();

        Singleton<DoubleMountView>.Instance.CloseView();

        base.CloseView();
    }

}
