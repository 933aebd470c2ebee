/*
 * Plays an intro of stacked pages that the player clicks through, each click fading out the
 * current page, and hands over to the main scene at the end or on skip. Awake sizes the per-page
 * tween state to goCutScenesList once. OnEnable fills the localized texts, fades the start
 * backdrop and binds the clicks, and OnDisable unbinds them. CutScenesPanelMgr._bAlpha decides
 * whether the backdrop fade reports completion.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class CutScenesPanel : BaseWindow
{
	public UIPanel panel;

	public UITexture textureStartBg;

	public UIButton btnSkip;
	
	public List<GameObject> goCutScenesList = new List<GameObject>();
	
	/// <summary>
	/// Index of the page now on top; only a finished fade advances it.
	/// </summary>
	private int _nCurrIndex = 0;
	
	private bool _bInitListener = false;
	
	private List<EventDelegate> _edClickCutScenesList = new List<EventDelegate>();
	/// <summary>
	/// These lists hold one entry per page, filled in InitData, so they must match
	/// goCutScenesList's count.
	/// </summary>
	private List<bool> _bTweenPlayList = new List<bool>();
	
	private List<Tweener> _tweenerList = new List<Tweener>();

	public UILabel labCutScenes1;
	public UILabel[] labCutScenes2;
	public UISprite[] imgCutScenes2;
	public UILabel[] labCutScenes3;
	public UILabel labCutScenes4;

	void Awake()
	{
		InitData();

		ISingleton<SoundManager>.Instance().PlayBackgroundAudio("music_start_anim", false);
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

	private void InitUI()
	{
		labCutScenes1.text = ISingleton<LocalizationMgr>.Instance().GetString("CutScenes_Text1");

		// Keys are made by appending the index, CutScenes_Text21 to CutScenes_Text23, so
		// labCutScenes2 needs three entries; the loop below needs five in labCutScenes3.
		for(int i = 1; i <= 3; ++i)
		{
			string str = "CutScenes_Text2" + i;
			labCutScenes2[i-1].text = ISingleton<LocalizationMgr>.Instance().GetString(str);
		}

		imgCutScenes2[0].spriteName = ISingleton<LocalizationMgr>.Instance().GetString("CutScenes_img1");
		imgCutScenes2[1].spriteName = ISingleton<LocalizationMgr>.Instance().GetString("CutScenes_img2");

		for(int i = 1; i <= 5; ++i)
		{
			string str = "CutScenes_Text3" + i;
			labCutScenes3[i-1].text = ISingleton<LocalizationMgr>.Instance().GetString(str);
		}

		labCutScenes4.text = ISingleton<LocalizationMgr>.Instance().GetString("CutScenes_Text4");

		// Both branches fade the backdrop alpha from 1 to 0 over one second; only this one runs
		// animCompleteCallback when done.
		if(ISingleton<CutScenesPanelMgr>.Instance()._bAlpha)
		{
			DOTween.To(alpha =>
			{
				textureStartBg.color = new Color(0.0f, 0.0f, 0.0f, alpha);
			}, 1.0f, 0.0f, 1.0f)
			.OnComplete(()=>
			        {
				if(ISingleton<CutScenesPanelMgr>.Instance().animCompleteCallback != null)
				{
					ISingleton<CutScenesPanelMgr>.Instance().animCompleteCallback();
				}
			});
		}
		else
		{
			DOTween.To(alpha =>
			{
				textureStartBg.color = new Color(0.0f, 0.0f, 0.0f, alpha);
			}, 1.0f, 0.0f, 1.0f);
		}
	}
	
	private void InitData()
	{
		_nCurrIndex = 0;
		
		_tweenerList.Clear();
		for(int i = 0; i < goCutScenesList.Count; ++i)
		{
			_tweenerList.Add(null);
		}
		
		_bTweenPlayList.Clear();
		for(int i = 0; i < goCutScenesList.Count; ++i)
		{
			_bTweenPlayList.Add(false);
		}
	}
	
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		
		for(int i = 0; i < goCutScenesList.Count; ++i)
		{
			UIEventListener.Get(goCutScenesList[i]).onClick = onClickCutScenes;
		}
	
		UtilityFunction.AddButtonClickListener(btnSkip, onClickSkip);
	}
	
	private void RemoveListener()
	{
		if(!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		
		for(int i = 0; i < goCutScenesList.Count; ++i)
		{
			UIEventListener.Get(goCutScenesList[i]).onClick = null;
		}
		
		UtilityFunction.RemoveButtonClickListener(btnSkip);
	}
	
	private void onClickCutScenes(GameObject go)
	{
		if(_nCurrIndex < goCutScenesList.Count-1)
		{
			// A second click during a fade finishes it at once: Complete runs OnComplete, which
			// hides the page and advances the index, and no new fade starts.
			if(_bTweenPlayList[_nCurrIndex])
			{
				if(_tweenerList[_nCurrIndex] != null)
				{
					_tweenerList[_nCurrIndex].Complete();
				}
				//播完
				return;
			}
			
			_bTweenPlayList[_nCurrIndex] = true;
			
			// The lambdas read _nCurrIndex when they run, which holds because the index moves only
			// in OnComplete. With four pages, pages 0 to 2 fade and page 3 takes the last branch.
			_tweenerList[_nCurrIndex] = DOTween.To(alpha =>
			{
				goCutScenesList[_nCurrIndex].GetComponent<UIWidget>().alpha = alpha;
			}, 1.0f, 0.0f, 1.0f).OnComplete(
				()=>
				{
					_bTweenPlayList[_nCurrIndex] = false;
					goCutScenesList[_nCurrIndex].gameObject.SetActive(false);
					
					++_nCurrIndex;
				});
		}
		else if(_nCurrIndex == goCutScenesList.Count-1)
		{
			//最后一个
			goCutScenesList[_nCurrIndex].gameObject.SetActive(false);

			// The last page gets no fade; this window closes once the main scene's animation ends.
			ISingleton<MainScenePanelMgr>.Instance().ShowMainScenePanelWithAlphaAnim(()=>
			{
				ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_CUTSCENES_PANEL);
			});
		}
	
	}

	private void onClickSkip(GameObject go)
	{
		ISingleton<MainScenePanelMgr>.Instance().ShowMainScenePanelWithAlphaAnim(()=>
		{
			ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_CUTSCENES_PANEL);
		});

		// The skip is recorded after the transition starts.
		SDKController.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickSkipCutScenes,string.Empty);
	}
}
