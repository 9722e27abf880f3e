/*
 * Runs the world shop screen: it shows the player's coin total, reveals worlds already bought, and
 * sells locked worlds for coins. The coin balance and each world's bought flag are read and
 * written through GameController.instance, so this class keeps no lasting state of its own. Start
 * rebuilds the screen from those flags once. The public purchase methods charge prices rising by
 * 500 from world two to world six, then apply the same reveal steps. A failed purchase shows
 * erroeMsg, and a coroutine hides it again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WorldShopController : MonoBehaviour {

	//text display  variables
	[SerializeField] Text worldTotalCoinText;
	[SerializeField] Text erroeMsg;

	//buttons
	[SerializeField] GameObject[] worldTwoButttons;
	[SerializeField] GameObject[] worldThreeButttons;
	[SerializeField] GameObject[] worldFourButttons;
	[SerializeField] GameObject[] worldFiveButttons;
	[SerializeField] GameObject[] worldSixButttons;

	/// <summary>
	/// Purchase buttons, hidden together with the matching lock once the world is bought.
	/// </summary>
	[SerializeField] GameObject worldTwoButton;
	[SerializeField] GameObject worldThreeButton;
	[SerializeField] GameObject worldFourButton;
	[SerializeField] GameObject worldFiveButton;
	[SerializeField] GameObject worldSixButton;
    
	[SerializeField] GameObject worldTwoLock;
	[SerializeField] GameObject worldThreeLock;
	[SerializeField] GameObject worldFourLock;
	[SerializeField] GameObject worldFiveLock;
	[SerializeField] GameObject worldSixLock;

	/// <summary>
	/// Working copy of the balance within one purchase call; GameController keeps the stored
	/// balance.
	/// </summary>
	int worldTotalCoins;
	
	/// <summary>
	/// Rewrites the balance every frame, so the label follows any change to the coins, including
	/// purchases made here, without a separate refresh.
	/// </summary>
	void Update () {
		worldTotalCoinText.text = "" + GameController.instance.GetPlayCoin();
	}

	/// <summary>
	/// A flag of 1 is what the purchase methods store, so a world bought on an earlier visit is
	/// shown unlocked; any other value leaves the scene's initial layout untouched.
	/// </summary>
	void Start(){
		if (GameController.instance.GetWorldTwo () == 1) {
			worldTwoButton.SetActive(false);
			worldTwoLock.SetActive(false);
			worldTwoButttons [0].SetActive (true);
			worldTwoButttons [1].SetActive (true);
			worldTwoButttons [2].SetActive (true);
		}

		if (GameController.instance.GetWorldThree () == 1) {
			worldThreeButton.SetActive(false);
			worldThreeLock.SetActive(false);
			worldThreeButttons [0].SetActive (true);
			worldThreeButttons [1].SetActive (true);
			worldThreeButttons [2].SetActive (true);
		}

		if (GameController.instance.GetWorldFour () == 1) {
			worldFourButton.SetActive(false);
			worldFourLock.SetActive(false);
			worldFourButttons [0].SetActive (true);
			worldFourButttons [1].SetActive (true);
			worldFourButttons [2].SetActive (true);
		}

		if (GameController.instance.GetWorldFive () == 1) {
			worldFiveButton.SetActive(false);
			worldFiveLock.SetActive(false);
			worldFiveButttons [0].SetActive (true);
			worldFiveButttons [1].SetActive (true);
			worldFiveButttons [2].SetActive (true);
		}

		if (GameController.instance.GetWorldSix () == 1) {
			worldSixButton.SetActive(false);
			worldSixLock.SetActive(false);
			worldSixButttons [0].SetActive (true);
			worldSixButttons [1].SetActive (true);
			worldSixButttons [2].SetActive (true);
		}
	}

	/// <summary>
	/// Buying needs a balance at least equal to the price: 500 coins leaves 0, while 499 shows the
	/// error and changes nothing.
	/// </summary>
	public void WorldTwoPurchase(){
		worldTotalCoins = GameController.instance.GetPlayCoin();
		if(worldTotalCoins>=500){
			worldTotalCoins -=500;
			GameController.instance.SetPlayCoin(worldTotalCoins);
			SoundController.instance.itemUnlock.Play ();

			// The flag is stored so that Start reveals this world again on later loads.
			GameController.instance.SetWorldTwo(1);
			GameController.instance.SetPlayCoin(worldTotalCoins);
			worldTwoButton.SetActive(false);
			worldTwoLock.SetActive(false);
			worldTwoButttons [0].SetActive (true);
			worldTwoButttons [1].SetActive (true);
			worldTwoButttons [2].SetActive (true);
		}
		else{
			erroeMsg.gameObject.SetActive(true);
			StartCoroutine(WaitForDisableErrorMsg());
		}
	}

	/// <summary>
	/// Same steps as WorldTwoPurchase at 1000 coins, so 1200 coins leaves 200; the click sound
	/// plays whether or not the purchase succeeds.
	/// </summary>
	public void WorldThreePurchase(){
		worldTotalCoins = GameController.instance.GetPlayCoin();
		SoundController.instance.buttonClick.Play ();
		if(worldTotalCoins>=1000){
			worldTotalCoins -=1000;
			GameController.instance.SetPlayCoin(worldTotalCoins);
			SoundController.instance.itemUnlock.Play ();
			GameController.instance.SetWorldThree(1);
			GameController.instance.SetPlayCoin(worldTotalCoins);
			worldThreeButton.SetActive(false);
			worldThreeLock.SetActive(false);
			worldThreeButttons [0].SetActive (true);
			worldThreeButttons [1].SetActive (true);
			worldThreeButttons [2].SetActive (true);
		}
		else{
			erroeMsg.gameObject.SetActive(true);
			StartCoroutine(WaitForDisableErrorMsg());
		}
	}
	
	/// <summary>
	/// Costs 1500 coins.
	/// </summary>
	public void WorldFourPurchase(){
		worldTotalCoins = GameController.instance.GetPlayCoin();
		SoundController.instance.buttonClick.Play ();
		if(worldTotalCoins>=1500){
			worldTotalCoins -=1500;
			GameController.instance.SetPlayCoin(worldTotalCoins);
			SoundController.instance.itemUnlock.Play ();
			GameController.instance.SetWorldFour(1);
			GameController.instance.SetPlayCoin(worldTotalCoins);
			worldFourButton.SetActive(false);
			worldFourLock.SetActive(false);
			worldFourButttons [0].SetActive (true);
			worldFourButttons [1].SetActive (true);
			worldFourButttons [2].SetActive (true);
		}
		else{
			erroeMsg.gameObject.SetActive(true);
			StartCoroutine(WaitForDisableErrorMsg());
		}
	}
	
	/// <summary>
	/// Costs 2000 coins.
	/// </summary>
	public void WorldFivePurchase(){
		worldTotalCoins = GameController.instance.GetPlayCoin();
		SoundController.instance.buttonClick.Play ();
		if(worldTotalCoins>=2000){
			worldTotalCoins -=2000;
			GameController.instance.SetPlayCoin(worldTotalCoins);
			SoundController.instance.itemUnlock.Play ();
			GameController.instance.SetWorldFive(1);
			GameController.instance.SetPlayCoin(worldTotalCoins);
			worldFiveButton.SetActive(false);
			worldFiveLock.SetActive(false);
			worldFiveButttons [0].SetActive (true);
			worldFiveButttons [1].SetActive (true);
			worldFiveButttons [2].SetActive (true);
		}
		else{
			erroeMsg.gameObject.SetActive(true);
			StartCoroutine(WaitForDisableErrorMsg());
		}
	}

	/// <summary>
	/// Costs 2500 coins; a balance of 2400 is kept unchanged and the error is shown.
	/// </summary>
	public void WorldSixPurchase(){
		worldTotalCoins = GameController.instance.GetPlayCoin();
		SoundController.instance.buttonClick.Play ();
		if(worldTotalCoins>=2500){
			worldTotalCoins -=2500;
			GameController.instance.SetPlayCoin(worldTotalCoins);
			SoundController.instance.itemUnlock.Play ();
			GameController.instance.SetWorldSix(1);
			GameController.instance.SetPlayCoin(worldTotalCoins);
			worldSixButton.SetActive(false);
			worldSixLock.SetActive(false);
			worldSixButttons [0].SetActive (true);
			worldSixButttons [1].SetActive (true);
			worldSixButttons [2].SetActive (true);
		}
		else{
			erroeMsg.gameObject.SetActive(true);
			StartCoroutine(WaitForDisableErrorMsg());
		}    
	}

	/// <summary>
	/// Hides erroeMsg two seconds after a failed purchase. Each failed tap starts its own
	/// coroutine, so when taps overlap, the first timer to finish hides the message.
	/// </summary>
	IEnumerator WaitForDisableErrorMsg()
	{
		yield return new WaitForSeconds(2f);
		erroeMsg.gameObject.SetActive(false);
	}
}
