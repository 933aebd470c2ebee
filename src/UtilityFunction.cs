/*
 * Static helpers shared across the game. They cover packing bytes into integers, fixed-width text
 * wrapping, lenient cell parsing that returns zero instead of throwing, and string splitting.
 * Others reset transforms and reparent objects, cast rays, and add NGUI tween and listener
 * extension methods. The helpers do not depend on one another, apart from a few that build on
 * TransformReset and SetParent, and the only static state is the shared encoder. The config
 * managers call StringIsNullOrEmpty on every cell before parsing it.
 */
using System;
using UnityEngine;
using System.Text;

public static class UtilityFunction
{
    //编码器
    public static UTF8Encoding encoding = new UTF8Encoding();
    /// <summary>
    /// num1 becomes the high byte, so (0x12, 0x34) gives 0x1234. A high byte of 0x80 or more gives
    /// a negative short, so (0xFF, 0xFF) gives -1.
    /// </summary>
    public static short CombineByteToShort(byte num1, byte num2)
    {
        return (short)(num1 << 8 | num2);
    }

    /// <summary>
    /// num1 fills the upper 16 bits, so (1, 2) gives 65538. A num1 of 0x8000 or more sets the sign
    /// bit and makes the result negative.
    /// </summary>
    public static int CombineUshortToInt(ushort num1, ushort num2)
    {
        return num1 << 16 | num2;
    }
    
    /// <summary>
    /// 日语等多语言显示，如果一行字数超过指定字数，截取文本显示
    /// </summary>
    public static string AutoWrapLine(string srcStr, int lineWordsNum, ref int lineCount)
    {
        // Null returns null and leaves lineCount as the caller set it.
        if (srcStr == null)
        {
            return null;
        }
        string outStr = string.Empty;
        int lineCounter = 1;

        // Counts characters, not words: a newline goes before every index that is a positive
        // multiple of lineWordsNum. For example, "abcde" with 2 becomes "ab\ncd\ne" and lineCount
        // 3. An empty string gives "" and lineCount 1, and a lineWordsNum of 0 throws
        // DivideByZeroException once the string has two characters.
        for (int i = 0; i < srcStr.Length; i++)
        {
            if (i > 0 && i % lineWordsNum == 0)
            {
                outStr += "\n";
                ++lineCounter;
            }
            outStr += srcStr[i];
        }
        lineCount = lineCounter;
        return outStr;
    }

    #region 解析数据库数据
    //int为null或者空处理
    public static int ParseNullableInt(string value)
    {
        // Whitespace-only input counts as empty. Other input is parsed with the current culture,
        // and any parse failure, overflow included, returns 0.
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            return int.Parse(value);
        }
        catch
        {
            return 0;
        }
    }

    //float为null或者空处理
    public static float ParseNullableSingle(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0.0f;

        try
        {
            // The result depends on the device culture, unlike the invariant read used by
            // BuyDiamondConfigMgr.
            return float.Parse(value);
        }
        catch
        {
            return 0.0f;
        }
    }

    public static uint ParseNullableUInt(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            return uint.Parse(value);
        }
        catch
        {
            return 0;
        }
    }

    public static ushort ParseNullableUShort(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            // Parses as int and then casts, which in an unchecked context keeps the low 16 bits.
            // So 70000 becomes 4464 and -1 becomes 65535, instead of falling back to 0.
            return (ushort)(int.Parse(value));
        }
        catch
        {
            return 0;
        }
    }

    public static byte ParseNullableByte(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return 0;

        try
        {
            // byte.Parse rejects values outside 0 to 255, so 300 falls back to 0, unlike the
            // wrapping in ParseNullableUShort.
            return byte.Parse(value);
        }
        catch
        {
            return 0;
        }
    }

    public static string PraseTrimString(string value)
    {
        if (value == null || value.Trim() == string.Empty)
            return string.Empty;

        try
        {
            return value.Trim();
        }
        catch
        {
            return string.Empty;
        }
        
    }
    #endregion

    /// <summary>
    /// 处理直接显示用户输入字符(所以屏蔽掉不在需要解析的特殊符号%、#、[num]、~[color]text[-]~ bbcode)
    /// </summary>
    public static string ProcessUserInputString(string userInput)
    {
        StringBuilder strB = new StringBuilder(userInput);
        // Each special sequence gets a leading backslash, so "50% #1" becomes "50\% \#1". A null
        // input gives an empty result, because StringBuilder starts empty for null.
        strB.Replace("%", "\\%");
        strB.Replace("#", "\\#");
        strB.Replace("~[", "\\~[");
        strB.Replace("]~", "\\]~");
        return strB.ToString();
    }

    /// <summary>
    /// 去掉字符串中的空格
    /// </summary>
    public static string RemoveNbsp(string input)
    {
        // Removes every "&nbsp;" entity, not ordinary spaces; recursion repeats until none remain,
        // including ones formed by joining the pieces left by a removal.
        if (input.Contains("&nbsp;"))
        {
            input = input.Replace("&nbsp;", string.Empty);
            return RemoveNbsp(input);
        }
        else
        {
            return input;
        }
    }
    /// <summary>
    /// 分割一个字符串，把它分成a,b的字符组
    /// </summary>
    /// <param name="value"></param>
    public static string[][] SplitStringWithSemicolonThenComma(string value)
    {
        // Splits on ';' into rows and each row on ',' into cells, so "1,2;3" gives
        // [["1","2"],["3"]]. Empty pieces are kept, so a trailing ';' adds a row holding one empty
        // string. Whitespace-only input returns null.
        if (value.Trim().Length <= 0)
        {
            return null;
        }
        char[] temp = { ';' };
        string[] Q_comParseValue = value.Split(temp);
        string[][] s_temp = new string[Q_comParseValue.GetLength(0)][];
        int index = 0;
        foreach (string item in Q_comParseValue)
        {
            char[] tmp = { ',' };
            s_temp[index] = item.Split(tmp);
            index += 1;
        }
        return s_temp;
    }

    /// <summary>
    /// 分割一个字符串，把它分成a,b的字符组
    /// </summary>
    /// <param name="value"></param>
    public static string[] SplitStringWithSomething(string value, string[] splitstr)
    {
        if (value.Trim().Length <= 0)
        {
            return null;
        }
        // Empty entries are dropped, so "a||b" split by "|" gives ["a","b"]. Whitespace-only input
        // returns null, not an empty array.
        return value.Split(splitstr, StringSplitOptions.RemoveEmptyEntries); ;
    }

    /// <summary>
    /// 分割一个字符串，把它分成多个元素,如一个字符串类似："1|2,1,1,2|3,1,1,3"以 | 进行分割得到的数组形式{"1","2,1,1,2","3,1,1,3"}
    /// </summary>
    /// <param name="value"></param>
    static public string[] SplitString(string value, char cSeparator)
    {
        if (value.Trim().Length <= 0)
        {
            return null;
        }
        char[] temp = { cSeparator };
        // Empty entries are kept here, so "a||b" with '|' gives ["a","","b"].
        return value.Split(temp);
    }

    /// <summary>
    /// 限制value的值在[min,max]
    /// </summary>
    public static T Clamp<T>(T value, T max, T min) where T : System.IComparable<T>
    {

        // Takes max before min. Both checks test the original value and the min check runs last,
        // so when max is below min, min wins: Clamp(2, 1, 3) returns 3.
        T result = value;
        if (value.CompareTo(max) > 0)
            result = max;
        if (value.CompareTo(min) < 0)
            result = min;
        return result;
    }

    /// <summary>
    /// The new() constraint limits T to types with a public parameterless constructor.
    /// </summary>
    public static void Swap<T>(ref T value1, ref T value2) where T : new()
    {
        T n = new T();
        n = value1;
        value1 = value2;
        value2 = n;
    }

    /// <summary>
    /// 根据名字查找一个GameObject的Transform
    /// </summary>
    public static Transform FindGameObjectTransformByName(Transform root, string strName)
    {
        // The true argument includes inactive objects, and the root itself is in the array, so the
        // root can match too. The first name match in that order is returned, or null if there is
        // none.
        Transform[] transforms = root.GetComponentsInChildren<Transform>(true);
        foreach (Transform transform in transforms)
        {
            if (transform.name == strName)
            {
                return transform;
            }
        }
        return null;
    }

    //TRS休整
    public static void TransformReset(Transform transform)
    {
        if (transform != null)
        {
            // The values are local, so the object sits at its parent's origin with unit scale and
            // no rotation; a null transform is ignored.
            transform.localPosition    = Vector3.zero;
            transform.localScale       = Vector3.one;
            transform.localRotation    = Quaternion.identity;
        }
    }

    public static void TransformResetSetScale(Transform transform)
    {
        if (transform != null)
        {
            transform.localPosition = Vector3.zero;
            transform.localScale = new Vector3(320,320,320);
            transform.localRotation = Quaternion.identity;
        }
    }

    //TRS休整并修改名字
    public static void TransformResetName(Transform transform, string name)
    {
        if (transform != null)
        {
            TransformReset(transform);
            transform.name = name;
        }
    }

    public static void SetParentAndReset(GameObject child, GameObject parent)
    {
        if (child == null || parent == null)
        {
            Logger.i("SetParentAndReset null : child = " + child + "parent =" + parent);
        }
        // A child with exactly this name is attached to the parent's parent instead, one level
        // higher.
        if (child.name.Equals("prefab_ui_battle_panel"))
        {
            parent = parent.transform.parent.gameObject;
        }
        // Setting transform.parent keeps the world position, so the reset must come after
        // reparenting to place the child at the new parent's local origin.
        SetParent(child, parent);
        TransformReset(child.transform);
    }

    public static void SetParentAndResetSetScale(GameObject child, GameObject parent)
    {
        if (child == null || parent == null)
        {
            Logger.i("SetParentAndReset null : child = " + child + "parent =" + parent);
        }
        if (child.name.Equals("prefab_ui_battle_panel"))
        {
            parent = parent.transform.parent.gameObject;
        }
        SetParent(child, parent);
        TransformResetSetScale(child.transform);
    }


    public static void SetParent(GameObject child, GameObject parent)
    {
        if (child == null || parent == null)
        {
            return;
        }
        // A null child or parent returns without change; otherwise the world position, rotation
        // and scale are kept through the parent change.
        child.transform.parent = parent.transform;
    }

	//数据统一重包时，因表格未更新，ID字段，都为"无"，so。。。
	public static string StringIsNullOrEmpty(string str)
	{
		// Only null or "" is replaced. A cell of spaces passes through unchanged, so int.Parse
		// still receives the spaces and throws.
		if (string.IsNullOrEmpty(str))
		{
			return "0";
		}
		return str;
	}

    public static LayerMask Convert(int startPos, int endPos)
    {
        int layerMask = 0;
        // Sets bits startPos up to endPos - 1, so Convert(8, 11) gives 0x700, layers 8, 9 and 10.
        // Indexes are masked with & 31, and startPos >= endPos gives an empty mask.
        for (int i = startPos; i < endPos; i++ )
        {
            layerMask += 1 << (i & 31);
        }
        return layerMask;
    }


    //射线检测
    public static RaycastHit2D PhysicsRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        // The ray is drawn for one frame in the Scene view with the given color. The cast then
        // uses the same origin, direction and distance, filtered by mask.
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

    public static void OnPressHandleEvent(GameObject obj, bool press)
    {
        if (press)
        {
            // Pressing sets a uniform 1.1 scale and releasing sets 1, so any other scale the
            // object had is lost.
            obj.transform.localScale = Vector3.one * 1.1f;
        }
        else
        {
            obj.transform.localScale = Vector3.one;
        }
    }

    #region tween

    public static TweenPosition AddToweenPosition(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once)
    {
        if (obj != null)
        {
            TweenPosition toween = obj.GetComponent<TweenPosition>();
            if (toween == null)
            {
                toween = obj.AddComponent<TweenPosition>();
            }
            
            if (toween != null)
            {
                // The component just found or added is destroyed and a fresh one added, so each
                // call starts from default tween settings plus the values set below.
                GameObject.Destroy(toween);
				toween = obj.AddComponent<TweenPosition>();
				toween.from = from;
				toween.to = to;
				toween.method = method;
				toween.style = style;
				toween.duration = duration;
				toween.delay = delay;
                toween.enabled = true;
                // ignoreTimeScale makes the tween run on real time, so it still plays while
                // Time.timeScale is 0.
                toween.ignoreTimeScale = true;
                return toween;
            }
        }
        return null;
    }

    public static TweenScale AddToweenScale(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once)
    {
        if (obj != null)
        {
            TweenScale toween = obj.GetComponent<TweenScale>();
            if (toween == null)
            {
                toween = obj.AddComponent<TweenScale>();
            }

            if (toween != null)
            {
                // Same replace-and-configure sequence as AddToweenPosition, applied to scale.
                GameObject.Destroy(toween);
                toween = obj.AddComponent<TweenScale>();
                toween.from = from;
                toween.to = to;
                toween.method = method;
                toween.style = style;
                toween.duration = duration;
                toween.delay = delay;
                toween.enabled = true;
                toween.ignoreTimeScale = true;
                return toween;
            }
        }
        return null;
    }

    public static TweenRotation AddToweenRotation(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once)
    {
        if (obj != null)
        {
            TweenRotation toween = obj.GetComponent<TweenRotation>();
            if (toween == null)
            {
                toween = obj.AddComponent<TweenRotation>();
            }

            if (toween != null)
            {
                // Same sequence again; here from and to are Euler angles in degrees.
                GameObject.Destroy(toween);
                toween = obj.AddComponent<TweenRotation>();
                toween.from = from;
                toween.to = to;
                toween.method = method;
                toween.style = style;
                toween.duration = duration;
                toween.delay = delay;
                toween.enabled = true;
                toween.ignoreTimeScale = true;
                return toween;
            }
        }
        return null;
    }
#endregion

    public static void UpdateAnimatorBool(Animator animator, string parameterName, bool value)
    {
        // The value is set only when HasParameterOfType returns true for a Bool of this name, so
        // names it rejects never reach SetBool.
        if (animator.HasParameterOfType(parameterName, AnimatorControllerParameterType.Bool))
        {
            animator.SetBool(parameterName, value);
        }
    }

    public static void UpdateAnimatorFloat(Animator animator, string parameterName, float value)
    {
        if (animator.HasParameterOfType(parameterName, AnimatorControllerParameterType.Float))
        {
            animator.SetFloat(parameterName, value);
        }
    }

    public static void UpdateAnimatorInteger(Animator animator, string parameterName, int value)
    {
        if (animator.HasParameterOfType(parameterName, AnimatorControllerParameterType.Int))
        {
            animator.SetInteger(parameterName, value);
        }
    }

    public static byte[] SetCrypto(byte[] source)
    {
        // Returns the array it was given, neither copied nor changed. GetCrypto does the same, so
        // a round trip through both yields the same instance.
        return source;
    }

    public static byte[] GetCrypto(byte[] source)
    {
        return source;
    }

    public static string AddColorTag(this int nContent, string strHexColor)
    {
        // Wraps the number in NGUI color markup, where [-] ends the color: 5 with "ff0000" gives
        // "[ff0000]5[-]".
        return "[" + strHexColor + "]" + nContent + "[-]";
    }

    public static string AddColorTag(this string strContent, string strHexColor)
    {
        // A null string returns empty rather than a tag pair around nothing.
        if (strContent == null)
        {
            return string.Empty;
        }
        return "[" + strHexColor + "]" + strContent + "[-]";
    }

    public static void AddButtonClickListener(this UIButton btnTarget, Action<GameObject> callback, string strEffectName = "effect_click_btn")
    {
        if (btnTarget != null)
        {
            // Handlers are added with +=, so repeat calls stack and each click runs all of them.
            // The callback runs before the click sound, and the sound plays even when callback is
            // null.
            UIEventListener.Get(btnTarget.gameObject).onClick += delegate(GameObject go)
            {
                if (callback != null)
                {
                    callback(go);
                }
                ISingleton<SoundManager>.Instance().PlayAudio(strEffectName, false, true);
            };
        }
    }

    public static void RemoveButtonClickListener(this UIButton btnTarget)
    {
        if (btnTarget != null)
        {
            // Assigning null drops every onClick handler on the object, including ones added by
            // other code.
            UIEventListener.Get(btnTarget.gameObject).onClick = null;
        }
    }

    public static void AddToggleSelectListener(this UIToggle togTarget, Action<GameObject, bool> callback, string strEffectName = "effect_click_btn")
    {
        if (togTarget != null)
        {
            UIEventListener.Get(togTarget.gameObject).onSelect += delegate(GameObject go, bool bSelect)
            {
                if (callback != null)
                {
                    callback(go, bSelect);
                }
                // The sound plays only on selection, not on deselection, while the callback
                // receives both.
                if (bSelect)
                {
                    ISingleton<SoundManager>.Instance().PlayAudio(strEffectName, false, true);
                }
            };
        }
    }

    public static void RemoveToggleSelectListener(this UIToggle togTarget)
    {
        if (togTarget != null)
        {
            UIEventListener.Get(togTarget.gameObject).onSelect = null;
        }
    }

    public static void AddToggleClickListener(this UIToggle togTarget, Action<GameObject> callback, string strEffectName = "effect_click_btn")
    {
        if (togTarget != null)
        {
            UIEventListener.Get(togTarget.gameObject).onClick += delegate(GameObject go)
            {
                if (callback != null)
                {
                    callback(go);
                }
                ISingleton<SoundManager>.Instance().PlayAudio(strEffectName, false, true);
            };
        }
    }

    public static void RemoveToggleClickListener(this UIToggle togTarget)
    {
        if (togTarget != null)
        {
            UIEventListener.Get(togTarget.gameObject).onClick = null;
        }
    }

    public static GameObject AddChild(this GameObject goTarget, GameObject goChild)
    {
        if (goTarget == null)
        {
            return null;
        }
        // A null goTarget returns null before anything is cloned. Otherwise a clone of goChild is
        // placed at the target's origin with unit scale, after reparenting for the same reason as
        // in SetParentAndReset.
        GameObject goNew = UnityEngine.Object.Instantiate<GameObject>(goChild);
        if (goNew != null)
        {
            Transform trans = goNew.transform;
            trans.parent = goTarget.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
            // Only the clone's root takes the target's layer; its children keep their own.
            goNew.layer = goTarget.layer;
        }
        return goNew;
    }
}
