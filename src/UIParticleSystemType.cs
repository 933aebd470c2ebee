/*
 * Tags a particle object with a show type that UIParticleSystemControl reads to sort it below or
 * level with its panel.
 */
using System;
using UnityEngine;

public class UIParticleSystemType : MonoBehaviour
{
	public UIParticleSystemShowType Type;
}
