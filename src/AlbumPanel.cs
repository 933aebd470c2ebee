/*
 * Shows the album book one album per page, building 9-, 12- or 18-piece layouts from the album
 * config. Each layout is filled from the player's unlock state with that album's atlas from
 * listAtlas. Page buttons and horizontal swipes rebuild the page and wrap at both ends. It also
 * offers an ad button through TGSDK: when the ad-complete event arrives, a random album piece is
 * drawn and shown in the reward panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AlbumPanel : BaseWindow
{
    const string AlbumAdSceneId = "YOUR_TGSDK_AD_SCENE_ID";

    public GameObject goGrid;
    public GameObject goItem9;
    public GameObject goItem12;
    public GameObject goBookEffect;
    public UIButton btnNext;
    public UIButton btnPrevious;
    public UIButton btnSlide;
    public UIButton btnAd;
    public UILabel labPage;

    /// <summary>
    /// Indexed by album number minus one, so it needs one atlas for every album the config reports.
    /// </summary>
    public List<UIAtlas> listAtlas;

    public UIWidget widgetAlphaAnimContainer;
    public GameObject goMask;

    bool _bInitListener;
    int _nCurrPage = 1; //当前页
    int _nMaxPage = 1; //总页数
    /// <summary>
    /// With one album per page, _nMaxPage equals the album count.
    /// </summary>
    int _nPageSize = 1; //一页要显示多少个

    //按住画册是否上下左右滑动
    Vector2 _v2SlideStart = Vector2.zero;
    Vector2 _v2SlideEnd = Vector2.zero;

    void Awake()
    {
        InitData();
    }

    void OnEnable()
    {
        AddListener();
        InitUI();
    }

    void Start()
    {
        // The button is re-enabled only here, so after it is clicked it stays disabled while this
        // instance is alive.
        btnAd.isEnabled = true;
        if (Together.TGSDK.CouldShowAd(AlbumAdSceneId) == true)
        {
            btnAd.gameObject.SetActive(true);

        }
        else
        {
            btnAd.gameObject.SetActive(false);

        }

        // The ad scene is shown only when the SDK controller has ads enabled; the button
        // visibility above is decided by CouldShowAd alone.
        if (SDKController.GetSingleton().bEnableYomobAd)
        {
            ISingleton<TGSDKManager>.Instance().ShowAdScene(AlbumAdSceneId);
        }
    }

    void OnDisable()
    {
        RemoveListener();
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
        UtilityFunction.AddButtonClickListener(btnAd, OnClickBtnAd, "effect_click_btn");
        UIEventListener.Get(btnSlide.gameObject).onDragStart += OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlide.gameObject).onDragEnd += OnClickBtnSlideDragEnd;


        Messenger.AddListener(OnBackMainScene, UIEventType.EN_UI_BACK_MAINSCENE);
        Messenger.AddListener(OnAdShowComplete, SystemEventType.EN_ON_AD_SHOW_COMPLETE);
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
        UtilityFunction.RemoveButtonClickListener(btnAd);
        UIEventListener.Get(btnSlide.gameObject).onDragStart -= OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlide.gameObject).onDragEnd -= OnClickBtnSlideDragEnd;

        Messenger.RemoveListener(OnBackMainScene, UIEventType.EN_UI_BACK_MAINSCENE);
        Messenger.RemoveListener(OnAdShowComplete, SystemEventType.EN_ON_AD_SHOW_COMPLETE);
    }

    void InitUI()
    {
        // The page is rebuilt from scratch on every enable and every page change.
        NGUITools.DestroyChildren(goGrid.transform);
        for (int i = 1; i <= _nPageSize; i++)
        {
            // With a page size of 1, the album number equals the current page number.
            int nIndex = (_nCurrPage - 1) * _nPageSize + i;
            int nPiece = ISingleton<AlbumConfigMgr>.Instance().GetAlbumPiece(nIndex);
            // Only 9, 12 and 18 pieces are handled. Any other piece count leaves the page empty.
            if (nPiece == 9)
            {
                GameObject go = NGUITools.AddChild(goGrid, goItem9);
                if (go != null)
                {
                    AlbumItem9 script = go.GetComponent<AlbumItem9>();
                    if (script != null)
                    {
                        script.SetData(nIndex, listAtlas[nIndex - 1]);
                    }
                }
            }
            else if(nPiece == 12)
            {
                GameObject go = NGUITools.AddChild(goGrid, goItem12);
                if (go != null)
                {
                    AlbumItem12 script = go.GetComponent<AlbumItem12>();
                    if (script != null)
                    {
                        script.SetData(nIndex, listAtlas[nIndex - 1]);
                    }
                }
            }
            else if (nPiece == 18)
            {
                // An 18-piece album uses two 9-slot items: the first with pieces 1 to 9 and the
                // second marked as the right half with pieces 10 to 18.
                for (int j = 1;j<=2;j++)
                {
                    GameObject go = NGUITools.AddChild(goGrid, goItem9);
                    if (go != null)
                    {
                        AlbumItem9 script = go.GetComponent<AlbumItem9>();
                        if (script != null)
                        {
                            script.SetRightAlbum(j == 1 ? false:true);
                            script.SetData(nIndex, listAtlas[nIndex - 1]);
                        }
                    }
                }
            }
        }
        UIGrid grid = goGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
        // Shows a label such as "2/5" for page 2 of 5 albums.
        labPage.text = _nCurrPage + "/" + _nMaxPage;

    }
    
    void InitData()
    {
        // Computed once in Awake, so albums added to the config later are not counted until a new
        // panel is created.
        _nMaxPage = Mathf.CeilToInt((float)ISingleton<AlbumConfigMgr>.Instance().GetAlbumCount() / _nPageSize);
    }

    void OnClickBtnBack()
    {
        ISingleton<MainScenePanelMgr>.Instance().ShowMainScenePanel();
    }

    void OnClickBtnNext(GameObject go)
    {
        _nCurrPage++;
        // Going past the last album wraps to the first one.
        if (_nCurrPage > _nMaxPage)
        {
            _nCurrPage = 1;
        }
        InitUI();
        // Toggling the effect replays it, and the Y rotation picks the forward or the mirrored
        // backward turn.
        goBookEffect.SetActive(false);
        goBookEffect.SetActive(true);
        goBookEffect.transform.localEulerAngles = new Vector3(0f,0f,0f);

    }

    void OnClickBtnPrevious(GameObject go)
    {
        _nCurrPage--;
        if (_nCurrPage < 1)
        {
            _nCurrPage = _nMaxPage;
        }
        InitUI();
        goBookEffect.SetActive(false);
        goBookEffect.SetActive(true);
        goBookEffect.transform.localEulerAngles = new Vector3(0f, 180f, 0f);

    }

    void OnClickBtnSlideDragStart(GameObject go)
    {
        _v2SlideStart = Input.mousePosition;
    }

    void OnClickBtnSlideDragEnd(GameObject go)
    {
        _v2SlideEnd = Input.mousePosition;
        Vector2 v2 = _v2SlideEnd - _v2SlideStart;
        // A rightward drag goes back a page, and a leftward drag goes forward. Null is passed
        // because the page handlers ignore their argument.
        if(v2.x > 0)
        {
            OnClickBtnPrevious(null);
        }
        else if(v2.x < 0)
        {
            OnClickBtnNext(null);
        }
    }
    void BookCloseAnimStart()
    {
        goMask.SetActive(true);
        UIParticleSystemControl script = GetComponent<UIParticleSystemControl>();
        if (script != null)
        {
            script.CloseAllUIParticle();

        }
        // Fades the container from fully visible to transparent in 0.5 seconds.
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
        ISingleton<MainScenePanelMgr>.Instance().ShowMainScenePanelWithAlphaAnimWithBook(null);
        BookCloseAnimStart();
    }

    void OnClickBtnAd(GameObject go)
    {
        // Disabled before the ad is requested, so repeated clicks cannot request it twice.
        btnAd.isEnabled = false;

        if (SDKController.GetSingleton().bEnableYomobAd)
        {
            ISingleton<TGSDKManager>.Instance().ShowAd(AlbumAdSceneId);
        }
    }

    /// <summary>
    /// A reward entry is made only when GetRandomAlbum returns both an album number and a piece
    /// number above 0. It is sent as one album item whose parameter is "album,piece", for example
    /// "2,5".
    /// </summary>
    void OnAdShowComplete()
    {
        int nRandomIndex = 0, nRandomPiece = 0;

        ISingleton<UserInfoMgr>.Instance().GetRandomAlbum(out nRandomIndex, out nRandomPiece);
        List<GetInfo> infos = new List<GetInfo>();
        if (nRandomIndex > 0 && nRandomPiece > 0)
        {
            GetInfo info = new GetInfo();
            info.nNum = 1;
            info.eType = GetPropType.kAlbum;
            info.strParam = nRandomIndex + "," + nRandomPiece;
            infos.Add(info);
            if (infos.Count > 0)
            {
                ISingleton<GetPanelMgr>.Instance().ShowGetPanel(infos);
            }
        }




    }
}
