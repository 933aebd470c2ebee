/// <summary>
/// UI sound names; callers pass keyValue.X.ToString() where others write the name itself.
/// </summary>
public static class UISoundType
{
	public enum keyValue
	{
		effect_click_btn,
	}
}
