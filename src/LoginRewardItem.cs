/*
 * Describes one day of the login reward and the UI cell that shows it. SetData clears the cell's
 * grid, then adds a diamond entry if the diamond count is positive, one entry per prop, and a hero
 * entry on day 2. It applies the claim state to the button and the claimed mark. Clicking the
 * button passes the same info object back through the callback supplied in SetData, and Reset
 * forces the cannot-claim state. Day 8 uses special day and tip texts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 登陆有奖的奖励内容信息
/// </summary>
public class LoginRewardItemInfo
{
    /// <summary>
    /// 第几天
    /// </summary>
    public int nDay;
    /// <summary>
    /// 奖励的钻石数量
    /// </summary>
    public int nDiamond;
    /// <summary>
    /// 奖励的物品
    /// </summary>
    public List<PropInfo> propList;
    /// <summary>
    /// 当天的领取内容
    /// </summary>
    public LoginRewardGetType eGetType;
}

/// <summary>
/// 登陆有奖的奖励内容
/// </summary>
public class LoginRewardItem : MonoBehaviour
{
    /// <summary>
    /// 当前奖励内容
    /// </summary>
    public GameObject goGrid;
    /// <summary>
    /// 钻石奖励
    /// </summary>
    public GameObject goDiamondItem;
    /// <summary>
    /// 物品奖励
    /// </summary>
    public GameObject goPropItem;
    /// <summary>
    /// 英雄奖励
    /// </summary>
    public GameObject goHeroItem;

    /// <summary>
    /// 当前是第几日
    /// </summary>
    public UILabel labDay;
    /// <summary>
    /// 已领取标识
    /// </summary>
    public UISprite sprTextGot;
    /// <summary>
    /// 领取按钮
    /// </summary>
    public UIButton btnGet;

    /// <summary>
    /// 当前的奖励内容
    /// </summary>
    LoginRewardItemInfo _itemInfo;
    /// <summary>
    /// 领取奖励后的回调函数
    /// </summary>
    System.Action<LoginRewardItemInfo> callback;

    /// <summary>
    /// 是否已经初始化按钮侦听
    /// </summary>
    bool _bInitListener = false;

    public UISprite sprReward;
    public UILabel labBtnGet;
    public UILabel labTips;

    void Awake()
    {
        InitData();
    }

    /// <summary>
    /// The button label is re-read from localization on every enable, not only once.
    /// </summary>
    void OnEnable()
    {
        AddListener();

        initUI();
    }

    void OnDisable()
    {
        RemoveListener();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    void InitData()
    {

    }

    void initUI()
    {
        labBtnGet.text = "[b]" + ISingleton<LocalizationMgr>.Instance().GetString("AchievementPanel_Sign1") + "[-]";
    }

    /// <summary>
    /// 添加侦听
    /// </summary>
    void AddListener()
    {
        // This flag pairs with RemoveListener so the click handler is registered at most once per
        // enable.
        if (_bInitListener)
            return;

        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnGet, OnClickGetBtn, "effect_click_btn");
    }

    /// <summary>
    /// 移除侦听
    /// </summary>
    void RemoveListener()
    {
        if (!_bInitListener)
            return;

        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnGet);
    }

    /// <summary>
    /// 设置当日的奖励内容
    /// </summary>
    /// <param name="info"></param>
    /// <param name="_callback"></param>
    public void SetData(LoginRewardItemInfo info, System.Action<LoginRewardItemInfo> _callback)
    {
        // A null info returns before anything changes, leaving the previous content, callback and
        // state in place.
        if (info == null)
            return;

        _itemInfo = info;

        if (labDay)
        {
            labDay.text = ISingleton<LocalizationMgr>.Instance().GetString("LoginRewardPanel_Day", info.nDay);

            // Day 8 replaces the numbered day text just set above with a different localized
            // string.
            if (info.nDay == 8)
            {
                labDay.text = ISingleton<LocalizationMgr>.Instance().GetString("LoginRewardPanel_RewardDay");
            }
        }

        if (labTips)
        {
            if (info.nDay == 8)
                labTips.text = ISingleton<LocalizationMgr>.Instance().GetString("LoginRewardPanel_Tips");
        }


        //滑动条子项
        NGUITools.DestroyChildren(goGrid.transform);

        //添加钻石
        if (_itemInfo.nDiamond > 0)
        {
            // The prefab is cloned under the grid. It must have a child named "labNum" with a
            // UILabel; FindChild returns null when that child is missing, and the following
            // GetComponent call would then throw.
            GameObject goItem = NGUITools.AddChild(goGrid, goDiamondItem);
            if (goItem != null)
            {
                UILabel labNum = goItem.transform.FindChild("labNum").GetComponent<UILabel>();
                labNum.text = _itemInfo.nDiamond.ToString();
                goItem.SetActive(true);

                // Setting repositionNow asks the grid to lay out its children again on its next
                // update.
                UIGrid _Grid = goGrid.GetComponent<UIGrid>();
                if (_Grid != null)
                {
                    _Grid.repositionNow = true;
                }
            }
        }

        //添加物品
        List<PropInfo> _list = _itemInfo.propList;
        if (_list != null && _list.Count > 0)
        {
            for (int nindex = 0; nindex < _list.Count; ++nindex)
            {
                GameObject goItem = NGUITools.AddChild(goGrid, goPropItem);
                if (goItem == null)
                    continue;

                // The icon sprite name is built from the prop id, so prop 3 uses "prop_3". The
                // prop prefab needs children named "sprIcon" and "labNum".
                UISprite sprPropIcon = goItem.transform.FindChild("sprIcon").GetComponent<UISprite>();
                sprPropIcon.spriteName = "prop_" + _list[nindex].nPropID;
                UILabel labNum = goItem.transform.FindChild("labNum").GetComponent<UILabel>();
                labNum.text = _list[nindex].nNum.ToString();
                goItem.SetActive(true);

                UIGrid _Grid = goGrid.GetComponent<UIGrid>();
                if (_Grid != null)
                {
                    _Grid.repositionNow = true;
                }
            }
        }

        //添加英雄
        if (info.nDay == 2)
        {
            // The day-2 hero entry is shown as is, with no data filled in.
            GameObject goItem = NGUITools.AddChild(goGrid, goHeroItem);
            if (goItem != null)
            {
                goItem.SetActive(true);
            }
        }

        // Until the first SetData call the callback is null, so a click before then does nothing.
        callback = _callback;

        SetState(_itemInfo.eGetType);
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 获取奖励详情
    /// </summary>
    /// <returns></returns>
    public LoginRewardItemInfo GetItemInfo()
    {
        return _itemInfo;
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        // Forces the disabled button state without changing the stored info or its eGetType.
        SetState(LoginRewardGetType.kCanNotGet);
    }

    /// <summary>
    /// 设置显示状态
    /// </summary>
    /// <param name="type"></param>
    void SetState(LoginRewardGetType type)
    {
        // kCanNotGet shows a disabled button, kCanGet an enabled one, and kGot hides the button
        // and shows the claimed mark. Any other value leaves the display unchanged.
        switch (type)
        {
            case LoginRewardGetType.kCanNotGet:   //不能领取
                btnGet.isEnabled = false;
                btnGet.gameObject.SetActive(true);
                sprTextGot.gameObject.SetActive(false);
                break;
            case LoginRewardGetType.kCanGet:   //能领取
                btnGet.isEnabled = true;
                btnGet.gameObject.SetActive(true);
                sprTextGot.gameObject.SetActive(false);
                break;
            case LoginRewardGetType.kGot://已领取
                btnGet.isEnabled = false;
                btnGet.gameObject.SetActive(false);
                sprTextGot.gameObject.SetActive(true);
                break;
        }
    }

    void OnClickGetBtn(GameObject go)
    {
        // The stored info is passed back so the handler can tell which day was clicked.
        if (callback != null)
        {
            callback(_itemInfo);
        }
    }
}
