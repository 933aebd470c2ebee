/*
 * Drives the settings window: it mirrors the sound manager's music and effect state into two
 * toggles and two sliders, and writes user changes back. Awake builds the event delegates and
 * loads the current values. Each OnEnable fills the localized labels and attaches listeners.
 * OnDisable detaches them, and a flag keeps attach and detach paired. The toggles are inverted, so
 * a ticked toggle means that sound is off. Moving a slider also switches its sound back on.
 * Closing the window saves the volumes before it asks the window manager to close.
 */
using UnityEngine;

public class SettingPanel : BaseWindow 
{
	public UIButton btnClose;
	public UIButton btnReset;
	
	public UIToggle togMusic;
	public UIToggle togEffect;
	
	public UISlider sliderMusic;
	public UISlider sliderEffect;
		
	/// <summary>
	/// Delegates are created once in Awake, so the same instances can be passed to
	/// EventDelegate.Remove in RemoveListener.
	/// </summary>
	private EventDelegate _edClickMusic;
	private EventDelegate _edClickEffect;
	private EventDelegate _edClickClose;
	
	private EventDelegate _edSliderMusicChange;
	private EventDelegate _edSliderEffectChange;
	
	/// <summary>
	/// True while listeners are attached, so repeated OnEnable or OnDisable calls never add or
	/// remove a handler twice.
	/// </summary>
	private bool _bInitListener = false;
	
	/// <summary>
	/// Set just before the slider is given its value in code. The next onChange callback then only
	/// stores the volume and does not switch music on.
	/// </summary>
	private bool _bInitSliderMusicValue = false;
	private bool _bInitSliderEffectValue = false;
	
	public UILabel labTitle;
	public UILabel labBtnReset;
	#region Base Function
	
	/// <summary>
	/// Unity调用 初始化
	/// </summary>
	private void Awake() 
	{
		InitData();
	}
	
	/// <summary>
	/// Unity调用 激活面板
	/// </summary>
	private void OnEnable()
	{
		InitUI();
		AddListener();	
	}
	
	/// <summary>
	/// Unity调用 隐藏面板
	/// </summary>
	private void OnDisable()
	{
		RemoveListener();	
	}
	
	#endregion
	
	#region Panel Function
	
	/// <summary>
	/// 初始化
	/// </summary>
	private void InitUI()
	{	
	//	字符串
        labTitle.text =  ISingleton<LocalizationMgr>.Instance().GetString("SettingPanel_Title");
        labBtnReset.text =  ISingleton<LocalizationMgr>.Instance().GetString("SettingPanel_buttonReset");
	}

	/// <summary>
	/// 初始化面板数据
	/// </summary>
	private void InitData()
	{
		_edClickMusic = new EventDelegate(OnClickMusic);
		_edClickEffect = new EventDelegate(OnClickEffect);
		_edClickClose = new EventDelegate(OnClickClose);
		
		_edSliderMusicChange = new EventDelegate(OnSliderMusicValueChange);
		_edSliderEffectChange = new EventDelegate(OnSliderEffectValueChange);
        
		// Toggle true means muted, so it holds the negation of the manager's on flag. For example,
		// music playing makes the toggle false.
		togMusic.value =  !ISingleton<SoundManager>.Instance().IsOpenBackground_;
		togEffect.value =  !ISingleton<SoundManager>.Instance().IsOpenEffect_;
		
		// The flag is raised before the assignment, so the onChange this value may cause is
		// treated as initialization rather than as a user drag.
		_bInitSliderMusicValue =  true;
		sliderMusic.value =  ISingleton<SoundManager>.Instance().GetMusicVolume();
		
		_bInitSliderEffectValue =  true;
		sliderEffect.value =  ISingleton<SoundManager>.Instance().GetEffectVolume();
	}
	
	/// <summary>
	/// 添加listener
	/// </summary>
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		
		EventDelegate.Add(togMusic.onChange, _edClickMusic);
		EventDelegate.Add(togEffect.onChange, _edClickEffect);
		EventDelegate.Add(btnClose.onClick, _edClickClose);
		
		EventDelegate.Add(sliderMusic.onChange, _edSliderMusicChange);
		EventDelegate.Add(sliderEffect.onChange, _edSliderEffectChange);

		// This handler is attached with UIEventListener rather than EventDelegate. The matching -=
		// in RemoveListener works because a new delegate on the same method and target compares
		// equal.
		UIEventListener.Get(btnReset.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickReset);
	}
	
	/// <summary>
	/// 移除listener
	/// </summary>
	private void RemoveListener()
	{
		if(!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		
		EventDelegate.Remove(togMusic.onChange, _edClickMusic);
		EventDelegate.Remove(togEffect.onChange, _edClickEffect);
		EventDelegate.Remove(btnClose.onClick, _edClickClose);
		EventDelegate.Remove(sliderMusic.onChange, _edSliderMusicChange);
		EventDelegate.Remove(sliderEffect.onChange, _edSliderEffectChange);
		UIEventListener.Get(btnReset.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickReset);
	}
	
	/// <summary>
	/// 响应播放音乐
	/// </summary>
	private void OnClickMusic()
	{
		// Negates the inverted toggle, so ticking it (true) passes false and turns music off.
		ISingleton<SoundManager>.Instance().SetBackgroundOnOrOff( !togMusic.value);
	}
	
	/// <summary>
	/// 响应播放音效
	/// </summary>
	private void OnClickEffect()
	{
		ISingleton<SoundManager>.Instance().SetEffieOnOrOff ( !togEffect.value);
	}
	
	/// <summary>
	/// 响应关闭按钮
	/// </summary>
	private void OnClickClose()
	{
        // Volumes are saved here, so slider changes made while the window was open persist only
        // when it is closed through this button.
        ISingleton<SoundManager>.Instance().SaveVolume();
		
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_SETTING_PANEL, true, true);
	}
	
	/// <summary>
	/// 响应重置
	/// </summary>
	private void OnClickReset(GameObject go)
	{
        ISingleton<UserInfoMgr>.Instance().Reset();
	}

	/// <summary>
	/// 滑动条音乐滑动处理
	/// </summary>
	private void OnSliderMusicValueChange()
	{
		// Outside the initial set, any slider move turns music back on and unticks the mute
		// toggle. If that untick raises the toggle's onChange, OnClickMusic passes !false = true,
		// which agrees.
		if(!_bInitSliderMusicValue)
		{
			ISingleton<SoundManager>.Instance().SetBackgroundOnOrOff(true);
			togMusic.value = false;
		}
		// Cleared after the first callback, so every later change counts as user input.
		_bInitSliderMusicValue = false;
		ISingleton<SoundManager>.Instance().SetMusicVolume(sliderMusic.value);
	}
		
	/// <summary>
	/// 滑动条音效滑动处理
	/// </summary>
	private void OnSliderEffectValueChange()
	{
		if(!_bInitSliderEffectValue)
		{
			ISingleton<SoundManager>.Instance().SetEffieOnOrOff(true);
			togEffect.value = false;
		}
		_bInitSliderEffectValue = false;
		ISingleton<SoundManager>.Instance().SetEffectVolume(sliderEffect.value);
	}
		
	#endregion
}
