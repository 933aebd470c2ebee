/*
 * Shows one achievement row and lets the player claim its diamond reward. The owning panel calls
 * SetData with an AchievementItemInfo, and UpdateUI sets the claim button from that info's state.
 * OnEnable switches between the Chinese and non-Chinese content label and subscribes the handlers,
 * and OnDisable unsubscribes them. Drags on the row's slide button are re-broadcast through
 * Messenger so that a listener elsewhere can treat a swipe over a row as a page swipe.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementItem : MonoBehaviour
{
    public UILabel labID;
    public UILabel labContent;
    public UILabel labContentEng;
    public UILabel labDiamond;
    public UILabel labGet;
    public UIButton btnGet;
    public UIButton btnSlide;

    /// <summary>
    /// Null until SetData runs, so UpdateUI does nothing for a row that was never filled.
    /// </summary>
    AchievementItemInfo _itemInfo;
    /// <summary>
    /// Guard flag so repeated OnEnable calls never add the click and drag handlers twice;
    /// RemoveListener clears it so the next enable can subscribe again.
    /// </summary>
    bool _bInitListener;
    public UILabel labRewardT;

    void Awake()
    {
        InitData();
    }

    void OnEnable()
    {
        initUI();
        AddListener();
    }

    void OnDisable()
    {
        RemoveListener();
    }

    void initUI()
    {
        // Runs on every enable, so the title and label choice follow the language that is current
        // when the row is shown.
        labRewardT.text = ISingleton<LocalizationMgr>.Instance().GetString("AchievementPanel_RewardTitle");

        if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.Chinese)
        {
            labContent.gameObject.SetActive(true);
            labContentEng.gameObject.SetActive(false);
        }
        else
        {
            labContent.gameObject.SetActive(false);
            labContentEng.gameObject.SetActive(true);
            // The non-Chinese label gets a smaller font and no extra letter spacing.
            labContentEng.fontSize = 15;
            labContentEng.spacingX = 0;
            labRewardT.fontSize = 16;
            labRewardT.spacingX = 0;
        }


    }

    void InitData()
    {

    }

    void AddListener()
    {
        if (_bInitListener)
        {
            return;
        }

        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnGet, OnClickGetBtn, "effect_click_btn");
        UIEventListener.Get(btnSlide.gameObject).onDragStart += OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlide.gameObject).onDragEnd += OnClickBtnSlideDragEnd;
    }

    void RemoveListener()
    {
        if (!_bInitListener)
        {
            return;
        }

        _bInitListener = false;
        UtilityFunction.RemoveButtonClickListener(btnGet);
        UIEventListener.Get(btnSlide.gameObject).onDragStart -= OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlide.gameObject).onDragEnd -= OnClickBtnSlideDragEnd;

    }

    /// <summary>
    /// Opens the reward panel with a single diamond entry, then marks the row as claimed both
    /// locally and in UserInfoMgr, so the button turns disabled right away. The diamond gain is
    /// then reported to the SDK, together with the player's diamond total read at that moment.
    /// </summary>
    void OnClickGetBtn(GameObject go)
    {
        GetInfo info = new GetInfo();
        info.eType = GetPropType.kDiamond;
        info.nNum = _itemInfo.nDiamond;
        List<GetInfo> list = new List<GetInfo>();
        list.Add(info);
        ISingleton<GetPanelMgr>.Instance().ShowGetPanel(list);
        // Setting the state before UpdateUI is what switches the button to disabled and the label
        // to the Sign2 text.
        _itemInfo.eState = AchievementGetType.kAlreadyGet;
        UpdateUI();
        ISingleton<UserInfoMgr>.Instance().SetAchievementState(_itemInfo.nID, AchievementGetType.kAlreadyGet);
        SDKController.GetSingleton().GainDiamondDataEye("成就奖励" + _itemInfo.nID,_itemInfo.nDiamond,ISingleton<UserInfoMgr>.Instance().Diamond);

    }
    void UpdateUI()
    {
        if (_itemInfo == null)
        {
            return;
        }

        // Locked and claimable rows share the Sign1 label and differ only in whether the button is
        // enabled. A state outside these three cases leaves the button and label unchanged.
        switch (_itemInfo.eState)
        {
            case AchievementGetType.kNoGet:
                {
                    btnGet.isEnabled = false;
                    labGet.text = ISingleton<LocalizationMgr>.Instance().GetString("AchievementPanel_Sign1");
                }
                break;
            case AchievementGetType.kCanGet:
                {
                    btnGet.isEnabled = true;
                    labGet.text = ISingleton<LocalizationMgr>.Instance().GetString("AchievementPanel_Sign1");

                }
                break;
            case AchievementGetType.kAlreadyGet:
                {
                    btnGet.isEnabled = false;
                    labGet.text = ISingleton<LocalizationMgr>.Instance().GetString("AchievementPanel_Sign2");
                }
                break;
        }
    }
    public void SetData(AchievementItemInfo info)
    {
        // A null info is ignored, so the row keeps its previous data and visibility.
        if (info == null) return;


        _itemInfo = info;


        // The square-bracket tags are NGUI label markup that wraps the number in bold.
        labID.text = "[b]" + info.nID.ToString() + "[-]";
        labContent.text = info.strContent;
        labContentEng.text = info.strContent;
        labDiamond.text = "[b]" + info.nDiamond + "[-]";
        

        UpdateUI();

        // The row is activated only here, once it has data.
        gameObject.SetActive(true);
    }

    void OnClickBtnSlideDragStart(GameObject go)
    {
        // Forwards the drag to Messenger subscribers; AchievementPanel listens for this event and
        // turns the drag into a page turn.
        Messenger.Broadcast<GameObject>(UIEventType.EN_UI_DRAG_START, go);
    }

    void OnClickBtnSlideDragEnd(GameObject go)
    {
        Messenger.Broadcast<GameObject>(UIEventType.EN_UI_DRAG_END, go);
    }



}
