/// <summary>
/// The skill-event singleton that GameMain creates at start and releases on destroy.
/// </summary>
public class SkillEventHelper : GALNELOR.MonoSingleton<SkillEventHelper>
{
}
