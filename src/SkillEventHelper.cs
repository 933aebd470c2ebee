/// <summary>
/// The skill-event singleton that GameMain creates at start and releases on destroy. It brings up
/// EffectManager, whose listeners play the effects of the characters' skill events from then on.
/// </summary>
public class SkillEventHelper : GALNELOR.MonoSingleton<SkillEventHelper>
{
	protected override void Initialize()
	{
		GALNELOR.MonoSingleton<GALNELOR.EffectManager>.GetSingleton();
	}
}
