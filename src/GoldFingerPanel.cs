using UnityEngine;

public class GoldFingerPanel : BaseWindow
{
	private void OnEnable()
	{
		this.AddListener();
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
		UIEventListener.Get(this.btnOK.gameObject).onClick += this.OnClickBtnOK;
		UIEventListener.Get(this.btnOpenHero.gameObject).onClick += this.OnClickBtnOpenHero;
		UIEventListener.Get(this.btnOpenLevel.gameObject).onClick += this.OnClickBtnOpenLevel;
		UIEventListener.Get(this.btnReset.gameObject).onClick += this.OnClickBtnReset;
		UIEventListener.Get(this.btnClose.gameObject).onClick += this.OnClickBtnClose;
	}

	private void RemoveListener()
	{
		if (!this._bInitListener)
		{
			return;
		}
		this._bInitListener = false;
		UIEventListener.Get(this.btnOK.gameObject).onClick -= this.OnClickBtnOK;
		UIEventListener.Get(this.btnOpenHero.gameObject).onClick -= this.OnClickBtnOpenHero;
		UIEventListener.Get(this.btnOpenLevel.gameObject).onClick -= this.OnClickBtnOpenLevel;
		UIEventListener.Get(this.btnReset.gameObject).onClick -= this.OnClickBtnReset;
		UIEventListener.Get(this.btnClose.gameObject).onClick -= this.OnClickBtnClose;
	}

	private void OnClickBtnOpenHero(GameObject go)
	{
		ISingleton<UserInfoMgr>.Instance().OpenAllHero();
	}

	private void OnClickBtnOpenLevel(GameObject go)
	{
		ISingleton<UserInfoMgr>.Instance().OpenAllLevel();
	}

	private void OnClickBtnReset(GameObject go)
	{
		ISingleton<UserInfoMgr>.Instance().Reset();
	}

	private void OnClickBtnOK(GameObject go)
	{
		UserInfoMgr userInfoMgr = ISingleton<UserInfoMgr>.Instance();
		int nValue;
		if (int.TryParse(this.inputDiamond.value, out nValue))
		{
			userInfoMgr.Diamond = nValue;
		}
		if (int.TryParse(this.inputPower.value, out nValue))
		{
			userInfoMgr.Power = nValue;
		}
		if (int.TryParse(this.inputKey.value, out nValue))
		{
			userInfoMgr.Key = nValue;
		}
		if (int.TryParse(this.inputStar.value, out nValue))
		{
			userInfoMgr.Star = nValue;
		}
	}

	private void OnClickBtnClose(GameObject go)
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_GOLDFINGER_PANEL, true, true);
	}

	public UIInput inputDiamond;

	public UIInput inputPower;

	public UIInput inputKey;

	public UIInput inputStar;

	public UIButton btnOpenHero;

	public UIButton btnOpenLevel;

	public UIButton btnReset;

	public UIButton btnOK;

	public UIButton btnClose;

	private bool _bInitListener;
}
