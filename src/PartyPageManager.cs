/*
 * Runs the party page. Init prepares the view and resets the party state held by GameManager.
 * StartPreLoad queues one centred, full-rect sprite for each furniture or food slot whose index is
 * set, before the base preload begins. Once loading is removed, the page enters a module and shows
 * the scene lock, whose callback starts the view's first step. Instance is assigned in Awake, so
 * other code can reach the page only after that.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyPageManager : GamePageManager {
	/// <summary>
	/// Overwritten on every Awake, so the most recently awakened manager is the one referenced.
	/// </summary>
	public static PartyPageManager Instance;
	[Space]
	public PartyViewController		ViewController;
	public PartyUIController	uiController;

	// ================================================
	// Awake
	// ================================================
	private void Awake () {
		Instance = this;
	}
	
	// ================================================
	// Override
	// ================================================
	protected override void Init () {
		ViewController.Init ();
		GameManager.Instance.ResetParty();
	}
	
	/// <summary>
	/// The second argument is true unless ads were removed through an in-app purchase.
	/// </summary>
	protected override void OnLoadingRemoved () {
		// Enter Dailycare module !!!
		ModuleManager.Instance.EnterModule (
				"dailycare1.0_noncore_party",
				!PluginManager.Instance.IsAdRemovedByIAP
			);
		
		// StartGame runs only from this callback, so Step1 waits until ShowSceneLock invokes it.
		ShowSceneLock ("PartyPage", ()=> {
			StartGame();
		});
	}
	
	// ================================================
	// Preload
	// ================================================
	public override void StartPreLoad() {
		List<Asset> assets = new List<Asset>();
		string path = string.Empty;
		
		// An index of -1 or below means nothing is chosen for the slot and nothing is queued; a
		// decoraIdx of 3, for example, queues "module1/decoration/decoration_3.png".
		if( GameManager.Instance.decoraIdx > -1 ){
			path =  "module1/decoration/decoration_"+GameManager.Instance.decoraIdx+".png";
			assets.Add( CreateAsset(path) );
		}
		
		if( GameManager.Instance.smallrugsIdx > -1 ){
			path =  "module1/smallrugs/smallrugs_"+GameManager.Instance.smallrugsIdx+".png";
			assets.Add( CreateAsset(path) );
		}
		
		if( GameManager.Instance.stationIdx > -1 ){
			path =  "module1/station/station_"+GameManager.Instance.stationIdx+".png";
			assets.Add( CreateAsset(path) );
		}
		
		if( GameManager.Instance.tableIdx > -1 ){
			path =  "module1/table/table_"+GameManager.Instance.tableIdx+".png";
			assets.Add( CreateAsset(path) );
		}
		
		if( GameManager.Instance.boardIdx > -1 ){
			path =  "module1/borad/board_"+GameManager.Instance.boardIdx+".png";
			assets.Add( CreateAsset(path) );
		}
		
		if( GameManager.Instance.cakesIdx > -1 ){
			path =  "module1/food/cakes_"+GameManager.Instance.cakesIdx+".png";
			assets.Add( CreateAsset(path) );
		}
		
		if( GameManager.Instance.lightingIdx > -1 ){
			path =  "module1/lighting/lighting_"+GameManager.Instance.lightingIdx+".png";
			assets.Add( CreateAsset(path) );
		}
		
		if( GameManager.Instance.sofaIdx > -1 ){
			path =  "module1/sofa/sofa_"+GameManager.Instance.sofaIdx+".png";
			assets.Add( CreateAsset(path) );
		}
		
		if( GameManager.Instance.carpetIdx > -1 ){
			path =  "module1/carpet/carpet_"+GameManager.Instance.carpetIdx+".png";
			assets.Add( CreateAsset(path) );
		}
		
		// If every index is below zero, the list is empty but is still passed on.
		AddPreloadAssets (assets);
		
		base.StartPreLoad ();
	}
	
	/// <summary>
	/// The pivot of Vector2.one * 0.5 is (0.5, 0.5), the sprite's centre.
	/// </summary>
	private Asset CreateAsset( string url ) {
		return new Asset () {
			path = url,
			pivot = Vector2.one * .5f,
			meshType = SpriteMeshType.FullRect,
			type = BasePageManager.AssetType.Sprite
		};
	}
	
	// ================================================
	// Game
	// ================================================
	public void StartGame () {
		// The coroutine is owned by the view controller, so Unity stops it when that component's
		// object is disabled or destroyed, not this manager's.
		ViewController.StartCoroutine( ViewController.Step1() );
	}
	
	// ================================================
	// Override ShowKeepUp Functions
	// ================================================
	protected override void OnUnlockContents() { }
	
	protected override void OnUnlockLevels() { }
}
