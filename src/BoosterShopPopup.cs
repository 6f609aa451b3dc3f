/*
 * Runs the booster shop. Start fills each booster button with its price, localized name, lock
 * overlay and owned count, and sets up the combo pack the same way. A click on a single booster
 * buys it by an index parsed from its parent's name, and "SpecialPack" buys the combo. Both deduct
 * coins, save, and refresh the counts, or open the coin shop when coins fall short.
 * UpdateInterface redraws the coin line and every owned count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BoosterShopPopup : GenericPopup {
	public Text coinText;
	public GameObject[] lockImaages;
	public GameObject comboLocked;
	public ShopButton comboButton;
	public ShopButton[] buttons;
	public Text[] totalBoosters;
	public override void Start () {
		base.Start ();
		UpdateInterface ();
		// The loop runs for lockImaages.Length, so buttons, totalBoosters and boosterPrice need at
		// least that many entries.
		for(int i=0;i<lockImaages.Length;i++){
			buttons[i].coinText.text=GameStatus.boosterPrice[i].ToString();
			buttons[i].nameText.text=Singleton<GameManager>.Instance.TextLoader.GetText("booster"+i+"_id");
			Debug.Log (Singleton<GameManager>.Instance.TextLoader.GetText (TextIds.get_id.ToString())+" "+i);
			Debug.Log (buttons[i]);
			Debug.Log (buttons[i].buttonText);
			buttons[i].buttonText.text=GameStatus.boosterPrice[i].ToString();
			if(GameStatus.BoosterIsAvailable(i)){
				lockImaages[i].SetActive(false);
			}else{
				// A locked booster keeps its overlay, and the overlay's "Text" child shows the
				// unlock message followed by the unlock level.
				lockImaages[i].transform.FindChild("Text").GetComponent<Text>().text=Singleton<GameManager>.Instance.TextLoader.GetText(TextIds.boosterUnlock_id.ToString())+" "+GameStatus.GetUnlockLevel(i);
			}
			totalBoosters[i].text=GameStatus.GetNrOfBoosters(i).ToString();
			if(!GameStatus.BoosterIsAvailable(i)){
				// A locked booster also locks the BoosterScript two parents above its count text,
				// passing it the unlock level.
				totalBoosters[i].transform.parent.parent.GetComponent<BoosterScript>().Lock(GameStatus.GetUnlockLevel(i));
			}
		}
		comboButton.coinText.text=GameStatus.comboBoosterPrice.ToString();
		comboButton.nameText.text=Singleton<GameManager>.Instance.TextLoader.GetText(TextIds.comboBooster_id.ToString());
		comboButton.buttonText.text=GameStatus.comboBoosterPrice.ToString();
		
		// The combo pack uses booster index 4 for its availability check and its unlock level.
		if(GameStatus.BoosterIsAvailable(4)){
			comboLocked.SetActive(false);
		}else{
			comboLocked.transform.FindChild("Text").GetComponent<Text>().text="PREMIUM PACK \n"+Singleton<GameManager>.Instance.TextLoader.GetText(TextIds.boosterUnlock_id.ToString())+" "+GameStatus.GetUnlockLevel(4);
		}
	}
	public override void PerformClickActionsPopup (GameObject button)
	{
		base.PerformClickActionsPopup (button);
		// There is no return here, so the checks below still run against the same button.
		if(button.name==AllButtons.CloseButton_Shop.ToString()){
			ClosePopup();
		}
		if(button.transform.parent.name.Contains("Button")){
			int boosterIndex=0;
			// For example, a parent named "Button_2" splits to "2" and gives index 2. If parsing
			// fails, TryParse sets the index to 0. The name must contain a '_' for index [1] to
			// exist.
			int.TryParse(button.transform.parent.name.Split('_')[1],out boosterIndex);
			Debug.Log("X "+boosterIndex);
			if(GameStatus.Coins>=GameStatus.boosterPrice[boosterIndex]){
				// The purchase is recorded through SetNrOfBoosters with amount 1, then the price
				// is taken from the coins and the state is saved before the display refreshes.
				GameStatus.SetNrOfBoosters(boosterIndex,1);
				GameStatus.Coins-=GameStatus.boosterPrice[boosterIndex];
				GameStatus.SaveGameStatus();
				UpdateInterface();
			}else{
				AssetsLoader.Load(PopupNames.ShopPopup_Coins.ToString());

			}
		}
		Debug.Log(button.name);
		if(button.transform.parent.name=="SpecialPack"){
			if(GameStatus.Coins>=GameStatus.comboBoosterPrice){
				// The combo grants fixed amounts to boosters 0 to 3: 20, 10, 7 and 3.
				GameStatus.SetNrOfBoosters(0,20);
				GameStatus.SetNrOfBoosters(1,10);
				GameStatus.SetNrOfBoosters(2,7);
				GameStatus.SetNrOfBoosters(3,3);
				GameStatus.Coins-=GameStatus.comboBoosterPrice;
				GameStatus.SaveGameStatus();
				UpdateInterface();
			}else{
				AssetsLoader.Load(PopupNames.ShopPopup_Coins.ToString());
				
			}
		}
	}
	public override void ClosePopup(bool _enableInterface=true,UnityEngine.Events.UnityAction actionWhenPopupCLoses=null)
	{
		base.ClosePopup (_enableInterface,actionWhenPopupCLoses);

	}

	/// <summary>
	/// Shows the localized "you have" text with the current coins, then rewrites every owned count.
	/// The shop calls it after each purchase.
	/// </summary>
	void UpdateInterface(){
		coinText.text=Singleton<GameManager>.Instance.TextLoader.GetText(TextIds.youHave_id.ToString())+" "+GameStatus.Coins;

		for(int i=0;i<totalBoosters.Length;i++){
			totalBoosters[i].text=GameStatus.GetNrOfBoosters(i).ToString();
		}

	}
}
