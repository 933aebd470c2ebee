/*
 * Debug window that writes typed numbers straight into UserInfoMgr and calls its unlock-all and
 * reset methods. Handlers are added with += on enable and removed with matching -= on disable.
 * _bInitListener stops them being added twice.
 */
using UnityEngine;

public class GoldFingerPanel : BaseWindow
{
	private void OnEnable()
	{
		AddListener();
	}

	private void OnDisable()
	{
		RemoveListener();
	}

	private void AddListener()
	{
		if (_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		// Each += here needs the same method group in RemoveListener's -=, or the handler stays
		// attached.
		UIEventListener.Get(btnOK.gameObject).onClick += OnClickBtnOK;
		UIEventListener.Get(btnOpenHero.gameObject).onClick += OnClickBtnOpenHero;
		UIEventListener.Get(btnOpenLevel.gameObject).onClick += OnClickBtnOpenLevel;
		UIEventListener.Get(btnReset.gameObject).onClick += OnClickBtnReset;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClickBtnClose;
	}

	private void RemoveListener()
	{
		if (!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		UIEventListener.Get(btnOK.gameObject).onClick -= OnClickBtnOK;
		UIEventListener.Get(btnOpenHero.gameObject).onClick -= OnClickBtnOpenHero;
		UIEventListener.Get(btnOpenLevel.gameObject).onClick -= OnClickBtnOpenLevel;
		UIEventListener.Get(btnReset.gameObject).onClick -= OnClickBtnReset;
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClickBtnClose;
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

	/// <summary>
	/// Each box is parsed on its own. A blank or non-integer entry leaves that value unchanged
	/// while the others still apply, and negative numbers are written as typed. For example, "500"
	/// for diamonds and "" for power sets only Diamond.
	/// </summary>
	private void OnClickBtnOK(GameObject go)
	{
		UserInfoMgr userInfoMgr = ISingleton<UserInfoMgr>.Instance();
		int nValue;
		if (int.TryParse(inputDiamond.value, out nValue))
		{
			userInfoMgr.Diamond = nValue;
		}
		if (int.TryParse(inputPower.value, out nValue))
		{
			userInfoMgr.Power = nValue;
		}
		if (int.TryParse(inputKey.value, out nValue))
		{
			userInfoMgr.Key = nValue;
		}
		if (int.TryParse(inputStar.value, out nValue))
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
