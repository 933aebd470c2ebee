/*
 * Collects a phone number and a verification code for a carrier billing flow over HTTP POST. When
 * WoH5 is enabled, varifyInput posts the number to the validate-code endpoint under
 * IdentifyPanelMgr.strHost. OK posts the code and number to the payment endpoint and parses the
 * JSON reply. On resultCode 1 it runs IdentifyPanelMgr.curCallback and closes the window.
 * IdentifyPanelMgr builds both forms, and SendPost runs each request as a coroutine on this
 * component.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;

public class IdentifyPanel : BaseWindow
{
	private void OnEnable()
	{
		this.AddListener();
		this.InitUI();
	}

	private void OnDisable()
	{
		this.RemoveListener();
	}

	private void AddListener()
	{
		if (this._bInitListener)
		{
			return;
		}
		this._bInitListener = true;
		UtilityFunction.AddButtonClickListener(this.btnOK, new Action<GameObject>(this.OnClickBtnOK), "effect_click_btn");
		UtilityFunction.AddButtonClickListener(this.btnCancel, new Action<GameObject>(this.OnClickBtnCancel), "effect_click_btn");
		// The close button shares the cancel handler.
		UtilityFunction.AddButtonClickListener(this.btnClose, new Action<GameObject>(this.OnClickBtnCancel), "effect_click_btn");
	}

	private void RemoveListener()
	{
		if (!this._bInitListener)
		{
			return;
		}
		this._bInitListener = false;
		UtilityFunction.RemoveButtonClickListener(this.btnOK);
		UtilityFunction.RemoveButtonClickListener(this.btnCancel);
		UtilityFunction.RemoveButtonClickListener(this.btnClose);
	}

	private void InitUI()
	{
		// Pre-fills the number when the SDK reports one under "Number".
		if (SDKController.GetSingleton().dictPhoneInfo.ContainsKey("Number"))
		{
			this.iptMobile.value = SDKController.GetSingleton().dictPhoneInfo["Number"];
		}
	}

	public void varifyInput()
	{
		if (this.iptMobile.value == null)
		{
			return;
		}
		if (string.IsNullOrEmpty(this.iptMobile.value))
		{
			return;
		}
		// A number shorter than 11 characters returns silently and sends no request.
		if (this.iptMobile.value.Length < 11)
		{
			return;
		}
		if (SDKController.GetSingleton().bEnableWoH5)
		{
			string pattern = "^1[34578][01256]\\d{8}";
			Regex regex = new Regex(pattern);
			// The pattern result only logs; the request is sent whether it matches or not.
			if (regex.IsMatch(this.iptMobile.value))
			{
				Debug.Log("===========================输入正确的联通手机号码！" + this.iptMobile.value);
			}
			string url = IdentifyPanelMgr.strHost + "/fee-api-webapp/billing/validatecode";
			WWWForm wwwform = ISingleton<IdentifyPanelMgr>.Instance().getPostIdentifyParams(this.iptMobile.value);
			Debug.Log("param:=========>" + wwwform);
			base.StartCoroutine(this.SendPost(url, wwwform, null));
		}
	}

	private void OnClickBtnOK(GameObject go)
	{
		if (string.IsNullOrEmpty(this.iptIdentify.value) || string.IsNullOrEmpty(this.iptMobile.value))
		{
			return;
		}
		string url = IdentifyPanelMgr.strHost + "/fee-api-webapp/billing/payment";
		WWWForm wwwform = ISingleton<IdentifyPanelMgr>.Instance().getPostPaymentParams(this.iptIdentify.value, this.iptMobile.value);
		Debug.Log("param:=========>" + wwwform);
		// Any resultCode other than 1 leaves the window open without a message.
		base.StartCoroutine(this.SendPost(url, wwwform, delegate(WWW postData)
		{
			Debug.Log("===========================请求支付完成信息:" + postData);
			JsonData jsonData = JsonMapper.ToObject(postData.text);
			int num = int.Parse(jsonData["resultCode"].ToString());
			if (num == 1)
			{
				if (ISingleton<IdentifyPanelMgr>.Instance().curCallback != null)
				{
					ISingleton<IdentifyPanelMgr>.Instance().curCallback();
				}
				ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_IDENTIFY_PANEL, true, true);
			}
		}));
	}

	private void OnClickBtnCancel(GameObject go)
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_IDENTIFY_PANEL, true, true);
	}

	/// <summary>
	/// Waits for the WWW request, logs the error or the body, then invokes the callback even on
	/// error. The validate request passes a null callback.
	/// </summary>
	private IEnumerator SendPost(string _url, WWWForm _wForm, Action<WWW> Callback)
	{
		WWW postData = new WWW(_url, _wForm);
		yield return postData;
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
			Callback.Invoke(postData);
		}
		yield break;
	}

	public UIButton btnOK;

	public UIButton btnCancel;

	public UIButton btnClose;

	public UIInput iptMobile;

	public UIInput iptIdentify;

	private bool _bInitListener;
}
