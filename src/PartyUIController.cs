/*
 * Slides the page's finish, left and right buttons along their X position with DOTween. Each
 * button is disabled while it moves and, when shown, re-enabled only once its tween completes.
 * Left and right clicks run the callbacks that other code has assigned, then slide both buttons
 * away. Finish raises the map level to at least 7 and spawns a loading object aimed at the next
 * scene. The camera button opens a photo popup under the tagged canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;



public class PartyUIController : MonoBehaviour {
	public PartyDialogController dialogController;
	public Button buttonFinish;
	public Button btnLeft,btnRight;
	/// <summary>
	/// These are not cleared after use, so each later click runs the same callback again until it
	/// is replaced.
	/// </summary>
	public Action OnLeftAction,OnRightAction;
	
	// ================================================
	// Start
	// ================================================
	private void Start () {
		
	}
	
	// ================================================
	// Finish Button
	// ================================================
	public void ShowFinishBtn(){
		buttonFinish.enabled = false;
		// Killing the running tween first stops an unfinished hide from fighting this show.
		buttonFinish.transform.DOKill();
		(buttonFinish.transform as RectTransform).DOAnchorPosX(-60f,.5f).SetEase(Ease.OutCubic).OnComplete(()=>{
			buttonFinish.enabled = true;
		});		
	}
	
	/// <summary>
	/// With no completion callback, the button stays disabled until ShowFinishBtn runs.
	/// </summary>
	public void HideFinishBtn(){
		buttonFinish.enabled = false;
		buttonFinish.transform.DOKill();
		(buttonFinish.transform as RectTransform).DOAnchorPosX(60f,.5f).SetEase(Ease.InCubic);
	}
	
	public void OnClickFinish () {
		AudioManager.Instance.PlaySoundEffect("UI/menu_close");
		buttonFinish.transform.DOLocalMoveX(60f, 0.5f).SetEase(Ease.InBack);
		buttonFinish.enabled = false;
		
		// This only raises the level: a level of 4 becomes 7, and a level of 9 stays 9.
		if( UnlockManager.instance.GetUnlockMapLevel() < 7) {
			UnlockManager.instance.SetMapLevel(7);		
		}
		
		Loading load = Instantiate(Resources.Load<Loading>("Loading"));
		load.nextScene = "Comic2Page";
		
		HideLeftAndRight();
	}
	
	public void OnLeft () {
		AudioManager.Instance.PlaySoundEffect("UI/button_common");
		// The callback runs before the buttons start hiding.
		if( OnLeftAction != null ) 
			OnLeftAction();
		
		HideLeftAndRight();
	}
	
	public void OnRight () {
		AudioManager.Instance.PlaySoundEffect("UI/button_common");
		if( OnRightAction != null ) 
			OnRightAction();
		
		HideLeftAndRight();
	}
	
	/// <summary>
	/// Left shows at x = 60 and hides at -60; right mirrors this, showing at -60 and hiding at 60.
	/// </summary>
	public void ShowLeftBtn(){
		btnLeft.enabled = false;
		(btnLeft.transform as RectTransform).DOKill();
		(btnLeft.transform as RectTransform).DOAnchorPosX(60f,.5f).SetEase(Ease.OutBack).OnComplete(()=>{
			btnLeft.enabled = true;
		});		
	}
	
	public void ShowRightBtn(){
		btnRight.enabled = false;
		(btnRight.transform as RectTransform).DOKill();
		(btnRight.transform as RectTransform).DOAnchorPosX(-60f,.5f).SetEase(Ease.OutBack).OnComplete(()=>{
			btnRight.enabled = true;
		});		
	}
	
	/// <summary>
	/// Both buttons are disabled at once and are never re-enabled here, so clicks are ignored until
	/// a Show call.
	/// </summary>
	public void HideLeftAndRight(){
		btnLeft.enabled = false;
		btnRight.enabled = false;
		(btnLeft.transform as RectTransform).DOKill();
		(btnLeft.transform as RectTransform).DOAnchorPosX(-60f,.5f).SetEase(Ease.InBack);
		(btnRight.transform as RectTransform).DOKill();
		(btnRight.transform as RectTransform).DOAnchorPosX(60f,.5f).SetEase(Ease.InBack);
	}
	
	public void OnCamera () {
		AudioManager.Instance.PlaySoundEffect("UI/button_camera");
		Transform photoPopup = Instantiate(Resources.Load<Transform>("PhotoPopUp"));
		// SetParent keeps the world position by default, so local position and scale are reset
		// afterwards to centre the popup at unit scale.
		photoPopup.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
		photoPopup.localPosition = Vector3.zero;
		photoPopup.localScale = Vector3.one;
	}
}
