/*
 * Shows one hero tile in the hero selection list. SetData fills the tile from a
 * SelectHeroItemInfo. Enabling the tile wires up its toggle and buttons, and disabling it removes
 * them again. When the toggle turns on, the tile is broadcast to the selection panel and, while
 * the newbie guide window is open, the guide moves forward. RefreshButton then shows Use, Buy or
 * Demo depending on the level gate, ownership and price. The buttons either broadcast use or buy
 * events, or load a trial level and close the menu windows.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 一个角色的子物体
/// </summary>
public class SelectHeroItem : MonoBehaviour {
    public UISprite sprBg;
    public UISprite sprHeroIcon;
    public UISprite sprHeroIconBg;
    public UISprite sprHeroNameBg;
    public UILabel labName;
    public UISprite sprUsingFlag;
    public UISprite sprLock;
    public UISprite sprSelected;
    public UIToggle toggle;
    public UIButton btnUse;
    public UIButton btnBuy;
    public UIButton btnDemo;
    private SelectHeroItemInfo _itemInfo;
    /// <summary>
    /// A new delegate is created in each OnEnable and removed in OnDisable, so the same instance
    /// serves both the add and the remove.
    /// </summary>
    private EventDelegate _edToggleChange;
    /// <summary>
    /// Null until the first SetData call, then holds the background sprite name the tile had at
    /// that moment.
    /// </summary>
    private string _strHeroIconBg;
    public UILabel labNameEng;
    public UILabel labUse;
    public UILabel labBuy;
    public UILabel labDemo;
    public SelectHeroItem()
    {
    }

    void OnEnable()
    {
        // InitData must run before AddListener, because AddListener adds the delegate that
        // InitData creates to the toggle's onChange.
        InitData();
        initUI();
        AddListener();
    }

    void OnDisable()
    {
        RemoveListener();
    }
    private void initUI()
    {
        labUse.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_labUse");
        labBuy.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_labBuy");
        labDemo.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_ButtonDemo");
        if(ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.Chinese)
        {
            labName.gameObject.SetActive(true);
            labNameEng.gameObject.SetActive(false);
        }else
        {
            labName.gameObject.SetActive(false);
            labNameEng.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// A null info returns early and leaves the earlier content in place. A locked hero gets a
    /// disabled toggle and a hidden selection sprite.
    /// </summary>
    public void SetData(SelectHeroItemInfo info,bool bUsing)
    {
       if(info == null)
       {
           Logger.e("SelectHeroItem's setData's info is null");
           return;
       }
        _itemInfo = info;
        sprUsingFlag.gameObject.SetActive(!info.bLock);
        toggle.value = bUsing;
        toggle.enabled = !info.bLock;
        sprSelected.gameObject.SetActive(!info.bLock);
        // An empty name falls back to fixed placeholder text in each label, and an empty icon
        // falls back to a placeholder sprite.
        labName.text = (string.IsNullOrEmpty(info.strHeroName)?"未知角色":info.strHeroName);
        labNameEng.text = (string.IsNullOrEmpty(info.strHeroName)?"UnKnow Hero":info.strHeroName);
        sprHeroIcon.spriteName =  (string.IsNullOrEmpty(info.strHeroIcon)?"hero_unknow":info.strHeroIcon);
        // The grey background replaces the item's own one, kept from the first call, which a
        // later info with an icon gets back. The trial button is only ever hidden here.
        if(_strHeroIconBg == null)
        {
            _strHeroIconBg = sprHeroIconBg.spriteName;
        }
        if(string.IsNullOrEmpty(info.strHeroIcon))
        {
            sprHeroIconBg.spriteName = "selecthero_head_bg_gray";
        }
        else
        {
            sprHeroIconBg.spriteName = _strHeroIconBg;
        }
        if(string.IsNullOrEmpty(info.strHeroIcon))
        {
            btnDemo.gameObject.SetActive(false);
        }
        // This overrides the using flag that was set from bLock above. Hero 1002 never shows the
        // flag until level 1 is passed, and hero 1003 never shows it until level 2 is passed.
        // Every other hero shows it only when bUsing is true.
        if((_itemInfo.nHeroID == 1002 && !ISingleton<UserInfoMgr>.Instance().GetLevelPassed(1)) || (_itemInfo.nHeroID == 1003 && !ISingleton<UserInfoMgr>.Instance().GetLevelPassed(2)))
        {
            sprUsingFlag.gameObject.SetActive(false);
        }else
        {
            sprUsingFlag.gameObject.SetActive(bUsing);
        }
        // Activating the object runs OnEnable if the tile was inactive, and OnEnable wires the
        // listeners and applies the localized texts.
        this.gameObject.SetActive(true);
    }


    private void InitData()
    {
        _edToggleChange = new EventDelegate(OnToggleChange);
    }
    private void AddListener()
    {
        EventDelegate.Add(toggle.onChange, _edToggleChange);
        UtilityFunction.AddToggleClickListener(toggle,null,"effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnUse, OnClickBtnUse,"effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnBuy, OnClickBtnBuy,"effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnDemo, OnClickDemo,"effect_click_btn");
    }

    private void RemoveListener()
    {
        EventDelegate.Remove(toggle.onChange, _edToggleChange);
        UtilityFunction.RemoveToggleClickListener(toggle);
        UtilityFunction.RemoveButtonClickListener(btnUse);
        UtilityFunction.RemoveButtonClickListener(btnBuy);
        UtilityFunction.RemoveButtonClickListener(btnDemo);
    }

    private void OnToggleChange()
    {
        // Only a toggle turning on sends broadcasts; turning off just hides the buttons through
        // RefreshButton.
        if (toggle.value)
        {
            Messenger.Broadcast<SelectHeroItem>(SelectHeroPanel.EN_SELECT_HERO_TOGGLE_CHANGE, this);
            if (ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL))
            {
                // The toggle's object name picks the guide step to send: 5, 11 or 18. Any other
                // name sends nothing.
                if (toggle.name == "H_1002")
                {
                    Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT,5);
                }
                else if(toggle.name == "H_1003")
                {
                    Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT,11);
                }
                else if(toggle.name == "H_1007")
                {
                    Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT,18);
                }
            }
            
        }
        RefreshButton(toggle.value);
    }

    public SelectHeroItemInfo GetItemInfo()
    {
        return _itemInfo;
    }

    /// <summary>
    /// 设置右上方的使用中图片
    /// </summary>
    /// <param name="bUsing"></param>
    public void SetUsingFlag(bool bUsing)
    {
        sprUsingFlag.gameObject.SetActive(bUsing);
    }

    public void RefreshButton(bool bSelected)
    {
        if (bSelected)
        {
            // At guide step 18 the method returns before touching any button, so the buttons stay
            // as they were.
            if (ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL))
            {
                if(ISingleton<NewbieGuideUIPanelMgr>.Instance().Index == 18)
                {
                    return;
                }
            }
            int nNeedFragmentNum = ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigByHeroID(_itemInfo.nHeroID).nNeedFragmentNum;
            // The branches below read info.bGet, so GetHeroOwnInfo has to return an entry for this
            // hero id.
            HeroOwnInfo info = ISingleton<UserInfoMgr>.Instance().GetHeroOwnInfo(_itemInfo.nHeroID);
            // The order of the branches matters: the level gate comes before ownership, and
            // ownership before price. An unowned hero priced 0 or less shows a disabled Use button
            // plus Demo. A priced hero shows Buy plus Demo.
            if((_itemInfo.nHeroID == 1002 && !ISingleton<UserInfoMgr>.Instance().GetLevelPassed(1)) || (_itemInfo.nHeroID == 1003 && !ISingleton<UserInfoMgr>.Instance().GetLevelPassed(2)))
            {
                btnUse.gameObject.SetActive(false);
                btnBuy.gameObject.SetActive(false);
                btnDemo.gameObject.SetActive(false);
                sprHeroNameBg.gameObject.SetActive(true);
            }else if (info.bGet)
            {
                btnUse.gameObject.SetActive(true);
                btnUse.isEnabled = true;
                btnBuy.gameObject.SetActive(false);
                btnDemo.gameObject.SetActive(false);
                sprHeroNameBg.gameObject.SetActive(false);
            }else if(_itemInfo.nPrice <= 0)
            {
                btnUse.gameObject.SetActive(true);
                btnUse.isEnabled = false;
                btnBuy.gameObject.SetActive(false);
                btnDemo.gameObject.SetActive(true);
                sprHeroNameBg.gameObject.SetActive(false);
            }
            else
            {
                btnUse.gameObject.SetActive(false);
                btnBuy.gameObject.SetActive(true);
                btnDemo.gameObject.SetActive(true);
                sprHeroNameBg.gameObject.SetActive(false);
            }
        }
        else
        {
            // When the tile is deselected, all three buttons are hidden and the name background is
            // shown again.
            btnUse.gameObject.SetActive(false);
            btnBuy.gameObject.SetActive(false);
            btnDemo.gameObject.SetActive(false);
            sprHeroNameBg.gameObject.SetActive(true);
        }
    }

    void OnClickBtnUse(GameObject go)
    {
        // Marks this tile as in use at once and then broadcasts the use event without the hero.
        // During the guide it asks for the step after the current Index (for example, 5 leads to
        // 6). Finally it reports a stat event with the hero name.
        SetUsingFlag(true);
        Messenger.Broadcast(UIEventType.EN_UI_SELECTHERO_USE);
        if (ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL))
        {
            Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT, ISingleton<NewbieGuideUIPanelMgr>.Instance().Index + 1);
        }
        GALNELOR.MonoSingleton<SDKController>.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickUseHero, _itemInfo.strHeroName);
    }

    void OnClickBtnBuy(GameObject go)
    {
        Messenger.Broadcast(UIEventType.EN_UI_SELECTHERO_BUY);
        // Reruns the selected-state layout after the buy broadcast, so the buttons follow the
        // hero's ownership as read at that moment.
        RefreshButton(true);
    }

    void OnClickDemo(GameObject go)
    {
        // Starts the trial level for this hero's id and type, then closes the main menu, level
        // selection and guide windows.
        ISingleton<GameControl>.Instance().LoadTrailLevel(_itemInfo.nHeroID,_itemInfo.eHeroType);
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_MAINMENU_PANEL,true, true);
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL,true, true);
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL,true, true);
    }


}
