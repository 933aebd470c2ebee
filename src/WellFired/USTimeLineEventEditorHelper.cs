using UnityEngine;

namespace WellFired
{
	/// <summary>
	/// USequencer 跨平台兼容类.
	/// 非运行环境强行引用 Group Event 无法使用, 强行使用会对 Group Event 子级产生影响, 导致 Event 引用错误.
	/// </summary>
	public class USTimeLineEventEditorHelper : MonoBehaviour
	{

	}
}
