/*
 * Collects a mobile number and posts a recharge request for the reward currently chosen in
 * IdentifyPanelMgr. When the reply's returnCode is 1, it closes itself and calls that manager's
 * curCallback. The number is prefilled from SDKController's phone info when it has a "Number"
 * entry. The package code comes from IdentifyPanelMgr.getTellFareCode and the form fields from
 * getPostTellFareParams. The request runs as a coroutine on this component, so its reply is only
 * handled while the object stays active.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;
using GALNELOR;

public class BuyTellFarePanel : BaseWindow {

    public UIButton btnOK;
    public UIButton btnCancel;
    public UIButton btnClose;
	
	public UIInput iptMobile;
    public UILabel labTitle;

    private bool _bInitListener = false;
    //========================================================
    void OnEnable()
    {
        AddListener();
        InitUI();
    }
    void OnDisable()
    {
        RemoveListener();
    }
    //===============================================================
    private void AddListener()
    {
        if (_bInitListener)
            return;

        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnOK, OnClickBtnOK, "effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnCancel, OnClickBtnCancel, "effect_click_btn");
        // Close and Cancel share OnClickBtnCancel, so both just close the window.
        UtilityFunction.AddButtonClickListener(btnClose, OnClickBtnCancel, "effect_click_btn");
    }
    private void RemoveListener()
    {
        if (!_bInitListener)
            return;

        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnOK);
        UtilityFunction.RemoveButtonClickListener(btnCancel);
        UtilityFunction.RemoveButtonClickListener(btnClose);
    }
    //===========================================================================

    private void InitUI()
    {
        // Without a "Number" entry the input keeps whatever value it already held.
        if (MonoSingleton<SDKController>.GetSingleton().dictPhoneInfo.ContainsKey("Number") == true)
        {            
            iptMobile.value = MonoSingleton<SDKController>.GetSingleton().dictPhoneInfo["Number"];

        }
        // The title joins a fixed prefix with IdentifyPanelMgr.strCurTitle.
        labTitle.text = "购买"+ISingleton<IdentifyPanelMgr>.Instance ().strCurTitle;
    }

	public void varifyInput()
	{
		if (!string.IsNullOrEmpty(iptMobile.value) && iptMobile.value.Length < 11) {
			return;
		}
		string liantongRegex = "^1[3578][01379]\\d{8}$";
		Regex mLiantong = new Regex(liantongRegex);    //匹配联通    
		string yidongRegex = "^1[34578][01256]\\d{8}";
		Regex mYidong = new Regex(yidongRegex);   //匹配移动    
		string dianxinRegex = "^(1[012345678]\\d{8}|1[345678][012356789]\\d{8})$";
		Regex mDianxin = new Regex(dianxinRegex);  //匹配电信   

        if (mLiantong.IsMatch(iptMobile.value) || mYidong.IsMatch(iptMobile.value) || mDianxin.IsMatch(iptMobile.value))
		{
		} 
		else 
		{
		}
	}

    void OnClickBtnOK(GameObject go)
    {
        // An empty input stops here, and no request is made.
        if( string.IsNullOrEmpty(iptMobile.value))
        {
            return;
        }
        string strPackageCode = ISingleton<IdentifyPanelMgr>.Instance ().getTellFareCode (iptMobile.value);
        // A null or empty package code also ends the tap without a request.
        if (!string.IsNullOrEmpty (strPackageCode)) {
            OnPostRecharge (strPackageCode);
        }    
    }

    void OnPostRecharge(string strPackCode)
    {
        string huafeiUrl = IdentifyPanelMgr.strHost + "/phone-api-web/trade/mobile/recharge";

        // Reward types whose integer value is 5 or more post to the flow endpoint, and lower ones
        // to the phone endpoint. For example, 4 goes to phone and 5 goes to flow.
        if ((int)ISingleton<IdentifyPanelMgr>.Instance().curGetPropType >= 5)
        {
            huafeiUrl = IdentifyPanelMgr.strHost + "/flow-api-web/trade/recharge";
        }

		WWWForm wForm= ISingleton<IdentifyPanelMgr>.Instance().getPostTellFareParams (strPackCode,iptMobile.value);
        StartCoroutine( SendPost(huafeiUrl, wForm,(WWW postData) =>
		{
			#region 话费中心响应
			Debug.Log("===========================请求订购话费信息:" + postData);
            
			// 接收通道
			JsonData getJsonData = JsonMapper.ToObject (postData.text);
			// returnCode is read in string form and parsed as an int. Any value other than 1
			// leaves the window open and skips the callback.
			int huafeiRetCode= int.Parse(getJsonData["returnCode"].ToString());
			// 成功交易
			if(huafeiRetCode == 1 )
			{
                // The window closes before curCallback runs; the callback is skipped when none is
                // set.
                ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_BUY_TELLFARE_PANEL, true, true);
				if (ISingleton<IdentifyPanelMgr>.Instance ().curCallback != null)
					ISingleton<IdentifyPanelMgr>.Instance ().curCallback ();
			}
			#endregion
        }));
    }
    void OnClickBtnCancel(GameObject go)     	
    {
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_BUY_TELLFARE_PANEL , true , true );
        
    }

    IEnumerator SendPost(string _url, WWWForm _wForm, Action<WWW> Callback)    
    {
        WWW postData = new WWW(_url, _wForm);
        yield return postData;
        // Only logging differs between error and success; the callback below runs in both cases
        // with the same WWW object.
        if (postData.error != null)
        {
            Debug.Log(postData.error);
        }
        else
        {
            Debug.Log(postData.text);
        }
        if (Callback != null)
        {
            Callback(postData);
        }
    }		
}
