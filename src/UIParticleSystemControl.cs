/*
 * Keeps sorting orders in step with a UIPanel's depth so that particles layer correctly with the
 * UI. Start applies the order once, and SetOrder can be called again after the depth changes. The
 * particle array is filled by GetUIParticleSystemTypeArray or by assignment, and Close and Open
 * toggle every entry in it.
 */
using System;
using UnityEngine;

public class UIParticleSystemControl : MonoBehaviour
{
	private void Start()
	{
		SetOrder();
	}

	public void SetOrder()
	{
		// Without a panel nothing changes, including the child panels and particles.
		if (uiPanel == null)
		{
			return;
		}
		int depth = uiPanel.depth;
		uiPanel.sortingOrder = depth;
		// Child panels get exactly the parent's order.
		for (int i = 0; i < uiPanelChildren.Length; i++)
		{
			uiPanelChildren[i].sortingOrder = depth;
		}
		for (int j = 0; j < uiParticleSystemTypeArray.Length; j++)
		{
			UIParticleSystemType particleType = uiParticleSystemTypeArray[j];
			if (particleType != null)
			{
				ParticleSystem particle = particleType.transform.GetComponent<ParticleSystem>();
				if (particle != null)
				{
					Renderer particleRenderer = particle.GetComponent<Renderer>();
					if (particleRenderer != null)
					{
						// A BelowPanel entry sorts one below the panel (depth 5 gives 4); every
						// other type shares the panel's order.
						if (particleType.Type == UIParticleSystemShowType.BelowPanel)
						{
							particleRenderer.sortingOrder = depth - 1;
						}
						else
						{
							particleRenderer.sortingOrder = depth;
						}
					}
				}
			}
		}
	}

	public void GetUIParticleSystemTypeArray()
	{
		// GetComponentsInChildren without includeInactive returns components on this object and
		// active children only. Refreshing after CloseAllUIParticle therefore misses the entries
		// it hid.
		uiParticleSystemTypeArray = transform.GetComponentsInChildren<UIParticleSystemType>();
	}

	public void CloseAllUIParticle()
	{
		// These loops use the cached array, which must already be filled.
		for (int i = 0; i < uiParticleSystemTypeArray.Length; i++)
		{
			uiParticleSystemTypeArray[i].gameObject.SetActive(false);
		}
	}

	public void OpenAllUIParticle()
	{
		for (int i = 0; i < uiParticleSystemTypeArray.Length; i++)
		{
			uiParticleSystemTypeArray[i].gameObject.SetActive(true);
		}
	}

	public UIParticleSystemType[] uiParticleSystemTypeArray;

	public UIPanel uiPanel;

	public UIPanel[] uiPanelChildren;
}
