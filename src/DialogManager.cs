/*
 * A singleton that clones one dialog template under a caller-given parent and keeps each clone in
 * a list, so dialogs can be destroyed singly or all at once. Both creators return null until
 * DownLoadCallBack has stored a template.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogManager : ISingleton<DialogManager>
{
	/// <summary>
	/// Stays null until DownLoadCallBack gets a non-null object with a succeeded result; later
	/// successful calls replace it.
	/// </summary>
	Object dialogTempalte_;
	List<SimpleDialog> dialogList_ = new List<SimpleDialog>();

	public SimpleDialog CreateNormalDialog(Transform root, DialogType etype)
	{
		if (dialogTempalte_ == null)
		{
			return null;
		}
		GameObject goDialog = GameObject.Instantiate(dialogTempalte_) as GameObject;
		goDialog.transform.parent = root;
		goDialog.transform.localScale = Vector3.one;
		goDialog.transform.localEulerAngles = Vector3.zero;
		Vector3 localPos = root.localPosition;
		// Each new dialog sits further along negative z. With root z 0 and two dialogs already
		// listed, this one gets -(0 + 3 × 100) = -300; CreateSimpleDialog uses steps of 10, which
		// would give -30.
		goDialog.transform.localPosition = new Vector3(localPos.x, localPos.y, -(localPos.z + (dialogList_.Count + 1) * 100));
		SimpleDialog dialog = goDialog.GetComponent<SimpleDialog>();
		dialog.DestoryOnClick(true);
		dialogList_.Add(dialog);
		return dialog;
	}

	public SimpleDialog CreateSimpleDialog(Transform root)
	{
		if (dialogTempalte_ == null)
		{
			return null;
		}
		GameObject goDialog = GameObject.Instantiate(dialogTempalte_) as GameObject;
		goDialog.transform.parent = root;
		goDialog.transform.localScale = Vector3.one;
		goDialog.transform.localEulerAngles = Vector3.zero;
		Vector3 localPos = root.localPosition;
		goDialog.transform.localPosition = new Vector3(localPos.x, localPos.y, -(localPos.z + (dialogList_.Count + 1) * 10));
		SimpleDialog dialog = goDialog.GetComponent<SimpleDialog>();
		dialogList_.Add(dialog);
		return dialog;
	}

	public void DownLoadCallBack(Object obj, DownLoadResult result)
	{
		if (obj != null && DownLoadResult.DRT_SUCCEED == result)
		{
			dialogTempalte_ = obj;
		}
	}


	public void DestoryDialog(SimpleDialog dialog, float time = 0)
	{
		if (dialog == null)
		{
			return;
		}
		// Only dialogs created here are destroyed; Destroy waits time seconds, but the dialog
		// leaves the list at once.
		if (dialogList_.Contains(dialog))
		{
			GameObject.Destroy(dialog.gameObject, time);
			dialogList_.Remove(dialog);
		}
	}

	public void DestoryAllDialog()
	{
		if (dialogList_ != null)
		{
			foreach (SimpleDialog dialog in dialogList_)
			{
				// DestroyImmediate removes every dialog in this same frame, unlike DestoryDialog's
				// delayed Destroy.
				GameObject.DestroyImmediate(dialog.gameObject);
			}
		}
		dialogList_.Clear();
	}
}
