/*
 * Shows the starter pack offer. OnOpen fills the texts from the shared StarterPack through
 * Initialization, retries the IAP price labels until the store is ready, refreshes the dog preview
 * and replays the intro tween. A countdown coroutine polls StarterPack.Timer twice a second and
 * removes the view when it reads zero. Claiming plays a flash, then calls StarterPack.OfferClaimed
 * and removes the view.
 */
using UnityEngine;
using UnityEngine.UI;


using Velvomex.Ohsheep.Game;
using Velvomex.Ohsheep.Views;
using Velvomex.Ohsheep.Iso;
using Velvomex.Ohsheep.IAP;
using Velvomex.Ohsheep.Events;
using DG.Tweening;
using Velvomex.Ohsheep.Database;
using Velvomex.Ohsheep.Analytic;
using Velvomex.Ohsheep.Utils;
using System;
using System.Collections;

public class StarterPackViewController : BaseView {

	public Text timerClock;
	public Text goldenWoolAmount;
	public Text cashAmount;
	public Text multiplierValue;
	public Transform Shop;

	public Text purchasePrice;
	public Text multiplierPrice;

	public Image offerClaimedFlash;

	public Transform offerClaimButton;


	public Text DogBottomText;
	public Image SelectedDog;
	public GameObject[] dogPrefabs;
	public GameObject currentDogPrefab;

	public Text SpeechBubbleText;


	//For animations
	public Transform speechBubble;
	public Transform Shopkeeper;
	public Transform PriceLeft;
	public Transform PriceMid;
	public Transform PriceRight;
	public Transform ItemLeft;
	public Transform ItemMid;
	public Transform ItemRight;
	public Transform SubmitButton;


	/// <summary>
	/// Stays null until Initialization finds GameController's StarterPack; OnOpen retries
	/// Initialization while it is null, and the texts and dog preview are only set once it is
	/// found.
	/// </summary>
	private StarterPack starterPackController;

	private Coroutine timerCoroutine;
	private bool isInitialized;
	private bool isIapInitialized;

	public void Initialization() {
		starterPackController = GameController.SharedInstance.starterPack;

		if (starterPackController != null) {
			InitializeTimer(); 
			// Marks the pack as seen in the database and starts the HUD counter; the StarterPack's
			// own flag is only reloaded from that key in its Initialize.
			if(!starterPackController.IsStarterPackClaimed){
				DatabaseManager.SetBool("IsStarterPackClaimed",true);
				starterPackController.StartHudCounter();
			}

			goldenWoolAmount.text = starterPackController.GoldenWoolAmount.ToString();
			cashAmount.text = starterPackController.CashAmount.ToString() + " Million";
			multiplierValue.text = starterPackController.MultiplierValue.ToString() + "x Value";
			DogPrefabReset ();

			DogReset ();
			isInitialized = true;
			SpeechBubbleText.text = Language.Instance.GetText(LanguageConstants.StarterPackBubble );
		}



	}

	public void InitializeIAPText(){
		string price = "-";
		string price1 = "-";
		if (IAPManager.Instance.isInitialized()) {
			price = IAPManager.Instance.GetAllProduct ().all [23].metadata.localizedPriceString;
			price1 = IAPManager.Instance.GetAllProduct ().all [3].metadata.localizedPriceString;
			purchasePrice.text = price;
			multiplierPrice.text = price1;
			isIapInitialized = true;
		} else {
			purchasePrice.text = price;
			multiplierPrice.text = price1;
		}
	}

	public override void OnOpen(object initObject) {

		if (starterPackController == null) {
			Initialization ();
		}
		if (!isIapInitialized) {
			InitializeIAPText ();
		}
		offerClaimButton.localScale = Vector3.one;
		SoundController.PlayDeliveryNotificationClickSound ();
		if(isInitialized) {
			DogReset ();
		}
		StartAnimations ();

		if (!DatabaseManager.GetBool ("SPFirstOpened", false)) {
			SendStarterPackViewAnalytics ();
			DatabaseManager.SetBool("SPFirstOpened", true);
		}

	}



	private void SendStarterPackViewAnalytics() {

		AnalyticsController.SendUINotificationViewedAnalytics(NotificationType.StarterPackNotification);
		AnalyticsController.SendUIStarterPackAnalytics();



	}

	public void DogReset() {
		int newDogTempId = starterPackController.PurchasableDogId();

		if(newDogTempId != starterPackController.DogId) {
			starterPackController.DogId = newDogTempId;
			DogPrefabReset();
		}
	}

	public void DogPrefabReset() {
		DogBottomText.text = Language.Instance.GetText(LanguageConstants.NewPet);

		// dogPrefabs is indexed by DogId - 1, so DogId must lie between 1 and the array length;
		// with GetServerData's cap of 5 that needs at least five prefabs.
		GameObject newDog =   GameObject.Instantiate(dogPrefabs[starterPackController.DogId - 1]) ;




		if (currentDogPrefab.transform.childCount > 0) {
			Destroy (currentDogPrefab.transform.GetChild (0).gameObject);
		}


		newDog.transform.SetParent (currentDogPrefab.transform, false);


	}


	public override void OnClose() {

	}

	public void InitializeTimer() {

		if(timerCoroutine == null) {

			// Hosted on the view controller rather than this view, and the null check keeps a
			// second countdown from starting.
			timerCoroutine = GameController.SharedInstance.viewController.StartCoroutine(starterPackTimer());
		}
	}



	public void UnInitializeTimer() {
		if(timerCoroutine != null) {
			GameController.SharedInstance.viewController.StopCoroutine(timerCoroutine);
		}

		timerCoroutine = null;
	}

	public IEnumerator starterPackTimer() {
		if (starterPackController != null) {

			// Timer only returns the value last computed by StarterPack.starterPackTimer, so this
			// loop advances only while something keeps calling that, and ends only when it reports
			// exactly zero.
			double timerClockTemp = starterPackController.Timer;
			while(timerClockTemp != 0) {
				if(timerClock != null) {
					// The difference of two Now readings gives back roughly timerClockTemp seconds
					// as a TimeSpan, e.g. 3725 seconds shows 01:02:05; whole days are not
					// displayed.
					var time = DateTime.Now.AddSeconds(timerClockTemp) - DateTime.Now;
					timerClock.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);

					timerClockTemp = starterPackController.Timer;
				}
				yield return new WaitForSeconds(0.5f);
			}
			UnInitializeTimer();
			GameController.SharedInstance.viewController.RemoveView();
		}
	}


	public void OfferClaimedAnimationEvent() {
		var mySequence = DOTween.Sequence();
		// Flash to alpha 200 in 0.07 s, fade out in 0.15 s, wait 0.2 s, then grant via
		// OfferClaimed and close the view, about 0.42 s in all.
		mySequence.Append(offerClaimedFlash.DOColor(new Color32(255, 255, 255, 200), 0.07f)).Append (offerClaimedFlash.DOColor(new Color32(255, 255, 255, 0), 0.15f)).AppendInterval(0.2f).AppendCallback(GameController.SharedInstance.starterPack.OfferClaimed).AppendCallback(GameController.SharedInstance.viewController.RemoveView);


		mySequence.Play ();
	}
	public void StartAnimations() {
		// Returns the shopkeeper and scaled pieces to their hidden start so each open replays the
		// same entrance.
		Shopkeeper.localPosition = new Vector3 (-116.3f, -39, 0);
		ItemLeft.localScale = Vector3.zero;
		ItemMid.localScale = Vector3.zero;
		ItemRight.localScale = Vector3.zero;
		PriceMid.localScale = Vector3.zero;
		SubmitButton.localScale = Vector3.zero;
		speechBubble.localScale = Vector3.zero;
		var mySequence = DOTween.Sequence();
		// Joined tweens start with the preceding Append: a 0.2 s wait, the shopkeeper and items
		// (0.3 s), the prices and button (0.3 s), then the bubble (0.3 s), about 1.1 s.
		mySequence.AppendInterval (0.2f).Append( Shopkeeper.DOLocalMoveY( 373, 0.2f).SetEase(Ease.Linear))
			.Join(ItemLeft.DOScale(198.427f, 0.3f).SetEase(Ease.OutBack))
			.Join(ItemMid.DOScale(0.38f, 0.3f).SetEase(Ease.OutBack))
			.Join(ItemRight.DOScale(0.55f, 0.3f).SetEase(Ease.OutBack))
			.Append(PriceLeft.DOLocalMoveX(-105 ,0.3f).SetEase(Ease.OutBack))
			.Join (PriceMid.DOScale(Vector3.one* 0.7f ,0.3f).SetEase(Ease.OutBack))
			.Join(PriceRight.DOLocalMoveX(129 ,0.3f).SetEase(Ease.OutBack))
			.Join (SubmitButton.DOScale(0.5319235f ,0.3f).SetEase(Ease.OutBack)).Append (speechBubble.DOScale(Vector3.one ,0.3f).SetEase(Ease.OutBack));



	}



}
