/*
 * After each scene load, creates an EventSystem with a standalone input module if the scene has
 * none.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour {

	void OnLevelWasLoaded()
	{
		if(FindObjectOfType<EventSystem>()==false)
		{
			var eventSystem = new GameObject("EventSystem");
			eventSystem.AddComponent<EventSystem>();
			var standaloneInputModule = eventSystem.AddComponent<StandaloneInputModule>();
			standaloneInputModule.forceModuleActive = true;
		}
	}
}
