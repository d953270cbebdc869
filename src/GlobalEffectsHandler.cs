/*
 * Registers each VFX prefab that has an EffectHandlerBase under an id from its list position,
 * starting at 1. It maps prefab names to those ids.
 */
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Effects.Impl;

public class GlobalEffectsHandler : EffectsHandler
{
    public static GlobalEffectsHandler Instance;
    public GameObject[] VFXPrefabs;

    Dictionary<string, int> ids = new Dictionary<string, int>();

	public int GetId(string vfxName)
	{
		int id;
		// An unknown name leaves id at 0, which registration never assigns.
		ids.TryGetValue (vfxName, out id);

		return id;
	}

	// Use this for initialization
	void Start ()
	{
		Instance = this;


		var i = 0;

		foreach (var e in VFXPrefabs)
		{
			i++;

			var eh = e.GetComponent<EffectHandlerBase>();

			if (eh != null)
			{
				// Two registered prefabs with the same name make Add throw.
				ids.Add(e.name, i);

				Add(i, eh);

				eh.Instantiation(i);
			}
		}
    }
}
