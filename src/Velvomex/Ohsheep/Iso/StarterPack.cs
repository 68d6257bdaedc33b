/*
 * Models a timed starter pack offer whose settings come from a config string parsed into a
 * key/value dictionary. CreateStarterPack validates it, persists the running flag, duration, end
 * time and two notification times, then calls Initialize, which reloads them and raises
 * StartCounter. starterPackTimer recomputes the seconds left and ends the pack once the end time
 * passes. Claiming fires the buy-product event, and RewardCallback grants wool, cash and a dog
 * before ending the pack.
 */
using System.Linq;
using UnityEngine;
using Velvomex.Ohsheep.Events;
using Velvomex.Ohsheep.Utils;
using Velvomex.Ohsheep.Game;
using Velvomex.Ohsheep.Analytic;
using System.Collections.Generic;
using System;
using Velvomex.Ohsheep.Database;
using Velvomex.Ohsheep.IAP;


namespace Velvomex.Ohsheep.Iso {

	public class StarterPack {

		private bool isStarterPackClaimed = false;
		private bool isStarterPackRunning = false;

		/// <summary>
		/// Seconds left, written only by starterPackTimer and CreateStarterPack; the view's
		/// countdown reads it through Timer.
		/// </summary>
		private double starterPackDuration;

		/// <summary>
		/// Persisted under the SPStartTime key, though it holds the end time.
		/// </summary>
		private DateTime starterPackEndTime;
		private bool notificationShowedTime;

		private DateTime firstNotificationTime;
		private DateTime secondNotificationTime;
		/// <summary>
		/// Configured duration in minutes, persisted as SPInitialTime; starterPackTimer uses it as
		/// the upper bound on the time left.
		/// </summary>
		private int SavedTime;

		

		private int goldenWoolAmount = 100;
		private int cashAmount = 100; // in Milion
		private int dogID = 100;
		private int multiplierValue = 100;

		private string serverData = "Durration=10;GoldenWool=2000;CashAmount=5;DogID=1;MultiplierValue=20";//Dummy Data just for testing, real data will come from the server

		private Dictionary<string, string> serverDataArray = new Dictionary<string, string>();

		public double Timer {
			get {
				return starterPackDuration;
			}
		}

		public bool IsStarterPackClaimed {
			get {
				return isStarterPackClaimed;
			}
		}

		public int GoldenWoolAmount {
			get {
				return this.goldenWoolAmount;
			}
		}

		public int CashAmount {
			get {
				return this.cashAmount;
			}
		}


		public int MultiplierValue {
			get {
				return this.multiplierValue;
			}
		}

		public int DogId {
			get {
				return this.dogID;
			}
			set {
				this.dogID = value;
			}
		}


		//=============================Main Functions Start=====================================//
		public void Initialize(){

			// Only restores state when the persisted running flag is set; a config that no longer
			// validates is tolerated when a duration was saved earlier, otherwise the pack is
			// cleared.
			serverData = Configs.StarterPackData;

			isStarterPackRunning = DatabaseManager.GetBool ("IsStarterPackRunning",false);
			firstNotificationTime = DatabaseManager.GetTime ("SPNotification",DateTime.Now);
			secondNotificationTime = DatabaseManager.GetTime ("SPNotification1",DateTime.Now);
			SavedTime = DatabaseManager.GetInt ("SPInitialTime",0);
			if (isStarterPackRunning) {

				starterPackEndTime = DatabaseManager.GetTime ("SPStartTime",DateTime.Now);
				isStarterPackClaimed = DatabaseManager.GetBool ("IsStarterPackClaimed",false);
				serverDataArray = Utility.CustomStringtoDictionary (serverData);
				if (GetServerData () || SavedTime != 0) {
					TriggerStarterPack ();
					// Claimed here means the offer view has been opened, since the view sets this
					// key; StartHudCounter then raises the same StartCounter event a second time.
					if (IsStarterPackClaimed) {
						StartHudCounter ();
					}
				} else {
					UnInitializeStarterPack ();
				}
			} 
		}

		public void setNotification(){
			if (isStarterPackRunning) {
				TimeSpan notification1 = firstNotificationTime - DateTime.Now;
				TimeSpan notification2 = secondNotificationTime - DateTime.Now;
				// Whole minutes are truncated, e.g. 90.7 minutes passes 90 and anything under a
				// minute is skipped; ids 10 and 11 distinguish the two notifications.
				if ((int)notification1.TotalMinutes > 0) {
					GameController.SharedInstance.localNotificationController.CreateStarterPackNotification (10, (int)notification1.TotalMinutes, Language.Instance.GetText(LanguageConstants.StarterPackLocalNotification1),Language.Instance.GetText(LanguageConstants.StarterPackTitleLocalNotification1));
				}
				if ((int)notification2.TotalMinutes > 0) {
					GameController.SharedInstance.localNotificationController.CreateStarterPackNotification (11, (int)notification2.TotalMinutes, Language.Instance.GetText(LanguageConstants.StarterPackLocalNotification2),Language.Instance.GetText(LanguageConstants.StarterPackTitleLocalNotification2));
				}
			}
		}

		public void TriggerStarterPack() {
			EventManager.DoUpdateStarterPack (StarterPackEvent.StartCounter);
		}

		/// <summary>
		/// Clears only the persisted flags and raises the uninitialize event; in-memory fields such
		/// as isStarterPackRunning keep their values.
		/// </summary>
		public void UnInitializeStarterPack() {
			DatabaseManager.SetBool("IsStarterPackRunning",false );
			DatabaseManager.SetBool("IsStarterPackClaimed",false );
			EventManager.DoUpdateStarterPack (StarterPackEvent.StarterPackUnInitialize);
		}

		/// <summary>
		/// E.g. an end 1800 s away returns 1800. If 2000 s remain with SavedTime 30, the end is
		/// pulled in to now plus 30 minutes and saved, yet this call still returns 2000; past the
		/// end each call returns 0 and uninitializes again.
		/// </summary>
		public double starterPackTimer() {
			if (DateTime.Now >= starterPackEndTime) {
				starterPackDuration = 0;
				UnInitializeStarterPack ();//Stoping Timer and Other Stuff
				return 0;
			} else {
				starterPackDuration = (starterPackEndTime - DateTime.Now).TotalSeconds;
				if (starterPackDuration > SavedTime * 60) {// in case somebody saves time above 24 Hours or in any case time somehow changes
					starterPackEndTime = DateTime.Now.AddMinutes (SavedTime);
					DatabaseManager.SetTime ("SPStartTime",starterPackEndTime);
				}
				return starterPackDuration;
			}


		}

		public void StartHudCounter(){
			EventManager.DoUpdateStarterPack(StarterPackEvent.StartCounter);

		}

		public void OfferClaimed() {
			GiveReward ();
		}

		/// <summary>
		/// Only raises the buy-product event for the starter pack product; the rewards themselves
		/// are granted in RewardCallback.
		/// </summary>
		public void GiveReward() {
			EventManager.DoBuyProduct (IAPManager.StarterPackProduct);//Give Rewards

			#region Analytic
			AnalyticsController.SendUIStarterPackBuyAnalytics ();
			#endregion


		}

		public void RewardCallback() {
			GameController.SharedInstance.viewController.rewardViewController.AnimateReward(goldenWoolAmount, RewardType.GoldenWool);
			purchaseDog ();
			// Wool is granted as is, while cash is stored in millions, e.g. 5 becomes 5,000,000.
			GameController.SharedInstance.viewController.rewardViewController.AnimateReward(cashAmount * 1000000, RewardType.Cash);
			UnInitializeStarterPack();
		}

		/// <summary>
		/// Keeps dogID unless it is selected or owned; then walks down from dogID - 1, wrapping
		/// below 1 to 5, and takes the first unowned id. E.g. dogID 2 with dogs 1 and 5 owned: 1
		/// owned, wrap to 5 owned, 4 unowned, returns 4. If none is found, dogID is returned.
		/// </summary>
		public int PurchasableDogId() {
			DogHouseController dogHouse = GameController.SharedInstance.dogHouseController;
			int i = dogID;

			if(dogHouse.SelectedDog == dogID || dogHouse.IsDogAtIndexBeenPurchased(dogID)){
				int j = 0;
				int tempI = dogID-1;

				for(;j <=5; j++){
					if(tempI < 1){
						tempI = 5;
					}
					if(!dogHouse.IsDogAtIndexBeenPurchased(tempI)) {
						i = tempI;
						break;
					}

					tempI --;

				}

			}


			return i;
		}

		public void purchaseDog() {
			var newDogID = PurchasableDogId ();

			if(newDogID == dogID){
				GameController.SharedInstance.dogHouseController.PurchaseDog(dogID, true, false);
				GameController.SharedInstance.dogHouseController.UseDog(dogID);
			}else {
				dogID = newDogID;
				GameController.SharedInstance.dogHouseController.PurchaseDog(dogID, true, false);
				GameController.SharedInstance.dogHouseController.UseDog(dogID);
			}
		}

		//====================================Main Function End==========================================//

		//===================================Setup Functions Starts=============================//
		public void CreateStarterPack(){
			serverDataArray = Utility.CustomStringtoDictionary (serverData);
			if (GetServerData ()) {
				DatabaseManager.SetBool ("IsStarterPackRunning", true);

				// A duration with any non-digit character, such as -5 or 2.5, is treated as 0 and
				// ends the pack.
				if (int.Parse (serverDataArray.GetValue ("Durration").All (char.IsDigit) ? serverDataArray.GetValue ("Durration") : "0") <= 0) {
					UnInitializeStarterPack ();
				} else {

					float SPDuration = float.Parse (serverDataArray.GetValue ("Durration"));
					if (SPDuration > 1440) {
						SPDuration = 1440;
					}

					SavedTime = (int)SPDuration;
					DatabaseManager.SetInt ("SPInitialTime",(int)SPDuration);
					// Notifications fall at 90% and 95% of the duration, rounded up: 60 minutes
					// gives 54 and 57, 10 minutes gives 9 and 10.
					int notificationTime1 = (int)Mathf.Ceil (SPDuration * 90 / 100);
					int notificationTime2 = (int)Mathf.Ceil (SPDuration * 95 / 100);

					DatabaseManager.SetTime ("SPNotification", DateTime.Now.AddMinutes (notificationTime1));
					DatabaseManager.SetTime ("SPNotification1", DateTime.Now.AddMinutes (notificationTime2));
					starterPackEndTime = DateTime.Now.AddMinutes (SPDuration);
					DatabaseManager.SetTime ("SPStartTime",starterPackEndTime);

					isStarterPackRunning = true;
					starterPackDuration = (starterPackEndTime - DateTime.Now).TotalSeconds;
                         
					Initialize ();

					AnalyticsController.SendUINotificationAnalytics (NotificationType.StarterPackNotification);
				}

			}

		}

		public bool GetServerData() {
			// Needs at least five entries and four all-digit fields; on failure nothing is
			// overwritten.
			if (serverDataArray.Count >= 5) {
				if (serverDataArray.GetValue ("GoldenWool").All (char.IsDigit)
				    && serverDataArray.GetValue ("CashAmount").All (char.IsDigit)
				    && serverDataArray.GetValue ("DogID").All (char.IsDigit)
				    && serverDataArray.GetValue ("MultiplierValue").All (char.IsDigit)
				) {
					
				} else {

					return false;
				}

			} else {

				return false;
			}

			dogID = int.Parse (serverDataArray.GetValue ("DogID"));
			// Ids above 5 fall back to 2, keeping within the five dogs PurchasableDogId cycles
			// through.
			if (dogID > 5) {
				dogID = 2;
			}
			goldenWoolAmount = int.Parse (serverDataArray.GetValue ("GoldenWool"));
			cashAmount = int.Parse (serverDataArray.GetValue ("CashAmount"));
			multiplierValue = int.Parse (serverDataArray.GetValue ("MultiplierValue"));
			return true;
		}

		//===================================Setup Functions End=============================//

	}



}
