/*
 * Shows a platform login screen whose buttons report the chosen channel as a string ("qq", "wx" or
 * "other") to a delegate registered with SetClickDelegate. openView instantiates the prefab and
 * picks which buttons are visible from the build's store check and SDK type. It then loads or
 * reuses a background texture. The loaded texture is kept across closeView calls, so reopening the
 * view does not fetch it again.
 */
using UnityEngine;
using System;

using com.game.vo;
using Object = UnityEngine.Object;
using com.game.module.test;
using Assets.Plugins.SDKManager;
using com.game.consts;
using com.game.utils;
using com.game.manager;

public class SDKLoginView
{
    
    public delegate void AuthClickDelegate(String plat);
    
    private static SDKLoginView instance;
    private WWW curWWW;
    public GameObject obj;

    Button btn_qq;
    Button btn_wx;

    Button btn_login;
    Button btn_quit;

    AuthClickDelegate clickDelegate;
    Object _bgTexture;
    UITexture texBg;

    public string url
    {
        get
        {
            return "UI/Login/SDKLoginView.assetbundle";
        }
    }
    
    public static SDKLoginView Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SDKLoginView();
            }
            
            return instance;
        }
    }
    
    public void openView(GameObject view)
    {
        obj = (GameObject)Object.Instantiate(view);
        obj.SetActive(false);
        
        btn_qq = obj.transform.Find("btn_qq").gameObject.GetComponent<Button>();
        btn_wx = obj.transform.Find("btn_wx").gameObject.GetComponent<Button>();
        btn_qq.onClick = qqOnClick;
        btn_wx.onClick = wxOnClick;

        btn_login = obj.transform.Find("btn_login").gameObject.GetComponent<Button>();
        btn_quit = obj.transform.Find("btn_quit").gameObject.GetComponent<Button>();
        
        btn_login.onClick = loginOnClick;
        btn_quit.onClick = quitOnClick;

        // The qq and wx buttons appear only when IsYingYongBao is true; otherwise the generic
        // login and quit buttons are shown instead.
        bool isyyb = GameConst.IsYingYongBao();
        btn_qq.SetActive(isyyb);
        btn_wx.SetActive(isyyb);
        btn_login.SetActive(!isyyb);
        btn_quit.SetActive(!isyyb);

        // 隐藏不必要某些菜单；
        if(SDKType.GetValue() == "000401"
           || SDKType.GetValue() == "000402"
           || SDKType.GetValue() == "000403"
           || SDKType.GetValue() == "290401"
           || SDKType.GetValue() == "290701")
        {
            // For the listed SDK types the login and quit buttons are hidden as well, so when
            // IsYingYongBao is false none of the four buttons stays visible.
            btn_login.SetActive(false);
            btn_quit.SetActive(false);
        }

        obj.SetActive(true);
        
        SetLayer(obj, LayerMask.NameToLayer("TopUI"));
        ShowBg();
    }

    void ShowBg()
    {
        // Uses Unity's object test: after closeView destroys the previous instance, the cached
        // UITexture compares as false, so it is looked up again under the new instance.
        if(!texBg)
        {
            texBg = Tools.find(obj, "bg/bg").gameObject.GetComponent<UITexture>();
        }
        // The texture is requested from AssetManager only the first time; later opens reuse the
        // cached asset directly.
        if (_bgTexture)
        {
            LoadingBgCallBack(_bgTexture);
        }
        else
        {
            AssetManager.Instance.LoadAsset<Object>(UrlUtils.SDKLoginBg, LoadingBgCallBack);
        }
    }

    /// <summary>
    /// The obj parameter is the loaded asset and hides the view field of the same name; the asset
    /// is cached, applied, and then the texture is sized to its pixels.
    /// </summary>
    void LoadingBgCallBack(Object obj)
    {
        _bgTexture = obj;
        texBg.mainTexture = _bgTexture as Texture;
        texBg.MakePixelPerfect();
    }

    public void SetClickDelegate(AuthClickDelegate dele)
    {
        clickDelegate = dele;
    }

    /// <summary>
    /// False before openView and after closeView, and also while the view or any parent is
    /// inactive.
    /// </summary>
    public bool IsOpen()
    {
        return obj != null && obj.activeInHierarchy;
    }

    public void closeView()
    {
        if (obj != null)
        {
            obj.SetActive(false);
            UnityEngine.Object.Destroy(obj);
        }
        
        obj = null;
        btn_qq = null;
        btn_wx = null;
    }

    /// <summary>
    /// Each channel handler does nothing when no delegate has been registered.
    /// </summary>
    public void qqOnClick(GameObject go)
    {
        if (clickDelegate != null)
            clickDelegate("qq");
    }

    public void loginOnClick(GameObject go)
    {
        if (clickDelegate != null)
            clickDelegate("other");
    }

    public void quitOnClick(GameObject go)
    {
        Application.Quit();
    }

    public void wxOnClick(GameObject go)
    {
        if (clickDelegate != null)
            clickDelegate("wx");
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);
            SetLayer(child.gameObject, layer);
        }
    }

}
