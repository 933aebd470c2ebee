/// <summary>
/// Where a UI particle is drawn against its panel (UIParticleSystemControl.SetOrder).
/// </summary>
public enum UIParticleSystemShowType
{
	AbovePanel,
	BelowPanel,
}
