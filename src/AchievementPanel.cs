/*
 * Builds a paged list of achievement rows from the achievement config and the player's saved
 * states. On enable, GetData turns each config entry into an AchievementItemInfo, sorts the list
 * and creates one row object per entry under the grid. RefreshItem then activates only the rows of
 * the current page. Page buttons and horizontal swipes move the page, wrapping at both ends, and
 * replay the page-turn effect. Swipes are read both from the panel's own slide button and from the
 * drag events that rows broadcast. Returning to the main scene fades the panel out.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AchievementPanel : BaseWindow
{
    public GameObject goGrid;
    public GameObject goItem;
    public GameObject goBookEffect;
    public UIButton btnPrevious;
    public UIButton btnNext;
    public UIButton btnSlide;

    public UIWidget widgetAlphaAnimContainer;
    public GameObject goMask;

    bool _bInitListener = false;
    /// <summary>
    /// One-based page number; RefreshItem derives the visible child range from it.
    /// </summary>
    int _nCurrPage = 1; //当前页
    int _nPageSize = 8; //一页要显示多少个
    /// <summary>
    /// Recomputed in GetData from the row count; it is 0 when there are no achievements.
    /// </summary>
    int _nMaxPage = 1;
    List<AchievementItemInfo> _listAchievementItemInfo;
    Vector2 _v2SlideStart = Vector2.zero;
    Vector2 _v2SlideEnd = Vector2.zero;

    void Awake()
    {
        InitData();
    }

    void OnEnable()
    {
        AddListener();
        // The list is rebuilt on every enable, so claims made while the panel was hidden show up
        // in the sort order.
        GetData();
    }

    void OnDisable()
    {
        RemoveListener();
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

        UtilityFunction.AddButtonClickListener(btnNext, OnClickBtnNext, "effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnPrevious, OnClickBtnPrevious, "effect_click_btn");
        UIEventListener.Get(btnSlide.gameObject).onDragStart += OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlide.gameObject).onDragEnd += OnClickBtnSlideDragEnd;

        // Rows broadcast their own drag events, so these subscriptions let a swipe that starts on
        // a row also turn the page.
        Messenger.AddListener<GameObject>(OnClickBtnSlideDragStart, UIEventType.EN_UI_DRAG_START);
        Messenger.AddListener<GameObject>(OnClickBtnSlideDragEnd, UIEventType.EN_UI_DRAG_END);
        Messenger.AddListener(OnBackMainScene, UIEventType.EN_UI_BACK_MAINSCENE);
    }

    void RemoveListener()
    {
        if (!_bInitListener)
        {
            return;
        }

        _bInitListener = false;
        UtilityFunction.RemoveButtonClickListener(btnNext);
        UtilityFunction.RemoveButtonClickListener(btnPrevious);

        UIEventListener.Get(btnSlide.gameObject).onDragStart -= OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlide.gameObject).onDragEnd -= OnClickBtnSlideDragEnd;

        Messenger.RemoveListener<GameObject>(OnClickBtnSlideDragStart, UIEventType.EN_UI_DRAG_START);
        Messenger.RemoveListener<GameObject>(OnClickBtnSlideDragEnd, UIEventType.EN_UI_DRAG_END);
        Messenger.RemoveListener(OnBackMainScene, UIEventType.EN_UI_BACK_MAINSCENE);

    }

    public void GetData()
    {
        // Every configured achievement becomes one row, sorted by state (claimable, locked, claimed)
        // and then by ascending ID.
        _listAchievementItemInfo = new List<AchievementItemInfo>();
        var items = ISingleton<AchievementConfigMgr>.Instance().GetAchievementConfig();

        foreach (var item in items)
        {
            var config = item.Value;
            AchievementItemInfo info = new AchievementItemInfo();
            info.eState = ISingleton<UserInfoMgr>.Instance().GetAchievementState(config.nID);
            info.nDiamond = config.nDiamond;
            info.nID = config.nID;
            info.strContent = config.strContent;
            info.strTitle = config.strTitle;
            _listAchievementItemInfo.Add(info);
        }
        // Sort orders by the numeric state value and then by ID.
        _listAchievementItemInfo.Sort(Sort);

        // With 19 achievements and 8 per page, 19/8 = 2.375 rounds up to 3 pages.
        _nMaxPage = Mathf.CeilToInt((float)_listAchievementItemInfo.Count / _nPageSize);

        CreateItem();
        RefreshItem();

    }

    void CreateItem()
    {
        // Existing rows are removed first, so each call leaves exactly one child per list entry,
        // in sorted order.
        NGUITools.DestroyChildren(goGrid.transform);
        for (int i = 0; i < _listAchievementItemInfo.Count; i++)
        {
            GameObject item = NGUITools.AddChild(goGrid, goItem);
            if (item == null)
            {
                continue;
            }

            AchievementItem itemscript = item.GetComponent<AchievementItem>();
            if (itemscript == null)
            {
                continue;
            }

            itemscript.SetData(_listAchievementItemInfo[i]);

            // Asks UIGrid to lay out its children again, so rows added in this loop are
            // positioned.
            UIGrid grid = goGrid.GetComponent<UIGrid>();
            if (grid != null)
            {
                grid.repositionNow = true;
            }
        }
        RefreshItem();
    }

    void RefreshItem()
    {
        for (int i = 0; i < goGrid.transform.childCount; i++)
        {
            // A child is active only when its index lies in [(page-1)*size, page*size). For page 2
            // with size 8, that is children 8 to 15.
            goGrid.transform.GetChild(i).gameObject.SetActive(i >= (_nCurrPage - 1) * _nPageSize && i < _nCurrPage * _nPageSize);
        }

        UIGrid grid = goGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

    void OnClickBtnPrevious(GameObject go)
    {
        _nCurrPage--;
        // Wraps from the first page to the last. If _nMaxPage is 0, the page becomes 0 and every
        // row is hidden.
        if (_nCurrPage < 1)
        {
            _nCurrPage = _nMaxPage;
        }
        RefreshItem();
        // Turning the effect off and on again restarts whatever it plays when it is enabled. The
        // 180 degree Y rotation mirrors it for a backward turn.
        goBookEffect.SetActive(false);
        goBookEffect.SetActive(true);
        goBookEffect.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
    }

    void OnClickBtnNext(GameObject go)
    {
        _nCurrPage++;
        // Past the last page, paging wraps back to page 1.
        if (_nCurrPage > _nMaxPage)
        {
            _nCurrPage = 1;
        }
        RefreshItem();
        goBookEffect.SetActive(false);
        goBookEffect.SetActive(true);
        goBookEffect.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Comparer for List.Sort: a lower state value comes first, and equal states fall back to
    /// ascending ID. It returns 0 only when both the state and the ID are equal.
    /// </summary>
    int Sort(AchievementItemInfo a, AchievementItemInfo b)
    {
        if ((int)a.eState < (int)b.eState)
        {
            return -1;
        }
        else if (a.eState == b.eState)
        {
            if (a.nID < b.nID)
            {
                return -1;
            }
            else if (a.nID == b.nID)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return 1;
        }
    }
    void OnClickBtnSlideDragStart(GameObject go)
    {
        // The start position is kept so that the drag end can measure the horizontal distance
        // moved.
        _v2SlideStart = Input.mousePosition;
    }

    void OnClickBtnSlideDragEnd(GameObject go)
    {
        _v2SlideEnd = Input.mousePosition;
        Vector2 v2 = _v2SlideEnd - _v2SlideStart;
        // A drag to the right goes back one page, and a drag to the left goes forward. A drag with
        // no horizontal movement does not change the page.
        if (v2.x > 0)
        {
            OnClickBtnPrevious(go);
        }
        else if (v2.x < 0)
        {
            OnClickBtnNext(go);
        }
    }

    void BookCloseAnimStart()
    {
        // The mask is shown before the fade begins.
        goMask.SetActive(true);
        UIParticleSystemControl script = GetComponent<UIParticleSystemControl>();
        if (script != null)
        {
            script.CloseAllUIParticle();

        }
        // Tweens the container alpha from 1 to 0 over 0.5 seconds.
        DOTween.To(a =>
        {
            widgetAlphaAnimContainer.alpha = a;
        }, 1f, 0f, 0.5f);

        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.depth = 1; //让整个panel在main ui前面
        }
    }

    void OnBackMainScene()
    {
        // The main scene panel is requested first, then this panel starts its fade and raises its
        // depth above it.
        ISingleton<MainScenePanelMgr>.Instance().ShowMainScenePanelWithAlphaAnimWithBook(null);
        BookCloseAnimStart();
    }
}
