/*
 * Defines the data for one power pack and the list entry that shows it. SetData stores the pack
 * and fills its labels. Tapping buy spends nCost diamonds for nNum plus nGive power, or opens the
 * diamond shop when the balance is too low. Click listeners are attached on enable and removed on
 * disable, behind a flag.
 */
using UnityEngine;
using System.Collections.Generic;
using GALNELOR;

public class BuyPowerItemInfo
{
    public int nNum;
    public int nGive;
    public int nCost;
    public string strImage = string.Empty;
}

public class BuyPowerItem : MonoBehaviour {

    public UISprite sprPower;
    public UILabel labNum;
    public UILabel labBuy;
    public UIButton btnBuy;

    private BuyPowerItemInfo  _itemInfo;    
    private bool _bInitListener = false;
    //=================================================================================
    void Awake()
    {
        InitData();
    }
    void OnEnable()
    {
        AddListener();
    }
    void OnDisable()
    {
        RemoveListener();
    }
    //=========================================================================
    private void InitData()
    {
    }
    private void AddListener()
    {
        if (_bInitListener)
            return;

        _bInitListener = true;

          UtilityFunction.AddButtonClickListener(btnBuy, OnClickBuy , "effect_click_btn");       	
    }
    private void RemoveListener()
    {
        if (!_bInitListener)
            return;

        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnBuy);
    }
    //===========================================================================
    void OnClickBuy(GameObject go)    	
    {
        // Taps before SetData has stored a pack are ignored.
        if (null == _itemInfo)
        {
            return;
        }

        UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();

        // With Diamond 50 and nCost 60 the diamond shop opens; with 60 the balance drops to 0 and
        // the grant is shown.
        if (user.Diamond < _itemInfo.nCost)
        {
            //打开购买钻石对话框
            ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();    
        }
        else
        {
            user.Diamond -= _itemInfo.nCost;

            // Logged after the deduction, so the reported balance is the new one.
            MonoSingleton<SDKController>.GetSingleton().LostDiamondDataEye("购买体力", _itemInfo.nCost, ISingleton<UserInfoMgr>.Instance().Diamond);

            GetInfo getInfo = new GetInfo();
            // The grant is base plus bonus, so nNum 10 and nGive 5 give 15 power.
            getInfo.nNum = (_itemInfo.nNum + _itemInfo.nGive);
            getInfo.eType = GetPropType.kPower;

            List<GetInfo> getList = new List<GetInfo>();
            getList.Add(getInfo);

            ISingleton<GetPanelMgr>.Instance().ShowGetPanel(getList);

            MonoSingleton<SDKController>.GetSingleton().GainPowerDataEye("购买体力", getInfo.nNum , ISingleton<UserInfoMgr>.Instance().Power);
        }      
    }
    //==========================================================================
    //设置数据
    public void SetData(BuyPowerItemInfo info)
    {
        if( null == info )
        {
            return;
        }
        _itemInfo = info;

        sprPower.spriteName = info.strImage;

        string strNum = string.Empty;
        // The bonus part appears only when nGive is above zero, as a yellow "+" followed by the
        // amount in green.
        if (info.nGive <= 0)
        {
            strNum = "[b]" + info.nNum + "[-]";
        }
        else
        {
            strNum = "[b]" + info.nNum + UtilityFunction.AddColorTag("+", "ffff00") + UtilityFunction.AddColorTag(info.nGive, "00ff00") + "[-]";
        }
        labNum.text = strNum;

        // Only the cost is shown, wrapped in the same markup tags.
        labBuy.text = "[b]" + info.nCost + "[-]";

        gameObject.SetActive(true);
    }
}
