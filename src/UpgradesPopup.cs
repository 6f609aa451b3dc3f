/*
 * Runs the upgrades screen, which has a character-select view holding two characters per gem color
 * and an upgrade view for one character. Start borrows the TopInterface object by reparenting it
 * under this popup, indexes the gem and character buttons by numbers parsed from their names,
 * selects gem 2, and fills the slots. Clicks set animator triggers, and AnimationDone swaps the
 * active view when the matching state finishes. Upgrade levels are cached from
 * GameStatus.AllBombUpgrades, raised by diamond purchases, then written back and saved in
 * OnDestroy. ClosePopup returns TopInterface to its old parent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UpgradesPopup : GenericPopup {
	public GameObject characterSelect;
	public GameObject characterUpgrade;
	public GameObject glowParticle;
	public Transform upgradeedCharacterHolder;
	public Animator characterAnimator;
	public Animator upgradeButtonAnimator;
	public Sprite[] selectedColors;
	public Sprite[] normalColors;
	public BombTypeTextures[] bombPictures;
	public CharacterSlot[] characterSlots;
	public Sprite[] barTextures;
	public Image[] upgradeBarCharacters;
	public Text bombDamageText;
	public Text fruitDamageText;
	public Text bombRadius;
	public Text nextBombDamageText;
	public Text nextFruitDamageText;
	public Text nextBombRadius;
	public Text characterName;
	public Text priceText;
	public Image bgImage;
	public Image bombFromUpgrades;
	public Image bombDamageImage;
	public Image fruitDamageImage;
	public Image bombRadiusImage;
	public GameObject upgradeParticles;
	public GameObject lightRay;
	public Transform barUpgradesHolder;

	/// <summary>
	/// Indexed by the number after '_' in each BombCategory child name, not by child order.
	/// </summary>
	Image[] gems;
	GameObject[] exclamations;
	/// <summary>
	/// Indexed by each CharacterSelect child name minus one, so a child named "1" sits at index 0.
	/// </summary>
	GameObject[] clickableCharacters;
	int selectedGem;
	int selectedCharacter;
	Transform topInterface;
	Transform oldTopParent;
	/// <summary>
	/// Nine rows of four indices into barTextures. DeactivateSlot picks a row in proportion to how
	/// many cards the player has collected.
	/// </summary>
	int[][] barStructure=new int[][]{new int[]{0,0,0,0},new int[]{1,0,0,0},new int[]{1,0,1,0},new int[]{1,2,1,0},new int[]{1,2,1,1},new int[]{1,2,1,3},new int[]{2,2,1,3},new int[]{2,2,2,3},new int[]{3,3,2,3}};
	GameObject glow;
	/// <summary>
	/// True while the select view is shown. It decides whether Back closes the popup or returns to
	/// character select, and whether a color click triggers "ChangeGem" or "GoToCharacter".
	/// </summary>
	bool isCharacter=true;
	int[][] upgradeValues;
	bool firstTime;
	int nrOfCharactersPerColor=2;

	/// <summary>
	/// Creates the glow particle on first access and reuses it afterwards.
	/// </summary>
	GameObject GlowParticle{
		get {
			if(glow==null){
				glow=Instantiate(glowParticle);
			}
			return glow;
		}
	}
	/// <summary>
	/// Fetched from GameStatus once. Upgrade clicks increment this cached array, and OnDestroy
	/// assigns it back before saving.
	/// </summary>
	int[][] UpgradeValues
	{
		get {
			if(upgradeValues==null){
				upgradeValues=GameStatus.AllBombUpgrades;
			}
			return upgradeValues;
		}
	}
	/// <summary>
	/// Stays true until the first ChangeSelectedGem call, which skips moving the light ray.
	/// </summary>
	bool firstrun=true;
	public override void Start ()
	{
		base.Start ();

		// Requires an object named "TopInterface(Clone)" in the scene. Passing false to SetParent
		// keeps its local layout under the new parent.
		topInterface=GameObject.Find("TopInterface(Clone)").transform;
		oldTopParent=topInterface.parent;
		topInterface.SetParent(gameObject.transform,false);

		Transform gemHolder=GameObject.Find("BombCategory").transform;
		gems=new Image[gemHolder.childCount];
		exclamations=new GameObject[gemHolder.childCount];
		for (int i = 0; i < gemHolder.childCount; i++) {
			int j=0;
			// For example, a child "Color_3" fills slot 3. A failed parse leaves j at 0 and
			// overwrites slot 0.
			int.TryParse(gemHolder.GetChild(i).name.Split('_')[1],out j);
			gems[j]=gemHolder.GetChild(i).GetComponent<Image>();
			exclamations[j]=gemHolder.GetChild(i).GetChild(0).gameObject;
		}
		GlowParticle.transform.SetParent(gems[0].transform,false);
		Transform characterHolder=GameObject.Find("CharacterSelect").transform;
		clickableCharacters=new GameObject[characterHolder.childCount];
		for (int i = 0; i < characterHolder.childCount; i++) {
			int j=0;
			int.TryParse(characterHolder.GetChild(i).name,out j);
			clickableCharacters[j-1]=characterHolder.GetChild(i).gameObject;
		}
		// Gem 2 is the color selected when the screen opens.
		selectedGem=2;
		ChangeSelectedGem();
		ChangeMonsterSlots();
		UpdateExclamation();
		characterSelect.SetActive(true);
		characterUpgrade.SetActive(false);
		// Runs one second after opening, and only shows the tutorial when LastPlayableLevel is 6.
		Invoke("ShowCharacterSelectTutorial",1);
	}
	/// <summary>
	/// Only ever hides markers, for colors that have no upgrades available. It never shows one
	/// again.
	/// </summary>
	void UpdateExclamation(){
		for (int i = 0; i < exclamations.Length; i++) {
			if(GameStatus.ColorUpgradesAreAvailable(i)==false){
				exclamations[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// The selected gem gets its highlighted sprite and an elastic scale up to 1, and every other
	/// gem gets its normal sprite at scale 0.7. The light ray slides to the selected gem's x
	/// position on every call but the first. The glow then moves under the selected gem.
	/// </summary>
	void ChangeSelectedGem(){
		for (int i = 0; i < gems.Length; i++) {
			if(i==selectedGem){
				gems[selectedGem].sprite=selectedColors[selectedGem];
				TweenManager tMan=new TweenManager();	
				tMan.MakeTween(MoveTween.ScaleTo,gems[selectedGem].gameObject,1,1,1,0.5f,iTween.EaseType.easeOutElastic,false,"OnCompleteTween",null,0,"");
				if(!firstrun){
					tMan.MakeTween(MoveTween.MoveTo,lightRay,gems[selectedGem].transform.position.x,0,0,0.1f,iTween.EaseType.easeInExpo,false,"OnCompleteTween",null,0,"");
				}
				firstrun=false;
			}else{
				gems[i].sprite= normalColors[i];
				gems[i].transform.localScale=new Vector3(0.7f,0.7f,0.7f);
			}
		}

		GlowParticle.transform.SetParent(gems[selectedGem].transform,false);
	}

	void UpdateBars(){

	}
	/// <summary>
	/// Only sets the trigger and subscribes. The view swap happens in AnimationDone once
	/// "GoToUpgrade" finishes.
	/// </summary>
	void GoToUpgrade(){
		Debug.Log("GO TO UPGRADE");
		characterAnimator.SetTrigger("GoToUpgrade");
		AnimatorManager.onDoneAnimation+=AnimationDone;

	}
	void  GoToCharacter(){
		
		characterAnimator.SetTrigger("GoToCharacter");
		AnimatorManager.onDoneAnimation+=AnimationDone;
	}
	/// <summary>
	/// Dispatches on the finished state's name. Each matching branch unsubscribes, so one
	/// subscription handles one matching state, and a non-matching state leaves it waiting.
	/// </summary>
	void AnimationDone (AnimatorStateInfo stateinfo)
	{
		Debug.Log("ANIMATION DONE");

		if(stateinfo.IsName("GoCharactersUp")){
			Debug.Log("GoCharactersUp");
			characterSelect.SetActive(true);
			characterUpgrade.SetActive(false);
			ChangeMonsterSlots();
			AnimatorManager.onDoneAnimation-=AnimationDone;
		}
		if(stateinfo.IsName("GoToUpgrade")){
			Debug.Log("GoToUpgrade");
			characterSelect.SetActive(false);
			characterUpgrade.SetActive(true);
			// Loads the selected character's stats and model without the upgrade animation.
			ActivateCharacters(false);
			isCharacter=false;
	 		Invoke("ShowUpgradeButtonTutorial",1);
			AnimatorManager.onDoneAnimation-=AnimationDone;
		}
		if(stateinfo.IsName("GoToCharacter")){
			Debug.Log("GoToCharacter");
			characterSelect.SetActive(true);
			characterUpgrade.SetActive(false);
			
			isCharacter=true;
			ChangeMonsterSlots();
			AnimatorManager.onDoneAnimation-=AnimationDone;
		}
	}
	void ShowUpgradeButtonTutorial(){
		Debug.Log("show tutorial");
		Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.UpgradeButton_Upgrade);
		Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(gameObject.name,true);

	}
	void ShowCharacterSelectTutorial(){
		if(GameStatus.LastPlayableLevel==6){
			Singleton<GameManager>.Instance.TutorialManagerRef.ActivateTutorial(TutorialManager.TutorialTypes.CharacterSelect_Upgrade);
			Singleton<GameManager>.Instance.TutorialManagerRef.ShowInterfaceTutorial(gameObject.name,true);
		}
	}
	/// <summary>
	/// Scales the object to 1.2 over 2 seconds. The coroutine then waits those 2 seconds and scales
	/// it back to 1 over 0.25 seconds, which is 2 divided by 8.
	/// </summary>
	void MakeTween(GameObject obj,bool back=false){
		float tweenTime=2f;
		TweenManager tMan=new TweenManager();
		if(!back){
			tMan.MakeTween(MoveTween.ScaleTo,obj,1.2f,1.2f,1.2f,tweenTime,iTween.EaseType.easeOutElastic,false,"OnCompleteTween",null,0,"");
			StartCoroutine(ReverseTween(obj,tweenTime));
		}else{
			tMan.MakeTween(MoveTween.ScaleTo,obj,1f,1f,1f,tweenTime/8,iTween.EaseType.easeOutExpo,false,"OnCompleteTween",null,0,"");

		}
	}
	IEnumerator ReverseTween(GameObject obj,float time){
		yield return new WaitForSeconds(time);
		MakeTween(obj,true);
	}
	void ChangeMonsterSlots(){
		for(int i=0;i<nrOfCharactersPerColor;i++){
			// For example, gem 2, character 1 and visual upgrade 3 give
			// "Characters/Character2_1_u3".
			characterSlots[i].characterImage.sprite=Resources.Load<Sprite>("Characters/Character"+selectedGem+"_"+i+"_u"+GameStatus.GetVisualBombUpgrade (selectedGem, i));

			characterSlots[i].name.text=GameStatus.GetAnimalName(selectedGem,i);
			characterSlots[i].bomb.sprite=bombPictures[selectedGem].type[(int)GameStatus.GetBombType(selectedGem,i)];
			bool characterIsLocked=GameStatus.MonsterIsLocked(selectedGem,i);
			Debug.Log("Character "+i+" isLocked "+characterIsLocked);
			if(characterIsLocked){
				// A locked character shows card progress instead of its name, and its button is
				// disabled.
				DeactivateSlot(characterSlots[i],selectedGem,i);
			}else{
				Debug.Log(characterSlots[i].name);
				ActivateSlot(characterSlots[i]);
				if(GameStatus.UpgradesAreAvailable(selectedGem,i)){
					characterSlots[i].exclamation.SetActive(true);
				}else{
					characterSlots[i].exclamation.SetActive(false);
				}
			}
		}
	}
	void ActivateSlot (CharacterSlot slot)
	{
		slot.buttonScript.enabled=true;
		for(int i=0;i<slot.bars.Length;i++){
			slot.bars[i].gameObject.SetActive(false);
		}
		slot.progress.SetActive(false);
		slot.name.gameObject.SetActive(true);
	}
	void DeactivateSlot (CharacterSlot slot, int selectedGem,int type)
	{
		slot.buttonScript.enabled=false;
		slot.exclamation.SetActive(false);
		// The row is floor(cards × 9 / required). For example, 4 of 10 cards gives floor(36/10) =
		// 3, which selects row {1,2,1,0}. The row stays within 0 to 8 only while cards are fewer
		// than required.
		int barIndex=Mathf.FloorToInt((GameStatus.NrOfCards[selectedGem][type]*barStructure.Length)/(float)GameStatus.requiredNrOfCards[selectedGem][type]);
		Debug.Log("INDEX"+barIndex);
		for(int i=0;i<slot.bars.Length;i++){
			slot.bars[i].gameObject.SetActive(true);
			slot.bars[i].sprite=barTextures[barStructure[barIndex][i]];
		}
		slot.progress.SetActive(true);
		slot.name.gameObject.SetActive(false);
		slot.nrOfCards.text=GameStatus.NrOfCards[selectedGem][type]+"/"+GameStatus.requiredNrOfCards[selectedGem][type];
		// The fill is cards / required, so 4 of 10 cards gives 0.4.
		slot.greenBar.fillAmount=GameStatus.NrOfCards[selectedGem][type]/(float)GameStatus.requiredNrOfCards[selectedGem][type];
	}
	/// <summary>
	/// Fills the upgrade view for selectedGem and selectedCharacter. When animate is true, it also
	/// plays the upgrade effects and pulses the stat texts.
	/// </summary>
	void ActivateCharacters(bool animate){
		int currentVisualUpgrade=GameStatus.GetVisualBombUpgrade (selectedGem, selectedCharacter);
		int currentUpgrade=UpgradeValues[selectedGem][selectedCharacter];
		Debug.Log("ACTIVATE CHARACTERS currentVisualUpgrade "+currentVisualUpgrade +"currentUpgrade "+currentUpgrade);
		for(int i=0;i<barUpgradesHolder.childCount;i++){
			// Shows the first currentUpgrade children of the bar holder. For example, level 5
			// shows children 0 to 4.
			if(i<currentUpgrade){
				barUpgradesHolder.GetChild(i).gameObject.SetActive(true);
			}else{
				barUpgradesHolder.GetChild(i).gameObject.SetActive(false);

			}
		}
		UpdateExclamation();
		bombDamageText.text=GameStatus.GetBombDamage(selectedGem,selectedCharacter).ToString();
		fruitDamageText.text=GameStatus.GetFruitDamage(selectedGem).ToString();
		nextBombDamageText.text=GameStatus.GetNextBombDamage(selectedGem,selectedCharacter).ToString();
		nextFruitDamageText.text=GameStatus.GetNextFruitDamage(selectedGem).ToString();
		bombRadius.text=GameStatus.GetBombRadius(selectedGem,-1).ToString();
		nextBombRadius.text=GameStatus.GetNextBombRadius(selectedGem,selectedCharacter).ToString();
		characterName.text=GameStatus.GetAnimalName(selectedGem,selectedCharacter);


		bombFromUpgrades.sprite=Resources.Load<Sprite>("Textures/FinalBombsNormal/"+(GemObjects)selectedGem+GameStatus.GetBombType(selectedGem,selectedCharacter));
		Debug.Log("aaaaaaaaaaaa "+bombFromUpgrades.sprite);
		bombDamageImage.sprite=Resources.Load<Sprite>("Textures/FinalBombsNormal/"+(GemObjects)selectedGem+GameStatus.GetBombType(selectedGem,selectedCharacter));
		bombRadiusImage.sprite=Resources.Load<Sprite>("Textures/FinalBombsNormal/"+(GemObjects)selectedGem+GameStatus.GetBombType(selectedGem,selectedCharacter));
		fruitDamageImage.sprite=normalColors[selectedGem];

		// Removes the previously shown character before instantiating the current one, so the
		// holder keeps one model.
		if(upgradeedCharacterHolder.childCount>0){
			Destroy(upgradeedCharacterHolder.GetChild(0).gameObject);
		}
		GameObject character=Instantiate(Resources.Load<GameObject>("UIAnimals/AnimalUI_"+selectedGem+"_"+selectedCharacter));
		
		character.transform.SetParent(upgradeedCharacterHolder,false);
		MonsterUpgradeScript monsterScript=character.GetComponent<MonsterUpgradeScript>();
		monsterScript.SetVisualUpgrade(currentVisualUpgrade);
		if(animate){
			character.transform.GetChild(0).GetComponent<Animator>().SetTrigger("UpgradeAnimation");
			upgradeParticles.SetActive(false);
			upgradeParticles.SetActive(true);
		
			MakeTween(bombDamageText.gameObject);
			MakeTween(fruitDamageText.gameObject);
			MakeTween(bombRadius.gameObject);
		}
		// Fills exactly four entries, so upgradeBarCharacters needs at least four.
		for(int i=0;i<4;i++){
			upgradeBarCharacters[i].sprite=Resources.Load<Sprite>("Characters/Character"+selectedGem+"_"+selectedCharacter+"_u"+i);
		}
		for (int i = 0; i < upgradeBarCharacters.Length; i++) {
			// Entry i is white when the visual upgrade is at least i. For example, visual upgrade
			// 1 lights entries 0 and 1 and blacks out the rest.
			if(GameStatus.GetVisualBombUpgrade (selectedGem, selectedCharacter)>=i){
				upgradeBarCharacters[i].color=Color.white;
			}else{
				upgradeBarCharacters[i].color=Color.black;
			}
		}
		// A price of 0 at the current level means no further upgrade. The price and next stats
		// show "-" and the upgrade button is disabled.
		if(GameStatus.price[selectedGem][selectedCharacter][currentUpgrade]==0){
			priceText.text="-";
			priceText.color=Color.red;
			upgradeButtonAnimator.SetTrigger("DontAnimate");
			nextBombDamageText.text="-";
			nextFruitDamageText.text="-";
			nextBombRadius.text="-";
			upgradeButtonAnimator.transform.parent.GetComponent<MyButton>().enabled=false;
		}else{
			upgradeButtonAnimator.transform.parent.GetComponent<MyButton>().enabled=true;
			priceText.text=GameStatus.price[selectedGem][selectedCharacter][currentUpgrade].ToString();
			// The price turns white and the button animates only when the player has enough
			// diamonds.
			if(GameStatus.TotalDiamonds>=GameStatus.price[selectedGem][selectedCharacter][currentUpgrade]){
				priceText.color=Color.white;
				upgradeButtonAnimator.SetTrigger("Animate");
			}else{
				priceText.color=Color.red;
				upgradeButtonAnimator.SetTrigger("DontAnimate");
			}
		}
	}
	public override void PerformClickActionsPopup (GameObject button)
	{
		if(button.name==AllButtons.BackButton.ToString()){
			if(isCharacter){
				ClosePopup();
			}else{
				GoToCharacter();
			}
			// Back returns here at once, so no other button check runs for it.
			return;
		}
		if(button.name=="ExitButton"){
			ClosePopup();
		}
		if(button.name.Contains("Color")){
			int nr=0;
			// A color button "Color_N" selects gem N. A failed parse selects gem 0.
			int.TryParse(button.name.Split('_')[1],out nr);
			selectedGem=nr;
			ChangeSelectedGem();
			if(isCharacter){
				TutorialManager.TriggerInterfaceTutorialDone();
				characterAnimator.SetTrigger("ChangeGem");				
				AnimatorManager.onDoneAnimation+=AnimationDone;
			}else{
				
				characterAnimator.SetTrigger("GoToCharacter");
				AnimatorManager.onDoneAnimation+=AnimationDone;
			}
			
		}
		if(button.name=="CoinsButton"){
			AssetsLoader.Load(PopupNames.ShopPopup_Coins.ToString());
		}
		if(button.name=="DiamondsButton"){
			AssetsLoader.Load(PopupNames.ShopPopup_Diamonds.ToString());
		}
		if(button.name=="UpgradeButton"){
			// Upgrades stop once the level reaches 20. The price array is indexed by the current
			// level before the increment.
			if(UpgradeValues[selectedGem][selectedCharacter]<20)
			{
				TutorialManager.TriggerInterfaceTutorialDone();
				if(GameStatus.TotalDiamonds>=GameStatus.price[selectedGem][selectedCharacter][UpgradeValues[selectedGem][selectedCharacter]]){
					GameStatus.TotalDiamonds-=GameStatus.price[selectedGem][selectedCharacter][UpgradeValues[selectedGem][selectedCharacter]];
					// The new level lives only in the cached array until OnDestroy writes it back
					// and saves.
					UpgradeValues[selectedGem][selectedCharacter]++;
					ActivateCharacters(true);
				}else{
					AssetsLoader.Load(PopupNames.ShopPopup_Diamonds.ToString());
				}
			}
		}
		int selectedMonster=0;
		// Any button whose name parses to a nonzero number is a character button, so "1" selects
		// character 0. Other names parse to 0 and are ignored.
		int.TryParse(button.name,out selectedMonster);
		if(selectedMonster!=0)
		{
			selectedCharacter=selectedMonster-1;
			TutorialManager.TriggerInterfaceTutorialDone();
			GoToUpgrade();
		}
	}
	public override void ClosePopup(bool _enableInterface=true,UnityEngine.Events.UnityAction actionWhenPopupCLoses=null)
	{
		// Puts TopInterface back under its original parent before the base class closes the popup.
		topInterface.SetParent(oldTopParent,false);
		base.ClosePopup(_enableInterface,actionWhenPopupCLoses);
	}
	public override void EnablePopup ()
	{
		Debug.Log("ENABLE POPUP");
		base.EnablePopup ();
	}

	/// <summary>
	/// Unsubscribes AnimationDone, then writes the cached upgrade levels back to GameStatus and
	/// saves them.
	/// </summary>
	public override void OnDestroy ()
	{
		base.OnDestroy ();
		AnimatorManager.onDoneAnimation-=AnimationDone;
		GameStatus.AllBombUpgrades=UpgradeValues;
		Singleton<GameManager>.Instance.GameStatus.SaveGameStatus();
	}

}
