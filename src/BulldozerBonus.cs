/*
 * Counts down a set of destroyable children and reports when all have been hit. Awake arms every
 * child under DestroyablesRoot with a player-tagged collision trigger and destroyer, and it can
 * attach a floating indicator to each. Start shows an "remaining/total" counter on the HUD. Each
 * hit lowers Count, and reaching zero raises FinishHandler, which BonusObjective listens to.
 */
using UnityEngine;
using UnityEngine.UI;


public class BulldozerBonus : MonoBehaviour, IBonusObjectiveHandler {

	public Transform DestroyablesRoot;
	public int Count;
	public int Max;

	public GameObject UIPrefab;
	public GameObject TargetIndicator;

	GameObject UI;
	IDisplayTextSetter uiText;

    public event System.Action FinishHandler;

	void Awake()
	{
		// Count and Max start equal. With no children both are 0, OnHit is never wired, and
		// FinishHandler never fires.
		Max = Count = DestroyablesRoot.childCount;

		for (int index = 0; index < DestroyablesRoot.childCount; index++)
		{
			var child = DestroyablesRoot.GetChild (index).gameObject;

			GameObject indicator;
			var coll = child.AddComponent<GenericCollisionTrigger> ();
			var dTer = child.AddComponent<DestroyOnCollision> ();
			coll.CollisionHandler.AddListener (OnHit);
			coll.TagMask = "Player";
			dTer.TagMask = "Player";
			coll.OneShot = true;

			if (TargetIndicator != null)
			{
				indicator = Instantiate (TargetIndicator);
				indicator.transform.SetParent (child.transform, false);

				var ind_rend = child.GetComponent<Renderer> ();

				if (ind_rend == null)
				{
					ind_rend = child.GetComponentInChildren<Renderer> ();
				}

				if(ind_rend != null)
				{
					// Lifts the indicator above the object by half its renderer height plus one
					// unit. For example, bounds extents.y of 2 raise it by 3.
					indicator.transform.position += new Vector3 (0f, ind_rend.bounds.extents.y + 1f, 0f);
				}
			}
		}
	}

	void Start()
	{
		if (UIPrefab != null)
		{
			UI = Instantiate (UIPrefab);
			GameObject theHUD = GameObject.FindGameObjectWithTag ("HUD");
			if (theHUD != null)
			{
				// The counter UI goes under the HUD's "AUX" child. Without a HUD-tagged object it
				// stays unparented.
				UI.transform.SetParent (theHUD.transform.FindChild("AUX"), false);
			}
			uiText = UI.GetComponent<IDisplayTextSetter> ();
		}

		if (uiText != null)
		{
			uiText.SetDisplay (Count + "/" + Max);
		}
	}

	void OnHit(GameObject col)
	{
		Count--;

		// Only the exact step to zero raises FinishHandler. Later hits that push Count below zero
		// do not raise it again.
		if (Count == 0)
		{
			if (FinishHandler != null)
            {
                FinishHandler();
            }
		}

		if (uiText != null)
		{
			// With 5 targets, the first hit shows "4/5".
			uiText.SetDisplay (Count + "/" + Max);
		}
	}
}
