/*
 * MonoBehaviour whose OnEnable and OnDisable hooks have empty bodies.
 */
using UnityEngine;

public class SystemLogoUIManager : MonoBehaviour {

	void OnEnable() 
	{
	}
	

	void OnDisable()
	{
		
	}
}
