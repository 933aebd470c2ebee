/*
 * Drives one chapter button on the chapter map: it shows a lock icon while the chapter is locked,
 * and a click either opens the chapter or offers to unlock it. InitUI runs on every enable and
 * again on each chapter-unlock broadcast, so the lock state follows the saved progress. The click
 * delegate is built once in Awake, so the same instance can be added and removed.
 */
using UnityEngine;

public class SelectChapterItem : MonoBehaviour
{
    public UIButton btnChapter;
    public UISprite sprLock;
    public int ChapterID;

    private EventDelegate _edClickBtnChapter;

    private bool _bInitListener = false;

    private void Awake()
    {
        InitData();
    }

    private void OnEnable()
    {
        AddListener();
        InitUI();
    }

    private void OnDisable()
    {
        RemoveListener();
    }
    private void InitData()
    {
        _edClickBtnChapter = new EventDelegate(OnClickBtnChapter);
    }

    private void AddListener()
    {
        if (_bInitListener)
            return;
        _bInitListener = true;
        EventDelegate.Add(btnChapter.onClick, _edClickBtnChapter);
        Messenger.AddListener(InitUI, UIEventType.EN_UI_CHAPTER_UNLOCK);
    }

    private void RemoveListener()
    {
        if (!_bInitListener)
            return;
        _bInitListener = false;
        EventDelegate.Remove(btnChapter.onClick, _edClickBtnChapter);
        Messenger.RemoveListener(InitUI, UIEventType.EN_UI_CHAPTER_UNLOCK);
    }

    #region UI响应点击事件

    /// <summary>
    /// An unlocked chapter becomes the current selection, and a broadcast tells listeners the
    /// choice is made. A locked chapter first needs every level of the previous chapter passed
    /// (chapter 3 checks chapter 2). Only then does it show the unlock panel with the chapter's
    /// star and diamond cost.
    /// </summary>
    private void OnClickBtnChapter()
    {
        if (ISingleton<UserInfoMgr>.Instance().GetChapterState(ChapterID))
        {
            ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID = ChapterID;
            Messenger.Broadcast(UIEventType.EN_UI_SELECT_CHAPTER_END);
        }
        else
        {
            //上一章节的关卡都通关就是解锁
            if (!ISingleton<UserInfoMgr>.Instance().IsPassedAllLevelByCID(ChapterID - 1))
            {
                Logger.e("上一章节没有全通关");
                return;
            }
            ChapterConfig config = ISingleton<ChapterConfigMgr>.Instance().GetChapterConfigByCID(ChapterID);
            if (config != null)
            {
                string content = ISingleton<LocalizationMgr>.Instance().GetString("UnlockPanel_Content",config.strName);
                ISingleton<UnlockPanelMgr>.Instance().ShowUnlockPanel(config.nCID, content, config.nNeedStar, config.nNeedDiamond);
            }
        }
    }
    #endregion

    private void InitUI()
    {
        UserInfoMgr userInfoMgr = ISingleton<UserInfoMgr>.Instance();
        sprLock.gameObject.SetActive(!userInfoMgr.GetChapterState(ChapterID));
        // Chapter 1 keeps whatever enabled state its button already has; each later chapter
        // becomes clickable only once the highest level of the previous chapter is passed.
        if (ChapterID > 1)
        {
            btnChapter.isEnabled = userInfoMgr.GetLevelPassed(userInfoMgr.GetMaxLevelIDByCID(ChapterID - 1));
        }
    }
}
