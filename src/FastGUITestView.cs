/*
 * Test view whose Init looks up five widgets, binds a click handler to btn_hc only and runs an
 * empty localization step. Clicking btn_hc writes a log line and closes the view.
 */
using com.game.module.test;
using UnityEngine;

public class FastGUITestView : BaseView<FastGUITestView>
{
    private Button btn_hc;
    private UISlider sld_ls;
    private UIToggle ckb_nn;
    private UIInput inp_1;
    private Button btn_zlbb;

    public override string url

    {
        get { return ("UI/FastGUITest/FastGUITestView.assetbundle"); }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    /// <summary>
    /// Widgets are looked up before click handlers are bound, since initClick reads btn_hc.
    /// </summary>
    protected override void Init()
    {
        initView();

        initClick();

        initTextLanguage();
    }

    private void initView()
    {
        btn_hc = FindInChild<Button>("btn_hc");
        sld_ls = FindInChild<UISlider>("sld_ls");
        ckb_nn = FindInChild<UIToggle>("ckb_nn");
        inp_1 = FindInChild<UIInput>("inp_1");
        btn_zlbb = FindInChild<Button>("btn_zlbb");
    }

    private void initClick() 
    {
        btn_hc.onClick = onhcClick;
    }

    private void initTextLanguage()
    {
    }

    private void onhcClick(GameObject go) 
    {
        Debug.Log("dssssssssssssssssssssssssssssssssssssssssssssssssssssssss");

        Singleton<FastGUITestView>.Instance.CloseView();
    }
}
