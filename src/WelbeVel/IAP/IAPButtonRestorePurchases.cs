/*
 * A UI button component that asks the IAPManager singleton to restore purchases when clicked. When
 * its public flag is set, Start deactivates the object, so clicks are no longer received.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Common ;
using UnityEngine.EventSystems;

namespace WelbeVel.IAP
{		
	[DisallowMultipleComponent]
	[RequireComponent(typeof(UI.UIButton))]
	public class IAPButtonRestorePurchases : MonoBehaviour, IPointerClickHandler
	{
		public bool DisableIfNotIOS = true ;
		
			
		protected virtual void Start()
		{
			if(DisableIfNotIOS)
			{
				gameObject.SetActive(false) ;
			}
		}
		
		public void OnPointerClick(PointerEventData eventData)
		{
			Singleton<IAPManager>.Instance.RestorePurchases();
		}
	}
}
