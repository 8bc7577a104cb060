/*
 * Hooks for the stages of a scene load; the three effect stages return a bool.
 */
using UnityEngine;

public interface ISceneLoadEvent
{
	void LoadFirst();
	void LoadStart();
	bool LoadEffectOut();
	bool LoadEffectIdle();
	bool LoadEffectIn();
	void LoadEnd();
}
