/*
 * Runs a store screen of three item categories with three items each, browsed with prev and next
 * buttons. Start picks category 1, and HandleItems resets to its first item before calling
 * ShowPrevNext. ShowPrevNext moves the item index within 1 to 3 and then calls HandleCoinsAndLock,
 * which refreshes the sprite, the price from GameConstants.itemCostArray and the lock icon.
 * HandlePurchase reads the price, indices and lock state those calls leave behind. Category 1
 * items can be bought repeatedly and add arrows. Other categories record ownership in PlayerPrefs
 * keys "CR_Item_" + category + index and set the current character or background.
 */
using UnityEngine;
using System.Collections;

public class StoreScreen : MonoBehaviour {
	
	public GameObject CurrItem;
	public GameObject GO_CurrItemCoins;
	public GameObject CurrItemCoinBox;
	public GameObject TotalCoins;
	public GameObject OverlayBG;
	public GameObject Btn_Prev;
	public GameObject Btn_Next;
	public GameObject LockIcon;
	public GameObject Btn_Select;
	
	private int currItemCoins;
	private int itemNmbr		= 1;
	private int itemNmbrCount	= 1;
	/// <summary>
	/// Indexed by itemNmbrCount, which runs 1 to 3, so slot 0 is never read; buying item 2 of
	/// category 1 adds 5 arrows.
	/// </summary>
	private int[] currArrowArray = {0, 1, 5, 10};
	
	/// <summary>
	/// Both positions differ only in z, so hiding pushes the price box back in depth rather than
	/// disabling it.
	/// </summary>
	Vector3 showCurrItemCoinBox = new Vector3(-2f, 1.75f, -1f);
	Vector3 hideCurrItemCoinBox = new Vector3(-2f, 1.75f, 5f);
	
	void Start () {
		
		//--- for ga
		GameObject.Find("PersistantManager").SendMessage("GALogScreen", "StoreScreen");
		
		Time.timeScale = 1;
		
		HandleItems(1);
		
		TotalCoins.GetComponent<tk2dTextMesh>().text = GameConstants.totalCoins.ToString();
		TotalCoins.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void Update () {
	
	}
	
	//--- sets the first item of the chosen category
	void HandleItems(int val){
		// Resetting the count to 1 before ShowPrevNext(1) keeps the prev branch from decrementing,
		// so prev is hidden and next is shown.
		itemNmbr 			= val;
		itemNmbrCount 		= 1;
		
		// Sprite names are concatenated; for example, category 2 gives "Bg_OverlayerBox02" and
		// "Item_21".
		OverlayBG.GetComponent<tk2dSprite>().SetSprite("Bg_OverlayerBox0" + itemNmbr);
		CurrItem.GetComponent<tk2dSprite>().SetSprite("Item_" + itemNmbr + "1");
		
		ShowPrevNext(1);
	}
	
	//--- shows prev. and next. buttons
	void ShowPrevNext(int val){
		bool showButton = true;
		
		// From count 3, a prev step gives 2 and shows both buttons. Any val other than 1 or 2
		// leaves the buttons alone but still refreshes.
		if(val == 1){ //prev.
			if(itemNmbrCount > 1 && val == 1){
				itemNmbrCount --;
			}
			
			if(itemNmbrCount <= 1){
				showButton = false;
			}
			
			Btn_Prev.renderer.enabled 						= showButton;
			Btn_Prev.GetComponent<tk2dButton>().enabled		= showButton;
			
			Btn_Next.renderer.enabled 						= true;
			Btn_Next.GetComponent<tk2dButton>().enabled		= true;
		} else if(val == 2){ //next
			if(itemNmbrCount < 3 && val == 2){
				itemNmbrCount ++;
			}
			
			if(itemNmbrCount >= 3){
				showButton = false;
			}
			
			Btn_Next.renderer.enabled 						= showButton;
			Btn_Next.GetComponent<tk2dButton>().enabled		= showButton;
			
			Btn_Prev.renderer.enabled 						= true;
			Btn_Prev.GetComponent<tk2dButton>().enabled		= true;
		}
		
		HandleCoinsAndLock();
	}
	
	//--- handles coins of current item
	void HandleCoinsAndLock(){
		//--- updates item's sprite
		CurrItem.GetComponent<tk2dSprite>().SetSprite("Item_"+itemNmbr+itemNmbrCount);
		
		//--- gets the item's value
		currItemCoins = GameConstants.itemCostArray[itemNmbr-1, itemNmbrCount-1];
		
		//--- sets the values to the text fields
		GO_CurrItemCoins.GetComponent<tk2dTextMesh>().text 	= currItemCoins.ToString();
		TotalCoins.GetComponent<tk2dTextMesh>().text 		= GameConstants.totalCoins.ToString();
		
		//--- updates the frontend
		GO_CurrItemCoins.GetComponent<tk2dTextMesh>().Commit();
		TotalCoins.GetComponent<tk2dTextMesh>().Commit();
		
		// Category 1 always shows the price and locks only when the price exceeds the total. Other
		// categories hide the price once owned and lock only when unowned and unaffordable.
		bool locked = true;
		
		//--- shows,hides UI based on the conditions
		if(itemNmbr == 1){
			CurrItemCoinBox.transform.localPosition = showCurrItemCoinBox;
			
			if(currItemCoins <= GameConstants.totalCoins){
				locked = false;
			} else {
				locked = true;
			}
		} else if(currItemCoins <= GameConstants.totalCoins && PlayerPrefs.GetInt("CR_Item_" + itemNmbr + itemNmbrCount) < 1){
			CurrItemCoinBox.transform.localPosition = showCurrItemCoinBox;
			locked = false;
		} else if(PlayerPrefs.GetInt("CR_Item_" + itemNmbr + itemNmbrCount) > 0){
			CurrItemCoinBox.transform.localPosition = hideCurrItemCoinBox;
			locked = false;
		} else {
			CurrItemCoinBox.transform.localPosition = showCurrItemCoinBox;
			locked = true;
		}
		
		LockIcon.renderer.enabled = locked;
	}
	
	//--- handles the total coins when player tries to buy something
	void HandlePurchase(){
		
		//--- so player can go and buy stuff from needcoin button even tho the button is hidden
		if(currItemCoins > GameConstants.totalCoins && LockIcon.renderer.enabled == true){
			// Instead of buying, the fade background is shown for one second.
			HandleNoCoins(1);
		} else {
			
			// An owned item in categories 2 or 3 skips the deduction but still reaches the switch,
			// so reselecting it costs nothing.
			if(itemNmbr > 1 && PlayerPrefs.GetInt("CR_Item_" + itemNmbr + itemNmbrCount) < 1){
				
				CurrItemCoinBox.transform.localPosition = hideCurrItemCoinBox;
				
				PlayerPrefs.SetInt("CR_Item_" + itemNmbr + itemNmbrCount, 1); //call this before subtracting coins! :)
				
				GameConstants.totalCoins -= currItemCoins;
			} else if(itemNmbr == 1){
				// Each purchase deducts the price. If the remainder can no longer cover it, the
				// lock is shown so the next tap goes to HandleNoCoins.
				GameConstants.totalCoins -= currItemCoins;
				
				if(itemNmbr == 1 && currItemCoins > GameConstants.totalCoins){
					LockIcon.renderer.enabled = true;
				}
			}
			
			switch (itemNmbr){
			case 1:
				GameConstants.currArrows += currArrowArray[itemNmbrCount];
				break;
			
			case 2:
				GameConstants.currChar = itemNmbrCount;
				break;
			
			case 3:
				GameConstants.currBG = itemNmbrCount;
				break;
			}
			
			TotalCoins.GetComponent<tk2dTextMesh>().text 		= GameConstants.totalCoins.ToString();
			TotalCoins.GetComponent<tk2dTextMesh>().Commit();
			
			//UnlockAchievement when these items r bought
			if ( (PlayerPrefs.GetInt("CR_Item_22") == 1) && (PlayerPrefs.GetInt("CR_Item_23") == 1))
			{
				// This needs items 2 and 3 of category 2 to be owned.
				Achievements.UnlockAch (Achievements.AVATAR_KING);
			}
			// This needs items 2 and 3 of category 3 to be owned.
			if ( (PlayerPrefs.GetInt("CR_Item_32") == 1) && (PlayerPrefs.GetInt("CR_Item_33") == 1))
			{
				Achievements.UnlockAch (Achievements.NATURE_LOVER);
			}
			
			Debug.Log("Total Coins = " + GameConstants.totalCoins);
			Debug.Log("Curr Item Coins = " + currItemCoins);
		}
	}
	
	/// <summary>
	/// The val argument is ignored.
	/// </summary>
	void HandleNoCoins(int val){
		GameObject.Find("BG_Fade").SendMessage("Show");
		
		StartCoroutine(HideHNC());
	}
	
	IEnumerator HideHNC(){
		yield return new WaitForSeconds(1);
		
		GameObject.Find("BG_Fade").SendMessage("Hide");
	}
	
	void GetCoins(){
		
		GameObject.Find("PersistantManager").SendMessage("ShowAdColonyVd", 1);
	}
	
	void ShowIntroScreen(){
		Application.LoadLevel("02_IntroScreen");
	}
}
