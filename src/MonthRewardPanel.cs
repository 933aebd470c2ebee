/*
 * Runs the monthly reward window. Each time it is enabled it hooks its two buttons, and disabling
 * unhooks them, with _bInitListener keeping these two calls paired. Claiming bumps the user's
 * claim count and clears the claimable flag. It then shows a gain panel for 10 diamonds and closes
 * and destroys this window.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonthRewardPanel : BaseWindow
{
    public UIButton btnClose;
    public UIButton btnGet;

    /// <summary>
    /// Makes a second AddListener before RemoveListener a no-op, so each button gets only one
    /// handler.
    /// </summary>
    bool _bInitListener = false;

    void Awake()
    {
        InitData();
    }

    void OnEnable()
    {
        InitUI();
        AddListener();
    }

    void OnDisable()
    {
        RemoveListener();
    }

    void InitData()
    {
    }

    void InitUI()
    {
    }

    void AddListener()
    {
        if (_bInitListener)
            return;
        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnGet, OnClickBtnReward, UIResourcePath.EFFECT_CLICK_BUTTON);
        UtilityFunction.AddButtonClickListener(btnClose, OnClickBtnClose, UIResourcePath.EFFECT_CLICK_BUTTON);
    }

    void RemoveListener()
    {
        if (!_bInitListener)
            return;
        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnGet);
        UtilityFunction.RemoveButtonClickListener(btnClose);
    }

    void OnClickBtnClose(GameObject go)
    {
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_MONTHREWRAD_PANEL,true,true);
    }

    void OnClickBtnReward(GameObject go)
    {
        //领奖 领钻
        ++ISingleton<UserInfoMgr>.Instance().MonthRewradCount;
        // Cleared so MonthRewardPanelMgr no longer offers the panel until the flag is set true
        // again.
        ISingleton<UserInfoMgr>.Instance().CanRewardMonthDiamond = false;
        List<GetInfo> getInfo = new List<GetInfo>();
        GetInfo info = new GetInfo();
        info.eType = GetPropType.kDiamond;
        info.nNum = 10;
        getInfo.Add(info);
        ISingleton<GetPanelMgr>.Instance().ShowGetPanel(getInfo, null);

        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_MONTHREWRAD_PANEL, true, true);
    }
}
