/*
 * Builds and drives an English-language login screen from an instantiated prefab with three
 * panels: login, register and a tip dialog. openView must run first, because it finds every child
 * by a fixed path, wires the button handlers and fills in the last saved account. Checked input
 * goes to the EngAndroidSDKManager singleton, which performs login, registration, account binding,
 * Facebook login and device-based fast login. The register panel doubles as a bind panel, and its
 * title text decides which of those two calls is made. IsFastLogin, set by ShowBindTip, makes
 * closing that panel or declining the tip hand control back through CallLoginCallback.
 */
using UnityEngine;
using System;

using com.game.vo;
using Object = UnityEngine.Object;

public class EngLoginView
{

    public delegate void AuthClickDelegate(String plat);

    private static EngLoginView instance;
	private WWW curWWW;
	public GameObject obj;
    GameObject registerObj;
    GameObject loginObj;

	Button btnLogin;
	Button btnToRegister;
    Button btnFbLogin;
    Button btnCloseLogin;
    Button btnFastLogin;

    UIInput inpUserName;
    UIInput inpPassword;

    AuthClickDelegate clickDelegate;
    Button btnTipOk;
    Button btnTipCancel;

	Button btnRegister;
    Button btnCloseReg;

    UIInput inpRegUserName;
    UIInput inpRegNewPsw;
    UIInput inpRegNewPsw1;

    UILabel regTitle;

    GameObject _tipObj;
    /// <summary>
    /// Set by ShowBindTip and cleared at the start of every openView; while true, backing out of
    /// the register panel still completes login through CallLoginCallback.
    /// </summary>
    public bool IsFastLogin = false;
	public string url
	{
		get
		{
			return "UI/Login/EngLoginView.assetbundle";
		}
	}

	public static EngLoginView Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new EngLoginView();
			}
			
			return instance;
		}
	}
	
	public void openView(GameObject view)
	{
        IsFastLogin = false;
		// The instance stays inactive while its children are looked up and wired, and is shown
		// only once everything is set up near the end of this method.
		obj = (GameObject)Object.Instantiate(view);
		obj.SetActive(false);

        _tipObj = obj.transform.Find("tip").gameObject;
        _tipObj.SetActive(false);

        registerObj = obj.transform.Find("register").gameObject;
        loginObj = obj.transform.Find("login").gameObject;

        registerObj.SetActive(false);
        loginObj.SetActive(true);

        // Every path must match the prefab hierarchy: Transform.Find returns null for a missing
        // child, and the .gameObject access then throws.
        btnLogin = obj.transform.Find("login/btn_login").gameObject.GetComponent<Button>();
        btnToRegister = obj.transform.Find("login/btn_register").gameObject.GetComponent<Button>();
        btnFbLogin = obj.transform.Find("login/btn_facebookLogin").gameObject.GetComponent<Button>();
        btnCloseLogin = obj.transform.Find("login/bg/btn_close").gameObject.GetComponent<Button>();
        btnFastLogin = obj.transform.Find("login/btn_fastlogin").gameObject.GetComponent<Button>();

        inpUserName = obj.transform.Find("login/inp_account").gameObject.GetComponent<UIInput>();
        inpPassword = obj.transform.Find("login/inp_psw").gameObject.GetComponent<UIInput>();

        btnTipOk = obj.transform.Find("tip/tanchuang1/btn_one").gameObject.GetComponent<Button>();
        btnTipCancel = obj.transform.Find("tip/tanchuang1/btn_two").gameObject.GetComponent<Button>();

        // Closing the login panel quits the application rather than just hiding the view.
        btnCloseLogin.onClick = delegate (GameObject go) 
        {
            Application.Quit();
		};
		
		btnToRegister.onClick = ToRegisterOnClick;
        btnFbLogin.onClick = FbLoginOnClick;
        btnFastLogin.onClick = FastLoginOnClick;
		btnLogin.onClick = LoginOnClick;
        btnTipOk.onClick = TipOkOnClick;
        btnTipCancel.onClick = TipCancelOnClick;

		//注册
        btnRegister = obj.transform.Find("register/btn_register").gameObject.GetComponent<Button>();
        btnCloseReg = obj.transform.Find("register/bg/btn_close").gameObject.GetComponent<Button>();


        inpRegUserName = obj.transform.Find("register/inp_username").gameObject.GetComponent<UIInput>();
        inpRegNewPsw = obj.transform.Find("register/inp_psw").gameObject.GetComponent<UIInput>();

        inpRegNewPsw1 = obj.transform.Find("register/inp_psw_confirm").gameObject.GetComponent<UIInput>();

        regTitle = obj.transform.Find("register/bg/biaoti/title_bg/title").gameObject.GetComponent<UILabel>();

        btnRegister.onClick = RegisterOnClick;

        // Returns to the login panel; when the panel was reached from the bind tip, the pending
        // fast login is completed through the manager callback.
        btnCloseReg.onClick = delegate (GameObject go)
        {
            loginObj.SetActive(true);
            registerObj.SetActive(false);

            if(IsFastLogin)
            {
                EngAndroidSDKManager.GetInstance().CallLoginCallback();
            }
		};

		obj.SetActive(true);
		
		// Applied to the whole hierarchy, so every child renders on the TopUI layer.
		SetLayer(obj, LayerMask.NameToLayer("TopUI"));

        SetLastLogin();
    }

    public void SetClickDelegate(AuthClickDelegate dele)
    {
        clickDelegate = dele;
    }

    /// <summary>
    /// Prefills both fields only when the manager returns a non-empty username and a non-empty
    /// password, and then hides the fast-login button; otherwise the fields keep their prefab
    /// values.
    /// </summary>
    void SetLastLogin()
    {
        string username,passwd;
        EngAndroidSDKManager.GetInstance().GetLastAccount(out username, out passwd);

        if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(passwd))
        {
            inpUserName.value = username;
            inpPassword.value = passwd;
            btnFastLogin.SetActive(false);
        }
         
    }

	/// <summary>
	/// Destroys the instance, but the cached button and input references are not cleared, so
	/// openView must run again before any handler or ShowBindTip is used.
	/// </summary>
	public void closeView()
	{
		if (obj != null)
		{
			obj.SetActive(false);
			UnityEngine.Object.Destroy(obj);
		}
		
		obj = null;
	}


	/// <summary>
	/// Depth-first recursion that sets the layer on go and then on each child and its descendants.
	/// </summary>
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

    /// <summary>
    /// RegisterOnClick checks the title text set here to choose registration over binding.
    /// </summary>
    private void ToRegisterOnClick(GameObject go)
	{
        loginObj.SetActive(false);
        registerObj.SetActive(true);
        regTitle.text = "Register";
        btnRegister.label.text = "Register immediately";
}

    void FbLoginOnClick(GameObject go)
	{
        EngAndroidSDKManager.GetInstance().FacebookLogin();
    }

    void FastLoginOnClick(GameObject go)
    {
        // Fast login identifies the player by the device's unique identifier instead of typed
        // credentials.
        EngAndroidSDKManager.GetInstance().CallFastLoginApi(SystemInfo.deviceUniqueIdentifier);

    }

    /// <summary>
    /// Checks the username before the password, so only the first empty field is reported and no
    /// request is sent.
    /// </summary>
    void LoginOnClick(GameObject go)
    {
        if (string.IsNullOrEmpty(inpUserName.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("username is empty");
            return;
        }
        if (string.IsNullOrEmpty(inpPassword.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("password is empty");
            return;
        }

        EngAndroidSDKManager.GetInstance().CallLoginApi(inpUserName.value, inpPassword.value);
    }

    /// <summary>
    /// Runs three checks in order: username, both password fields, then equality. A request is sent
    /// only once the two passwords match, so the confirmation value is passed. Any title other than
    /// "Register", such as the "Bind User" set by TipOkOnClick, sends a bind request.
    /// </summary>
    void RegisterOnClick(GameObject go)
	{
        if(string.IsNullOrEmpty(inpRegUserName.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("new username is empty");
            return;
        }

        if (string.IsNullOrEmpty(inpRegNewPsw.value) || string.IsNullOrEmpty(inpRegNewPsw1.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("new password is empty");
            return;
        }

        if (inpRegNewPsw.value != inpRegNewPsw1.value)
        {
            EngAndroidSDKManager.GetInstance().ShowTip("two new password is not same");
            return;
        }

        if (regTitle.text == "Register")
        {
            EngAndroidSDKManager.GetInstance().CallRegisterApi(inpRegUserName.value, inpRegNewPsw1.value);
        }
        else
        {
            EngAndroidSDKManager.GetInstance().CallBindUserApi(inpRegUserName.value, inpRegNewPsw1.value);
        }
	}

    /// <summary>
    /// Needs openView to have run first, since it uses the tip object found there.
    /// </summary>
    public void ShowBindTip()
    {
        _tipObj.SetActive(true);
        IsFastLogin = true;
    }

    /// <summary>
    /// Switches the shared register panel into bind mode by changing its title and button text.
    /// </summary>
    private void TipOkOnClick(GameObject go)
    {
        _tipObj.SetActive(false);

        loginObj.SetActive(false);
        registerObj.SetActive(true);
        regTitle.text = "Bind User";
        btnRegister.label.text = "Bind immediately";
    }


    /// <summary>
    /// Declining to bind completes the login through the manager callback without binding.
    /// </summary>
    private void TipCancelOnClick(GameObject go)
    {
        _tipObj.SetActive(false);
        EngAndroidSDKManager.GetInstance().CallLoginCallback();
    }
}
