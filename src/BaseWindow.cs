/*
 * A MonoBehaviour base for UI panels that moves the panel along z, sets its UIPanel depth, and
 * shows, hides or destroys its own GameObject. The open and close effects are chosen by the two
 * WindowTweenType fields and run by PlayTween. Hiding and destroying happen in the close tween's
 * completion callback, so the window stays on screen until the effect ends. It also offers
 * TweenScale grow and shrink effects and a coroutine that plays a legacy Animation clip. Each of
 * these ends in a virtual hook that subclasses can override.
 */
using System.Collections;
using UnityEngine;
using System;
using DG.Tweening;

public enum WindowTweenType
{
    kNone,                  //无动画
    kFadeInAndMoveDown,     //淡入面板下移
    kFadeOutAndMoveUp,      //淡出面板上浮
    kZoomIn,                //缩小展开
    kZoomOut,               //放大收缩
}

/// <summary>
///所有UI面板的脚本都要继承这个类
/// </summary>
public class BaseWindow : MonoBehaviour
{

    #region variable
    public UIWindowID windowID_;
    /// <summary>
    /// ShowWindow(true) passes openWindowTweenType to PlayTween, and ShowWindow(false) and
    /// DestroyWindow pass closeWindowTweenType.
    /// </summary>
    public WindowTweenType openWindowTweenType;
    public WindowTweenType closeWindowTweenType;

    /// <summary>
    /// Optional object that is hidden while a TweenStart or TweenEnd scale tween runs; only the
    /// TweenStart path shows it again, through OnTweenStartCallBack.
    /// </summary>
    public GameObject BeiYing_;
    /// <summary>
    /// Must hold a clip named "UI_Open"; AnimationStart does nothing while this is unset.
    /// </summary>
    public Animation UIOpenAnimationObject;
    #endregion

    #region function
    public void SetZlayer(int zLayer)
    {
        // Only z carries the layer, because x and y are reset to 0, so any x or y offset on this
        // object is lost.
        this.gameObject.transform.localPosition = new Vector3(0, 0, zLayer);
    }

    public void SetDepth(int dep)
    {
        // Assumes a UIPanel on this same GameObject.
        this.gameObject.GetComponent<UIPanel>().depth = dep;
    }

    public void ShowWindow(bool bShow, bool bPlayTween = true)
    {
        if (bShow)
        {
            // Activation comes first so the open tween plays on a visible object; the open tween
            // gets no callback.
            this.gameObject.SetActive(true);
            if (bPlayTween)
            {
                PlayTween(openWindowTweenType, null);
            }
        }
        else
        {
            if (bPlayTween)
            {
                // Deactivation waits for the close tween's OnComplete, so the window stays visible
                // while it fades or shrinks; kNone and unknown types run the callback at once.
                PlayTween(closeWindowTweenType, new Action(() =>
                   {
                       this.gameObject.SetActive(false);
                   }));
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    public void DestroyWindow(bool bPlayTween = true)
    {
        if (bPlayTween)
        {
            // As with hiding, destruction is deferred until the close tween's OnComplete fires.
            PlayTween(closeWindowTweenType, new Action(() =>
               {
                   GameObject.Destroy(this.gameObject);
               }));
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
    }

	public void TweenStart()
	{
		if (BeiYing_ != null)
		{
			BeiYing_.SetActive(false);
		}
		// Each call adds another TweenScale component, which removes itself when it finishes, so
		// repeated calls do not stack tweens on the same object.
		TweenScale tween = this.gameObject.AddComponent<TweenScale>();
		// Grows from nothing to full size over 0.3 s.
		tween.from = new Vector3(0, 0, 0);
		tween.to = new Vector3(1.0f, 1.0f, 1.0f);
		tween.duration = 0.3f;
		tween.enabled = true;
		// Both delegates run when the tween finishes: first the virtual hook, then the tween
		// component is destroyed.
		EventDelegate.Add(tween.onFinished, OnTweenStartCallBack);
		EventDelegate.Add(tween.onFinished, () => { GameObject.Destroy(tween); });
	}

	/// <summary>
	/// The base version only shows BeiYing_ again, so an override that skips the base call leaves
	/// it hidden.
	/// </summary>
	public virtual void OnTweenStartCallBack()
	{
		if (BeiYing_ != null)
		{
			BeiYing_.SetActive(true);
		}
	}

	public void TweenEnd()
	{
		if (BeiYing_ != null)
		{
			BeiYing_.SetActive(false);
		}
		TweenScale tween = this.gameObject.AddComponent<TweenScale>();
		// Mirror of TweenStart: shrinks from full size to zero over 0.3 s.
		tween.from = new Vector3(1.0f, 1.0f, 1.0f);
		tween.to = new Vector3(0, 0, 0);
		tween.duration = 0.3f;
		tween.enabled = true;
		tween.eventReceiver = this.gameObject;
		// The base end hook is empty, so BeiYing_ stays hidden after this tween unless a subclass
		// shows it.
		EventDelegate.Add(tween.onFinished, OnTweenEndCallBack);
		EventDelegate.Add(tween.onFinished, () => { GameObject.Destroy(tween); });
	}

	public virtual void OnTweenEndCallBack()
	{

	}
    #endregion

    #region Animation
    public void AnimationStart(bool useTimeScale)
    {
        if (UIOpenAnimationObject != null)
        {
            // Needs this component enabled and its object active to start the coroutine;
            // OnAnimationStartCallBack runs when the clip ends.
            StartCoroutine(Play(UIOpenAnimationObject, "UI_Open", useTimeScale, OnAnimationStartCallBack));
        }
    }

    /// <summary>
    /// When useTimeScale is false, the clip is stepped manually with real time, so it still plays
    /// while Time.timeScale is 0; otherwise onComplete runs after the clip's length in scaled time.
    /// </summary>
    IEnumerator Play(Animation animation, string clipName, bool useTimeScale, Action onComplete)
    {
        if (!useTimeScale)
        {
            AnimationState _currState = animation[clipName];
            bool isPlaying = true;
            float _progressTime = 0.0f;
            float _timeAtLastFrame = 0.0f;
            float _timeAtCurrentFrame = 0.0f;
            float deltaTime = 0.0f;

            animation.Play(clipName);
            // Real time is read here and then on every frame, so each step advances by wall-clock
            // time whatever Time.timeScale is.
            _timeAtLastFrame = Time.realtimeSinceStartup;
            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;
                _progressTime += deltaTime;
                // For a 0.5 s clip, 0.2 s of real time gives normalizedTime 0.4, and Sample()
                // poses the object at that point.
                _currState.normalizedTime = _progressTime / _currState.length;
                animation.Sample();

                // A non-looping clip ends once progress reaches its length; a looping clip
                // restarts from 0, so this loop never exits and onComplete is never reached.
                if (_progressTime >= _currState.length)
                {
                    if (_currState.wrapMode != WrapMode.Loop)
                    {
                        isPlaying = false;
                    }
                    else
                    {
                        _progressTime = 0.0f;
                    }
                }

                // WaitForEndOfFrame resumes every rendered frame even while timeScale is 0.
                yield return new WaitForEndOfFrame();
            }

            yield return null;

            if (onComplete != null)
            {
                onComplete();
            }
        }
        else
        {
            animation.Play(clipName);
            // WaitForSeconds counts scaled time, so with Time.timeScale at 0 this branch waits
            // indefinitely.
            yield return new WaitForSeconds(animation[clipName].length);

            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    /// <summary>
    /// Empty hook that subclasses override to react once the "UI_Open" clip has finished.
    /// </summary>
    public virtual void OnAnimationStartCallBack()
    {

    }
    #endregion

    /// <summary>
    /// 执行动画
    /// </summary>
    /// <param name="type">动画类型</param>
    /// <param name="callback">动画完成的回调</param>
    private void PlayTween(WindowTweenType type, Action callback)
    {
        // Each case either runs the callback immediately or attaches it to a tween's OnComplete;
        // SetUpdate(true) lets those tweens run on unscaled time.
        switch (type)
        {
            case WindowTweenType.kNone:
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
                break;
            case WindowTweenType.kFadeInAndMoveDown:
                {
                    UIPanel panel = gameObject.GetComponent<UIPanel>();
                    // Looks up a child named "Widget"; when it or the panel is absent, no tween is
                    // created.
                    Transform mWidget = transform.FindChild("Widget");
                    if (panel != null && mWidget != null)
                    {
                        Vector3 originPos = mWidget.localPosition;
                        // The widget jumps 100 units up and then slides back to its original y.
                        // For example, an origin y of 20 goes to 120 and returns to 20 over 0.5 s.
                        mWidget.localPosition = new Vector3(originPos.x, originPos.y + 100, originPos.z);

                        mWidget.DOLocalMoveY(mWidget.localPosition.y - 100, 0.5f).SetUpdate(true);
                        // The callback fires when this 0.3 s fade ends, while the 0.5 s move still
                        // has 0.2 s left to run.
                        DOTween.To((float alpha) =>
                        {
                            panel.alpha = alpha;
                        }, 0, 1, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            if (callback != null)
                            {
                                callback();
                            }
                        }).SetUpdate(true);
                    }
                }
                break;
            case WindowTweenType.kFadeOutAndMoveUp:
                {
                    UIPanel panel = gameObject.GetComponent<UIPanel>();
                    Transform mWidget = transform.FindChild("Widget");
                    if (panel != null && mWidget != null)
                    {
                        Vector3 originPos = mWidget.localPosition;
                        // This 0.5 s rise is stopped by DOKill when the 0.3 s fade completes, so
                        // it never covers the full 100 units.
                        mWidget.DOLocalMoveY(mWidget.localPosition.y + 100, 0.5f).SetUpdate(true);
                        DOTween.To((float alpha) =>
                        {
                            panel.alpha = alpha;
                        }, 1, 0, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            // Once faded out the widget goes back where it was, so the next
                            // fade-in starts from there.
                            mWidget.DOKill();
                            mWidget.localPosition = originPos;
                            if (callback != null)
                            {
                                callback();
                            }
                        }).SetUpdate(true);
                    }
                }
                break;
            case WindowTweenType.kZoomIn:
                {
                    Transform Widget = transform.FindChild("Widget");
                    if (Widget != null)
                    {
                        // The current scale becomes the target, so the widget's resting scale must
                        // already be set; OutBack overshoots slightly before settling.
                        Vector3 scale = Widget.localScale;
                        Widget.localScale = Vector3.zero;
                        Widget.DOScale(scale, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
                        {
                            if (callback != null)
                            {
                                callback();
                            }
                        }).SetUpdate(true);
                    }
                }
                break;
            case WindowTweenType.kZoomOut:
                {
                    Transform Widget = transform.FindChild("Widget");
                    if (Widget != null)
                    {
                        // Once zoomed out the widget gets its scale back, so kZoomIn on a reused
                        // window reads that and not zero as its target scale.
                        Vector3 scale = Widget.localScale;
                        // InBack pulls outward slightly before shrinking to zero.
                        Widget.DOScale(0, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
                        {
                            Widget.localScale = scale;
                            if (callback != null)
                            {
                                callback();
                            }
                        }).SetUpdate(true);
                    }
                }
                break;
            // Any other value behaves like kNone.
            default:
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
                break;
        }
    }
}
