/*
 * Runs a step-by-step newbie guide as a set of overlay objects, where the position of each overlay
 * in an inspector-assigned list is its step index and only the overlay for the current step is
 * shown. On enable it fills 19 labels from localization, attaches click handlers and a Messenger
 * handler whose int argument is the step to show, and resumes at the index kept in
 * NewbieGuideUIPanelMgr. For most steps RefreshUI finds a button in another open panel, leaves a
 * copy of it in the panel, and moves the real button into that step's overlay with a looping
 * finger sprite beside it. Steps 5, 11 and 18 pass a button moved by the step before on to the
 * next overlay. An index at or past the list's end clears UserInfoMgr's show flag, after which
 * RefreshUI does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Keeps no step counter of its own: the current step is read from and written to
/// NewbieGuideUIPanelMgr, so disabling and re-enabling the panel returns to the same step. Buttons
/// moved into overlays stay under them after they change parent, and nothing here moves them back.
/// </summary>
public class NewbieGuideUIPanel : BaseWindow
{

    /// <summary>
    /// Overlay objects assigned in the inspector, one per step; RefreshUI treats the list position
    /// as the step number and Count as the end of the guide. A step branch runs only when Count is
    /// greater than its index, because larger indexes end the guide first. Each overlay a branch
    /// uses is searched for a child named "sprFinger", and a missing one only skips the finger.
    /// </summary>
    public List<GameObject> listNewbieGuideUI;
    /// <summary>
    /// True while the click and Messenger handlers are attached. Both AddListener and
    /// RemoveListener check it, so two enables in a row cannot attach each handler twice, and
    /// RefreshUI is not run twice for one event.
    /// </summary>
    private bool _bInitListener = false;
    /// <summary>
    /// One label per "Widget/NewbieGuideUIn" child, n from 1 to 19, stored at index n - 1. The size
    /// 19 is fixed here and in both loops, separately from listNewbieGuideUI.Count.
    /// </summary>
    private UILabel[] labContent = new UILabel[19];

    /// <summary>
    /// Caches the 19 content labels once. Every "Widget/NewbieGuideUIn" child and its
    /// "sprBg/labContent" child must exist: a missing one yields null, and the next FindChild or
    /// GetComponent call on it throws, which ends Awake and leaves the later slots empty.
    /// </summary>
    void Awake()
    {
        for (int n = 1; n <= 19; ++n)
        {
            // For n = 3 this is "Widget/NewbieGuideUI3", and its label goes into labContent[2].
            string szName = "Widget/NewbieGuideUI" + n;
            var trans = transform.FindChild(szName);
            var transLabel = trans.FindChild("sprBg/labContent");
            labContent[n - 1] = transLabel.GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// Order matters: texts are set first, then the handlers are attached, then the stored step is
    /// shown. A Messenger event that arrives while the panel is disabled is missed, and the step
    /// shown on enable is whatever index was stored last.
    /// </summary>
    void OnEnable()
    {
        InitUI();
        AddListener();
        // A negative stored index makes RefreshUI return at once, so the overlays keep whatever
        // active state they had.
        RefreshUI(NewbieGuideUIPanelMgr.Instance().Index);
    }

    /// <summary>
    /// Detaches the handlers so a hidden panel gets no click or NEXT event. The flag makes this a
    /// no-op if AddListener never ran.
    /// </summary>
    void OnDisable()
    {
        RemoveListener();
    }

    /// <summary>
    /// Runs on every enable, so the labels show the strings LocalizationMgr returns at that moment.
    /// The key for n = 19 is "NewBeeGuidePanelUI_Content19", written to labContent[18].
    /// </summary>
    void InitUI()
    {
        for (int n = 1; n <= 19; ++n)
        {
            string szKey = "NewBeeGuidePanelUI_Content" + n;
            labContent[n - 1].text = LocalizationMgr.Instance().GetString(szKey);
        }
    }

    void AddListener()
    {
        if (_bInitListener)
        {
            return;
        }

        // The flag is set before the loop, so a throw inside the loop still counts the handlers as
        // attached.
        _bInitListener = true;

        for (int n = 0; n < listNewbieGuideUI.Count; ++n )
        {
            // UIEventListener.Get returns the NGUI listener on that object, adding one if there is
            // none. The same method is attached to every overlay and tells them apart by name.
            UIEventListener.Get(listNewbieGuideUI[n]).onClick += OnClickNewBieGuideUI;
        }

        // The sender of EN_UI_NEWBIEGUIDEUI_NEXT chooses the step number; it is passed straight to
        // RefreshUI, which applies the same checks as for any other caller.
        Messenger.AddListener<int>(RefreshUI, UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT);
    }

    /// <summary>
    /// Mirrors AddListener and removes the same method reference from each overlay and from the
    /// Messenger, so the -= matches the += made there.
    /// </summary>
    void RemoveListener()
    {
        if (!_bInitListener)
        {
            return;
        }

        _bInitListener = false;

        for (int n = 0; n < listNewbieGuideUI.Count; ++n )
        {
            UIEventListener.Get(listNewbieGuideUI[n]).onClick -= OnClickNewBieGuideUI;
        }

        Messenger.RemoveListener<int>(RefreshUI, UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT);
    }

    /// <summary>
    /// Handles clicks on any overlay by GameObject name. Only "NewbieGuideUI1" and
    /// "NewbieGuideUI15" change anything, showing step 1 and step 15. "NewbieGuideUI17" is matched
    /// but does nothing, and any other name falls through, so those steps move on only through the
    /// Messenger event.
    /// </summary>
    void OnClickNewBieGuideUI(GameObject go)
    {
        if(null == go)
        {
            return;
        }

        // This test is separate from the if / else if pair below, but a name cannot equal two of
        // these strings, so at most one branch runs.
        if(go.name == "NewbieGuideUI1")
        {
            RefreshUI(1);
        }
        if(go.name == "NewbieGuideUI15")
        {
            RefreshUI(15);
        }
        else if(go.name == "NewbieGuideUI17")
        {
        }
    }

    // 刷新
    void RefreshUI(int nIndex)
    {
        // Shows step nIndex and, for steps with a branch below, pulls a real button into that
        // step's overlay. Negative indexes are ignored. While UserInfoMgr.NeedShowNewbieGuideUI is
        // false nothing happens. An index at or past Count ends the guide: with 19 overlays,
        // RefreshUI(18) shows the last step and RefreshUI(19) clears the flag. Steps 0 and 14, and
        // any index above 18 still inside the list, have no branch, so they only switch the
        // visible overlay.
        if(nIndex < 0)
        {
            return;
        }

        if(!UserInfoMgr.Instance().NeedShowNewbieGuideUI)
        {
            return;
        }

        if(nIndex >= listNewbieGuideUI.Count)
        {
            // Clearing the flag makes every later call return at the check above, so the guide
            // stays off while the flag is false.
            UserInfoMgr.Instance().NeedShowNewbieGuideUI = false;
            return;
        }

        // The index is stored before the step work, so OnEnable resumes here even when the branch
        // below does not find its panel or button.
        NewbieGuideUIPanelMgr.Instance().Index = nIndex;

        // Exactly one overlay stays active. Buttons moved into earlier overlays are children of
        // now-hidden objects, so they disappear with them.
        for(int i = 0; i < listNewbieGuideUI.Count; i ++)
        {
            listNewbieGuideUI[i].gameObject.SetActive(nIndex == i);
        }

        // Step 1 targets the Level1 button of SelectLevelPanel. FindObjectOfType returns only
        // active objects, so if that panel is not open, only the overlay switch above takes
        // effect.
        if(nIndex == 1)
        {
            var goSelectLevelPanel = FindObjectOfType<SelectLevelPanel>();
            if(null != goSelectLevelPanel)
            {
                var transLevelBtn = goSelectLevelPanel.transform.FindChild("Widget/SelectLevel/Level1");
                if(null != transLevelBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transLevelBtn) as Transform;
                    // The copy from Instantiate is put under the button's old parent at the same
                    // local position and scale, so the panel keeps a child in the button's place
                    // after the real one leaves.
                    trans.parent = transLevelBtn.parent;
                    trans.localPosition = transLevelBtn.localPosition;
                    trans.localScale = transLevelBtn.localScale;
                    // In the level steps (1, 7, 13 and 15) the copy is hidden, so the level list
                    // shows no second button while the real one sits in the overlay.
                    trans.gameObject.SetActive(false);
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transLevelBtn.parent = listNewbieGuideUI[1].transform;
                    // trans.parent is still the old parent, so the new local position is the old
                    // one shifted by that parent's offset. A button at (100, 0, 0) under a parent
                    // at (0, -200, 0) ends up at (100, -200, 0) inside the overlay.
                    transLevelBtn.localPosition = trans.localPosition + trans.parent.localPosition;
                    transLevelBtn.localScale = trans.localScale;
                    // Deactivated while it is moved and set up, then reactivated at the end of the
                    // branch, so it passes through disable and enable under its new parent.
                    transLevelBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[1].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        // Puts the finger half a sprite width to the right of the button's
                        // position and half a sprite height below it. With the button at (100,
                        // -200, 0) and an 80 by 80 finger this gives (140, -240, 0).
                        headerSelectEffTrans.localPosition = new Vector3(transLevelBtn.localPosition.x + sprFinger.localSize.x / 2, transLevelBtn.localPosition.y - sprFinger.localSize.y / 2, transLevelBtn.localPosition.z);

                        // Tweens a value from 1 to 0 over 0.5 seconds and back, repeating forever
                        // (-1 loops, Yoyo), and flips the finger between its two sprites each time
                        // the value crosses 0.5. SetUpdate(true) makes it run on unscaled time, so
                        // it keeps animating when Time.timeScale is 0. The tween is kept in no
                        // field, and this code never stops it.
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    // The button is shown again now that it sits in the active overlay with its
                    // finger in place.
                    transLevelBtn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 2)
        {
            // Steps 2, 8 and 16 target the togSelectHero button of MainMenuPanel and follow the
            // same pattern as step 1.
            var goMainMenuPanel = FindObjectOfType<MainMenuPanel>();
            if(null != goMainMenuPanel)
            {
                var transSelectHeroBtn = goMainMenuPanel.transform.FindChild("Widget/Bottom/togSelectHero");
                if(null != transSelectHeroBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transSelectHeroBtn) as Transform;
                    trans.parent = transSelectHeroBtn.parent;
                    trans.localPosition = transSelectHeroBtn.localPosition;
                    // Unlike the level steps, this copy is left active, so the menu still shows a
                    // button where the real one was.
                    trans.localScale = transSelectHeroBtn.localScale;
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transSelectHeroBtn.parent = listNewbieGuideUI[2].transform;
                    transSelectHeroBtn.localPosition = trans.localPosition + trans.parent.localPosition;
                    transSelectHeroBtn.localScale = trans.localScale;
                    transSelectHeroBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[2].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transSelectHeroBtn.localPosition.x + sprFinger.localSize.x / 2, transSelectHeroBtn.localPosition.y - sprFinger.localSize.y / 2, transSelectHeroBtn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transSelectHeroBtn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 3)
        {
            // Step 3 targets the ToggleRemote button on the left of SelectHeroPanel.
            var goSelectHeroPanel = FindObjectOfType<SelectHeroPanel>();
            if(null != goSelectHeroPanel)
            {
                var transSelectProjectileBtn = goSelectHeroPanel.transform.FindChild("Widget/Left/ToggleRemote");
                if(null != transSelectProjectileBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transSelectProjectileBtn) as Transform;
                    trans.parent = transSelectProjectileBtn.parent;
                    trans.localPosition = transSelectProjectileBtn.localPosition;
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transSelectProjectileBtn.parent = listNewbieGuideUI[3].transform;
                    // Only the parent changes here, with no local position or scale set. Setting
                    // Transform.parent keeps the world position, so the button stays where it was
                    // on screen and only its local coordinates change.
                    transSelectProjectileBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[3].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transSelectProjectileBtn.localPosition.x + sprFinger.localSize.x / 2, transSelectProjectileBtn.localPosition.y - sprFinger.localSize.y / 2, transSelectProjectileBtn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transSelectProjectileBtn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 4)
        {
            var goSelectHeroPanel = FindObjectOfType<SelectHeroPanel>();
            if(null != goSelectHeroPanel)
            {
                // Step 4 targets the H_1002 card in the hero grid. Step 10 does the same for
                // H_1003.
                var transH_1002Btn = goSelectHeroPanel.transform.FindChild("Widget/Right/SelectHeroScrollView/Grid/H_1002");
                if(null != transH_1002Btn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transH_1002Btn) as Transform;
                    trans.parent = transH_1002Btn.parent;
                    trans.localPosition = transH_1002Btn.localPosition;
                    
                    // 次英雄使用中UI
                    var imgUsing = trans.FindChild("imgUsingBg/imgUsing");
                    // The in-use marker is turned on for the copy left in the grid, not for the
                    // card moved into the overlay.
                    if( null != imgUsing)
                    {
                        imgUsing.gameObject.SetActive(true);
                    }

                    var table = transH_1002Btn.parent.GetComponent<UITable>();
                    if(null != table)
                    {
                        // The grid's child set changes (a copy added, the real card about to
                        // leave), so the UITable is told to lay out its children again.
                        table.repositionNow = true;
                    }
                    //NewbieGuideUI有占位，可以挂挂点
                    transH_1002Btn.parent = listNewbieGuideUI[4].transform;
                    // Cards are placed at fixed overlay coordinates instead of their grid
                    // position, since their place in the scrolled grid can vary.
                    transH_1002Btn.localPosition = new Vector3(-325f, 143f, 0f);
                    transH_1002Btn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[4].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transH_1002Btn.localPosition.x + sprFinger.localSize.x / 2, transH_1002Btn.localPosition.y - sprFinger.localSize.y / 2, transH_1002Btn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transH_1002Btn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 5)
        {
            // Step 5 takes the H_1002 card that step 4 put into overlay 4. If step 4 never ran,
            // for example when the guide resumes at 5, no card is found and only the overlay
            // switch happens.
            var transH_1002Btn = listNewbieGuideUI[4].transform.FindChild("H_1002");
            if(null != transH_1002Btn)
            {
                // Moved by setting parent alone, so the card keeps its world position. It is not
                // deactivated and reactivated as in the other steps.
                transH_1002Btn.parent = listNewbieGuideUI[5].transform;
                
                var headerSelectEffTrans = listNewbieGuideUI[5].transform.FindChild("sprFinger");
                if( null != headerSelectEffTrans)
                {
                    var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                    // Same formula as the other steps, with the finger another 80 units lower.
                    headerSelectEffTrans.localPosition = new Vector3(transH_1002Btn.localPosition.x + sprFinger.localSize.x / 2, transH_1002Btn.localPosition.y - sprFinger.localSize.y / 2 - 80, transH_1002Btn.localPosition.z);
                    
                    DOTween.To((float value) =>
                    {
                        sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                    }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                }  
            }
        }
        else if(nIndex == 6)
        {
            // Step 6, and step 12 below, target the togSelectLevel button of MainMenuPanel, moved
            // as in step 3 while keeping its world position.
            var goMainMenuPanel = FindObjectOfType<MainMenuPanel>();
            if(null != goMainMenuPanel)
            {
                var transSelectLevelBtn = goMainMenuPanel.transform.FindChild("Widget/Bottom/togSelectLevel");
                if(null != transSelectLevelBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transSelectLevelBtn) as Transform;
                    trans.parent = transSelectLevelBtn.parent;
                    trans.localPosition = transSelectLevelBtn.localPosition;
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transSelectLevelBtn.parent = listNewbieGuideUI[6].transform;
                    transSelectLevelBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[6].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transSelectLevelBtn.localPosition.x + sprFinger.localSize.x / 2, transSelectLevelBtn.localPosition.y - sprFinger.localSize.y / 2, transSelectLevelBtn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transSelectLevelBtn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 7)
        {
            // Step 7 repeats step 1 for the Level2 button.
            var goSelectLevelPanel = FindObjectOfType<SelectLevelPanel>();
            if(null != goSelectLevelPanel)
            {
                var transLevelBtn = goSelectLevelPanel.transform.FindChild("Widget/SelectLevel/Level2");
                if(null != transLevelBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transLevelBtn) as Transform;
                    trans.parent = transLevelBtn.parent;
                    trans.localPosition = transLevelBtn.localPosition;
                    trans.localScale = transLevelBtn.localScale;
                    trans.gameObject.SetActive(false);
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transLevelBtn.parent = listNewbieGuideUI[7].transform;
                    transLevelBtn.localPosition = trans.localPosition + trans.parent.localPosition;
                    transLevelBtn.localScale = trans.localScale;
                    transLevelBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[7].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transLevelBtn.localPosition.x + sprFinger.localSize.x / 2, transLevelBtn.localPosition.y - sprFinger.localSize.y / 2, transLevelBtn.localPosition.z);

                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transLevelBtn.gameObject.SetActive(true);
                }

            }
            // Runs even when the panel or button is not found, so showing step 7 always marks
            // guide entry 2 as no longer needed.
            UserInfoMgr.Instance().SetNewbieGuideUIStepNeedShow(2, false);
        }
        else if(nIndex == 8)
        {
            // Step 8 repeats step 2 for togSelectHero.
            var goMainMenuPanel = FindObjectOfType<MainMenuPanel>();
            if(null != goMainMenuPanel)
            {
                var transSelectHeroBtn = goMainMenuPanel.transform.FindChild("Widget/Bottom/togSelectHero");
                if(null != transSelectHeroBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transSelectHeroBtn) as Transform;
                    trans.parent = transSelectHeroBtn.parent;
                    trans.localPosition = transSelectHeroBtn.localPosition;
                    trans.localScale = transSelectHeroBtn.localScale;
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transSelectHeroBtn.parent = listNewbieGuideUI[8].transform;
                    transSelectHeroBtn.localPosition = trans.localPosition + trans.parent.localPosition;
                    transSelectHeroBtn.localScale = trans.localScale;
                    transSelectHeroBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[8].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transSelectHeroBtn.localPosition.x + sprFinger.localSize.x / 2, transSelectHeroBtn.localPosition.y - sprFinger.localSize.y / 2, transSelectHeroBtn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transSelectHeroBtn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 9)
        {
            // Step 9 repeats step 3 for the ToggleSpell button.
            var goSelectHeroPanel = FindObjectOfType<SelectHeroPanel>();
            if(null != goSelectHeroPanel)
            {
                var transSelectSkillBtn = goSelectHeroPanel.transform.FindChild("Widget/Left/ToggleSpell");
                if(null != transSelectSkillBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transSelectSkillBtn) as Transform;
                    trans.parent = transSelectSkillBtn.parent;
                    trans.localPosition = transSelectSkillBtn.localPosition;
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transSelectSkillBtn.parent = listNewbieGuideUI[9].transform;
                    transSelectSkillBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[9].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transSelectSkillBtn.localPosition.x + sprFinger.localSize.x / 2, transSelectSkillBtn.localPosition.y - sprFinger.localSize.y / 2, transSelectSkillBtn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transSelectSkillBtn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 10)
        {
            // Step 10 repeats step 4 for the H_1003 card, using the same fixed position.
            var goSelectHeroPanel = FindObjectOfType<SelectHeroPanel>();
            if(null != goSelectHeroPanel)
            {
                var transH_1003Btn = goSelectHeroPanel.transform.FindChild("Widget/Right/SelectHeroScrollView/Grid/H_1003");
                if(null != transH_1003Btn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transH_1003Btn) as Transform;
                    trans.parent = transH_1003Btn.parent;
                    trans.localPosition = transH_1003Btn.localPosition;
                    
                    // 次英雄使用中UI
                    var imgUsing = trans.FindChild("imgUsingBg/imgUsing");
                    if( null != imgUsing)
                    {
                        imgUsing.gameObject.SetActive(true);
                    }

                    var table = transH_1003Btn.parent.GetComponent<UITable>();
                    if(null != table)
                    {
                        table.repositionNow = true;
                    }
                    //NewbieGuideUI有占位，可以挂挂点
                    transH_1003Btn.parent = listNewbieGuideUI[10].transform;
                    transH_1003Btn.localPosition = new Vector3(-325f, 143f, 0f);
                    transH_1003Btn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[10].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transH_1003Btn.localPosition.x + sprFinger.localSize.x / 2, transH_1003Btn.localPosition.y - sprFinger.localSize.y / 2, transH_1003Btn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transH_1003Btn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 11)
        {
            // Step 11 repeats step 5 for the H_1003 card that step 10 put into overlay 10.
            var transH_1003Btn = listNewbieGuideUI[10].transform.FindChild("H_1003");
            if(null != transH_1003Btn)
            {
                transH_1003Btn.parent = listNewbieGuideUI[11].transform;
                
                var headerSelectEffTrans = listNewbieGuideUI[11].transform.FindChild("sprFinger");
                if( null != headerSelectEffTrans)
                {
                    var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                    headerSelectEffTrans.localPosition = new Vector3(transH_1003Btn.localPosition.x + sprFinger.localSize.x / 2, transH_1003Btn.localPosition.y - sprFinger.localSize.y / 2 - 80, transH_1003Btn.localPosition.z);
                    
                    DOTween.To((float value) =>
                    {
                        sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                    }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                }  
            }
        }
        else if(nIndex == 12)
        {
            // Step 12 repeats step 6.
            var goMainMenuPanel = FindObjectOfType<MainMenuPanel>();
            if(null != goMainMenuPanel)
            {
                var transSelectLevelBtn = goMainMenuPanel.transform.FindChild("Widget/Bottom/togSelectLevel");
                if(null != transSelectLevelBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transSelectLevelBtn) as Transform;
                    trans.parent = transSelectLevelBtn.parent;
                    trans.localPosition = transSelectLevelBtn.localPosition;
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transSelectLevelBtn.parent = listNewbieGuideUI[12].transform;
                    transSelectLevelBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[12].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transSelectLevelBtn.localPosition.x + sprFinger.localSize.x / 2, transSelectLevelBtn.localPosition.y - sprFinger.localSize.y / 2, transSelectLevelBtn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transSelectLevelBtn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 13)
        {
            // Step 13 repeats step 1 for the Level3 button, then marks guide entry 4.
            var goSelectLevelPanel = FindObjectOfType<SelectLevelPanel>();
            if(null != goSelectLevelPanel)
            {
                var transLevelBtn = goSelectLevelPanel.transform.FindChild("Widget/SelectLevel/Level3");
                if(null != transLevelBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transLevelBtn) as Transform;
                    trans.parent = transLevelBtn.parent;
                    trans.localPosition = transLevelBtn.localPosition;
                    trans.localScale = transLevelBtn.localScale;
                    trans.gameObject.SetActive(false);
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transLevelBtn.parent = listNewbieGuideUI[13].transform;
                    transLevelBtn.localPosition = trans.localPosition + trans.parent.localPosition;
                    transLevelBtn.localScale = trans.localScale;
                    transLevelBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[13].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transLevelBtn.localPosition.x + sprFinger.localSize.x / 2, transLevelBtn.localPosition.y - sprFinger.localSize.y / 2, transLevelBtn.localPosition.z);

                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transLevelBtn.gameObject.SetActive(true);
                }

            }
            // Runs whether or not the Level3 button was found.
            UserInfoMgr.Instance().SetNewbieGuideUIStepNeedShow(4, false);
        }
        else if(nIndex == 15)
        {
            // Step 15 repeats step 1 for Level4; step 14 has no branch. Step 15 is also reached by
            // clicking the overlay named "NewbieGuideUI15".
            var goSelectLevelPanel = FindObjectOfType<SelectLevelPanel>();
            if(null != goSelectLevelPanel)
            {
                var transLevelBtn = goSelectLevelPanel.transform.FindChild("Widget/SelectLevel/Level4");
                if(null != transLevelBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transLevelBtn) as Transform;
                    trans.parent = transLevelBtn.parent;
                    trans.localPosition = transLevelBtn.localPosition;
                    trans.localScale = transLevelBtn.localScale;
                    trans.gameObject.SetActive(false);
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transLevelBtn.parent = listNewbieGuideUI[15].transform;
                    transLevelBtn.localPosition = trans.localPosition + trans.parent.localPosition;
                    transLevelBtn.localScale = trans.localScale;
                    transLevelBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[15].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transLevelBtn.localPosition.x + sprFinger.localSize.x / 2, transLevelBtn.localPosition.y - sprFinger.localSize.y / 2, transLevelBtn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transLevelBtn.gameObject.SetActive(true);
                }

            }
            // Runs whether or not the Level4 button was found.
            UserInfoMgr.Instance().SetNewbieGuideUIStepNeedShow(5, false);
        }
        else if(nIndex == 16)
        {
            // Step 16 repeats step 2.
            var goMainMenuPanel = FindObjectOfType<MainMenuPanel>();
            if(null != goMainMenuPanel)
            {
                var transSelectHeroBtn = goMainMenuPanel.transform.FindChild("Widget/Bottom/togSelectHero");
                if(null != transSelectHeroBtn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transSelectHeroBtn) as Transform;
                    trans.parent = transSelectHeroBtn.parent;
                    trans.localPosition = transSelectHeroBtn.localPosition;
                    trans.localScale = transSelectHeroBtn.localScale;
                    
                    //NewbieGuideUI有占位，可以挂挂点
                    transSelectHeroBtn.parent = listNewbieGuideUI[16].transform;
                    transSelectHeroBtn.localPosition = trans.localPosition + trans.parent.localPosition;
                    transSelectHeroBtn.localScale = trans.localScale;
                    transSelectHeroBtn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[16].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transSelectHeroBtn.localPosition.x + sprFinger.localSize.x / 2, transSelectHeroBtn.localPosition.y - sprFinger.localSize.y / 2, transSelectHeroBtn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transSelectHeroBtn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 17)
        {
            // Step 17 moves the H_1007 card like step 4, but it does not turn on the in-use marker
            // of the copy.
            var goSelectHeroPanel = FindObjectOfType<SelectHeroPanel>();
            if(null != goSelectHeroPanel)
            {
                var transH_1007Btn = goSelectHeroPanel.transform.FindChild("Widget/Right/SelectHeroScrollView/Grid/H_1007");
                if(null != transH_1007Btn)
                {
                    //NewbieGuideUI没有占位，只有复制出来的才能进入panel
                    var trans = GameObject.Instantiate(transH_1007Btn) as Transform;
                    trans.parent = transH_1007Btn.parent;
                    trans.localPosition = transH_1007Btn.localPosition;

                    var table = transH_1007Btn.parent.GetComponent<UITable>();
                    if(null != table)
                    {
                        table.repositionNow = true;
                    }
                    //NewbieGuideUI有占位，可以挂挂点
                    transH_1007Btn.parent = listNewbieGuideUI[17].transform;
                    // Fixed overlay position, lower than the (-325, 143, 0) used for H_1002 and
                    // H_1003.
                    transH_1007Btn.localPosition = new Vector3(-325f, -102f, 0f);
                    transH_1007Btn.gameObject.SetActive(false);
                    
                    var headerSelectEffTrans = listNewbieGuideUI[17].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        headerSelectEffTrans.localPosition = new Vector3(transH_1007Btn.localPosition.x + sprFinger.localSize.x / 2, transH_1007Btn.localPosition.y - sprFinger.localSize.y / 2, transH_1007Btn.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }   

                    transH_1007Btn.gameObject.SetActive(true);
                }

            }
        }
        else if(nIndex == 18)
        {
            // Step 18 changes the H_1007 card still found in the grid: it hides the name plate and
            // shows Buy and Demo. It then puts the grid layout and scroll position back before the
            // overlay card is handled. With no hero panel, or no such card in its grid, only the
            // overlay card is handled.
            var goSelectHeroPanel = FindObjectOfType<SelectHeroPanel>();
            // With no open SelectHeroPanel this is null, and the grid block below is skipped.
            var transH_1007Btn = null != goSelectHeroPanel ? goSelectHeroPanel.transform.FindChild("Widget/Right/SelectHeroScrollView/Grid/H_1007") : null;

            if(null != transH_1007Btn)
            {
                var nameBg = transH_1007Btn.FindChild("imgNameBg");
                if( null != nameBg)
                {
                    nameBg.gameObject.SetActive(false);
                }

                var btnBuyTrans = transH_1007Btn.FindChild("btnBuy");
                if( null != btnBuyTrans)
                {
                    btnBuyTrans.gameObject.SetActive(true);
                }

                var btnDemoTrans = transH_1007Btn.FindChild("btnDemo");
                if( null != btnDemoTrans)
                {
                    btnDemoTrans.gameObject.SetActive(true);
                }

                // 主界面 grid 要重重刷新下这个table
                var gridTable = transH_1007Btn.parent.GetComponent<UITable>();
                if(null != gridTable)
                {
                    gridTable.Reposition();
                }

                // 主界面 scrollbar 拉到最下面
                var scrollbar = transH_1007Btn.parent.parent.parent.FindChild("Scrollbar").GetComponent<UIScrollBar>();
                if(null != scrollbar)
                {
                    scrollbar.value = 1;
                }

                // The scroll view is the grid's parent. It is updated after the scrollbar value is
                // set.
                var scrollview = transH_1007Btn.parent.parent.GetComponent<UIScrollView>();

                if(null != scrollview)
                {
                    scrollview.UpdatePosition();
                }
            }

            //NewbieGuideUI有占位，可以挂挂点
            var transH1007 = listNewbieGuideUI[17].transform.FindChild("H_1007");
            if(null != transH1007)
            {
                // The card that step 17 moved into overlay 17 moves on to overlay 18. Setting
                // parent keeps its world position, then the local position is replaced. If step 17
                // never ran, nothing is moved.
                transH1007.parent = listNewbieGuideUI[18].transform;
                transH1007.localPosition = new Vector3(-325f, -45f, 0f);
                // Every child of the card is hidden, and the count is read once before the loop.
                // Only the Demo button is shown again below, so the card shows that button alone.
                for(int i = 0, count = transH1007.childCount; i < count; ++ i)
                {
                    var child = transH1007.GetChild(i);
                    child.gameObject.SetActive(false);
                }


                // The finger and the Demo button depend on this child; without it the card stays
                // with all children hidden.
                var demoButtonTrans = transH1007.transform.FindChild("btnDemo");
                if(null != demoButtonTrans)
                {
                    var headerSelectEffTrans = listNewbieGuideUI[18].transform.FindChild("sprFinger");
                    if( null != headerSelectEffTrans)
                    {
                        var sprFinger = headerSelectEffTrans.GetComponent<UISprite>();

                        // The finger is placed from the card's position, not the Demo button's,
                        // and 100 units lower than the usual formula. With the card at (-325, -45,
                        // 0) and a 60 by 60 finger this gives (-295, -175, 0).
                        headerSelectEffTrans.localPosition = new Vector3(transH1007.localPosition.x + sprFinger.localSize.x / 2, transH1007.localPosition.y - sprFinger.localSize.y / 2 - 100, transH1007.localPosition.z);
                        
                        DOTween.To((float value) =>
                        {
                            sprFinger.spriteName = value > 0.5f ? "newbieguide_finger_1" : "newbieguide_finger_2";
                        }, 1f, 0f, 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
                    }  

                    // The Demo button is shown after the finger is set up. The card object itself
                    // was never deactivated in this step.
                    demoButtonTrans.gameObject.SetActive(true);
                }
            }
            

            // Runs on every call for step 18, even when no card was found or moved.
            UserInfoMgr.Instance().SetNewbieGuideUIStepNeedShow(6, false);
        }

    }

}
