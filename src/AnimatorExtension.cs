using UnityEngine;

public static class AnimatorExtension
{
	/// <summary>True when the animator's controller declares a parameter of that name and type.</summary>
	public static bool HasParameterOfType(this Animator self, string name, AnimatorControllerParameterType type)
	{
		foreach (AnimatorControllerParameter param in self.parameters)
		{
			if (param.type == type && param.name == name)
			{
				return true;
			}
		}
		return false;
	}
}
