/*
 * Close-button handler: unless Utility.IsStarterPackClicked reports true, it moves the HUD starter
 * pack icon up and stores isStarterPackClicked, then always removes the current view.
 */
using Velvomex.Ohsheep.Events;
using Velvomex.Ohsheep.Game;
using Velvomex.Ohsheep.Database;
using Velvomex.Ohsheep.Utils;

using UnityEngine;

public class StarterPackEventManager : MonoBehaviour {

	public void OnPressCrossBtn() {
		if(!Utility.IsStarterPackClicked()){
			GameController.SharedInstance.viewController.hudPanelViewController.MoveStarterPackUp();
			DatabaseManager.SetBool("isStarterPackClicked",true);
		}
		GameController.SharedInstance.viewController.RemoveView();
	}

	public void OnOfferClaimed() {

	}
}
