/*
 * Popup that hides itself on the back key; enable and disable only defer to BasePopup.
 */
using UnityEngine;

public class ShopCoin : BasePopup{
	

	protected override void OnEnable()
	{
		base.OnEnable ();
	}

	protected override void OnDisable()
	{
		base.OnDisable ();
	}

	public override void OnBackKeyDown(){
		base.OnBackKeyDown();
		gameObject.SetActive(false);

	}

}
