using UnityEngine;

/// <summary>
/// The title screen's book. Opening runs while MainScenePanel moves the book onto the page and
/// ends with EN_UI_BOOK_ANIM_END; when the title comes back over the book
/// (MainScenePanelAnimType.kAlphaWithBook) it closes while the title fades in and ends with
/// EN_UI_BOOK_CLOSE_ANIM_END. It sits on an object that is active whenever the title is.
/// </summary>
public class BookController : MonoBehaviour
{
	// The open lasts as long as MainScenePanel's book tweens (0.5 s delay + 1 s), the close as
	// long as the title's fade (1 s delay + 1 s).
	private const float kOpenAnimTime = 1.5f;
	private const float kCloseAnimTime = 2f;

	void OnEnable()
	{
		if (ISingleton<MainScenePanelMgr>.Instance().type == MainScenePanelAnimType.kAlphaWithBook)
		{
			CancelInvoke();
			Invoke("OnBookCloseAnimEnd", kCloseAnimTime);
		}
	}

	public void BookOpenAnimStart()
	{
		CancelInvoke();
		Invoke("OnBookOpenAnimEnd", kOpenAnimTime);
	}

	void OnBookOpenAnimEnd()
	{
		Messenger.Broadcast(UIEventType.EN_UI_BOOK_ANIM_END);
	}

	void OnBookCloseAnimEnd()
	{
		Messenger.Broadcast(UIEventType.EN_UI_BOOK_CLOSE_ANIM_END);
	}
}
