/*
 * Draws an in-app purchase screen for a levels pack, a weapons pack and a repeatable bombs pack
 * through Unibill, plus a scrollable log of billing events. Start checks for the inventory
 * resource, subscribes the handlers, initialises Unibiller and reapplies products already owned to
 * GameUtils. OnGUI draws the windows and pauses time while they are shown. A buy click sets a flag
 * for that product and starts the purchase; onPurchased grants the product only when its flag is
 * set, then saves the game details. When debug is on, most steps append timestamped lines to
 * GameUtils.PurchaseHistory.
 */
using UnityEngine;
using Unibill.Demo;

[AddComponentMenu("Unibill/UnibillDemo")]
public class PurchasesWindow : MonoBehaviour
{

	GUIUtils guiUtils;
	public GUIStyle toggleStyleSelected;
	public GUIStyle toggleStyleInterent;
	public GUIStyle toggleStyleUnselected;
	public GUIStyle toggleStyleMinus;
	public GUIStyle purchasesWindowStyle;
	public GUIStyle purchasesBackButton;
	public GUIStyle labelHeadingPurchases;
	/// <summary>
	/// When true, billing events are logged to PurchaseHistory, the back button shifts left and the
	/// history button is drawn.
	/// </summary>
	bool debug = true;

	bool showPurchasesWindow = false;
	bool showItemDetailsScreen = false;


	public Texture2D levels;
	public Texture2D weapons;
	public Texture2D bombs;
	public Texture2D IconGreenTick;

	/// <summary>
	/// Both rectangles are computed once in Start from screen percentages and are not updated when
	/// the screen size changes.
	/// </summary>
	private Rect purchasesWindow;
	Rect itemsRect;
	/// <summary>
	/// Heading placed above the history text; it includes the device identifier from GameUtils.
	/// </summary>
	string messageTitle;
	Unibill.Demo.ComboBox box;
	GUIContent[] comboBoxList;
	public Vector2 scrollPosition = Vector2.zero;
	public GUIStyle messageTextStyle;
	public GUIStyle historyWindowStyle;
	public GUIStyle historyButtonStyle;
	public GUIStyle historyCloseStyle;
	int selectedItemIndex;
	private PurchasableItem[] purchasableItems;

	/// <summary>
	/// Each flag is set when this window starts a purchase of that product and cleared when
	/// onPurchased grants it. A completion event arriving while the flag is false is logged but
	/// grants nothing.
	/// </summary>
	bool purchasedBombs = false;
	bool purchasedWeapons = false;
	bool purchasedLevels = false;

	/// <summary>
	/// Returns the cached component, or instantiates the Resources prefab Prefabs/PurchasesWindow
	/// and caches its component. The Unity bool test on mInstance is false once the cached object
	/// is destroyed, so a new copy is loaded in that case.
	/// </summary>
	public static PurchasesWindow Instance
	{        
		get
		{
			PurchasesWindow instance;
			if (mInstance)
				instance = mInstance;
			else
			{
				instance = ((GameObject)Instantiate (Resources.Load ("Prefabs/PurchasesWindow"))).GetComponent<PurchasesWindow> ();
				mInstance = instance;
			}
			return instance;
		}	
	}

	static PurchasesWindow mInstance;
	
	protected void Start()
	{

		//Initilise GUI
		guiUtils = new GUIUtils ();
		// Offsets of 5 and sizes of 90 in the percent units leave an equal 5 on each side, which
		// centres the window.
		purchasesWindow = new Rect (guiUtils.ScreenWidthPercent (5), guiUtils.ScreenHeightPercent (5), guiUtils.ScreenWidthPercent (90), guiUtils.ScreenHeightPercent (90));
		itemsRect = new Rect (guiUtils.ScreenWidthPercent (2), guiUtils.ScreenHeightPercent (5), guiUtils.ScreenWidthPercent (96), guiUtils.ScreenHeightPercent (90));
		messageTitle = "Purchase History: \n{" + GameUtils.UniqueIdentifier + "}\n";

		// Check that the user has imported their inventory
		if (Resources.Load("unibillInventory.json") == null)
		{
			if(debug)
			{
				GameUtils.PurchaseHistory += "\nBILLER - FATAL (No JSON File) You must define your purchasable inventory within the inventory editor!";
			}
			gameObject.SetActive(false);
			return;
		}

		// All six handlers are attached before Initialise is called, so any event that
		// initialisation raises reaches them.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;

		Unibiller.Initialise();
		// Products owned from earlier sessions get the same values onPurchased sets: fullVersion
		// for the levels pack, and weapon level 6 for the weapons pack.
		if (Unibiller.GetPurchaseCount (GameUtils.LevelsPackId) > 0) {
			GameUtils.fullVersion = true;
		}
		if (Unibiller.GetPurchaseCount (GameUtils.WeaponsPackId) > 0) {
			GameUtils.WeaponLevelEnabled = 6;
		}
	}
	
	/// <summary>
	/// Each frame a window is shown, timeScale is set to 0 again. Only the back button sets it back
	/// to 1, so closing the history window alone leaves the game paused while the purchases window
	/// is still open.
	/// </summary>
	void OnGUI()
	{

			
		if (showPurchasesWindow) {
			Time.timeScale = 0;
			GUI.Window (2, purchasesWindow, PurchasesWindowFunction, string.Empty,purchasesWindowStyle);
		}
		if(showItemDetailsScreen)
		{
			Time.timeScale = 0;
			GUI.Window (3, itemsRect, ItemDetailsWindowFunction, string.Empty,historyWindowStyle);
        }
    }
	
	/// <summary>
	/// Setting this to true opens the purchases window, and the next OnGUI pass pauses the game.
	/// </summary>
	public bool ShowPurchasesWindow{
		get { return showPurchasesWindow; }
		set { showPurchasesWindow = value; }
	}

	/// <summary>
	/// The scroll content is 500 percent of the screen height tall, which leaves room to scroll
	/// through a long history. The close button toggles the flag that OnGUI checks.
	/// </summary>
	void ItemDetailsWindowFunction(int windowID)
	{
		messageTextStyle.fontSize = guiUtils.ScreenHeightPercent (2);
		scrollPosition = GUI.BeginScrollView(new Rect(guiUtils.ScreenWidthPercent (2), guiUtils.ScreenHeightPercent (2),
		                                              guiUtils.ScreenWidthPercent (92), guiUtils.ScreenHeightPercent (75)), scrollPosition, new Rect(0, 0, guiUtils.ScreenWidthPercent (81), guiUtils.ScreenHeightPercent (500)));
		
			
		GUI.Label (new Rect (guiUtils.ScreenWidthPercent (2), guiUtils.ScreenHeightPercent (2),
		                     guiUtils.ScreenWidthPercent (95), guiUtils.ScreenHeightPercent (95)), messageTitle + GameUtils.PurchaseHistory, messageTextStyle);
			
		GUI.EndScrollView();
		
		// Subtracting closeXY, which is also the button size, puts the close button's right edge
		// at 52 percent of the width.
		int closeXY = guiUtils.ScreenHeightPercent (7);
		if(GUI.Button(new Rect(guiUtils.ScreenWidthPercent (52)-closeXY,guiUtils.ScreenHeightPercent (80),guiUtils.ScreenHeightPercent (7),guiUtils.ScreenHeightPercent (7)),string.Empty,historyCloseStyle))
		{
			showItemDetailsScreen = !showItemDetailsScreen;
		}
		
	}
	
	/// <summary>
	/// Stores Unibiller.AllPurchasableItems in purchasableItems and returns one block of field
	/// lines per item. With no items, only the heading is returned.
	/// </summary>
	private string PrintAllPurchasableItems()
	{
		purchasableItems = Unibiller.AllPurchasableItems;
		
		string values = "\n-- Item --\n";
		for (int i = 0; i < purchasableItems.Length; i++)
		{
			values += "\n" + "localizedTitle: " + purchasableItems[i].localizedTitle + 
				"\n" + "AvailableToPurchase: " + purchasableItems[i].AvailableToPurchase  + 
					"\n" + "description: "  + purchasableItems[i].description + 
					"\n" + "Id: "  + purchasableItems[i].Id + 
					"\n" + "localizedPrice: "  + purchasableItems[i].localizedPrice + 
					"\n" + "localizedPriceString: " + purchasableItems[i].localizedPriceString +
					"\n" + "isoCurrencySymbol: " + purchasableItems[i].isoCurrencySymbol + 
					"\n" + "name: " + purchasableItems[i].name + 
					"\n" + "priceInLocalCurrency: " + purchasableItems[i].priceInLocalCurrency + 
					"\n" + "PurchaseType: " + purchasableItems[i].PurchaseType;
		}
		return values;
	}
	
	/// <summary>
	/// Draws three product rows, with headings at 12, 32 and 53 percent of the height. Each row
	/// shows a tick if the product is owned, a buy button if it is not, or a connection hint if
	/// Unibiller has not initialised. The bombs row always shows a buy button.
	/// </summary>
	void PurchasesWindowFunction (int windowID) {
		
		GUIStyle styleRow = new GUIStyle(GUI.skin.button);
		styleRow.fontSize = guiUtils.ScreenHeightPercent (3);
		
		
		int labelLeftX = guiUtils.ScreenWidthPercent (10);
		int labelWidthX = guiUtils.ScreenWidthPercent (40);
		int labelHeight = guiUtils.ScreenHeightPercent (6);
		int buttonLeftX = guiUtils.ScreenWidthPercent (30);
		int buttonHeight = guiUtils.ScreenHeightPercent (7);
		int iconWidth = guiUtils.ScreenWidthPercent (25);
		// Levels 
		labelHeadingPurchases.fontSize = guiUtils.ScreenHeightPercent (3);
		GUI.Label(new Rect(labelLeftX,guiUtils.ScreenHeightPercent (12),labelWidthX,labelHeight),"Unlock Levels",labelHeadingPurchases);
		
		GUI.Label(new Rect(guiUtils.ScreenWidthPercent (15),guiUtils.ScreenHeightPercent (16),iconWidth,iconWidth),levels);
		
		if (Unibiller.Initialised) 
		{
			if(Unibiller.GetPurchaseCount(GameUtils.LevelsPackId) > 0)
			{
				GUI.Label(new Rect(guiUtils.ScreenWidthPercent (65),guiUtils.ScreenHeightPercent (20),buttonHeight,buttonHeight),string.Empty,toggleStyleSelected);
			}
			else
			{
				// The count is checked again inside the click before the flag is set and the
				// purchase starts, so a purchase is only started while the levels pack is not
				// owned.
				if(GUI.Button(new Rect(guiUtils.ScreenWidthPercent (55),guiUtils.ScreenHeightPercent (20),buttonLeftX,buttonHeight),"Buy $0.99",styleRow))
				{
					if(Unibiller.GetPurchaseCount(GameUtils.LevelsPackId) == 0)
					{
						purchasedLevels = true;											
						if(debug)
						{
							GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] Buy Levels...";
						}

						Unibiller.initiatePurchase(GameUtils.LevelsPackId,string.Empty);
					}
				}		
			}	
		}
		else
		{
			GUI.Label(new Rect(guiUtils.ScreenWidthPercent (65),guiUtils.ScreenHeightPercent (20),buttonHeight,buttonHeight),string.Empty,toggleStyleInterent);
			labelHeadingPurchases.fontSize = guiUtils.ScreenHeightPercent (2);
			GUI.Label(new Rect(guiUtils.ScreenWidthPercent(59),guiUtils.ScreenHeightPercent (28),buttonHeight,buttonHeight),"Check Connection",labelHeadingPurchases);
		}
		//Weapons Pack
		labelHeadingPurchases.fontSize = guiUtils.ScreenHeightPercent (3);
		GUI.Label(new Rect(labelLeftX,guiUtils.ScreenHeightPercent (32),labelWidthX,guiUtils.ScreenHeightPercent (6)),"Unlock Weapons Pack",labelHeadingPurchases);
		
		GUI.Label(new Rect(guiUtils.ScreenWidthPercent (15),guiUtils.ScreenHeightPercent (36),iconWidth,iconWidth),weapons);
		
		if (Unibiller.Initialised) 
		{
			if(Unibiller.GetPurchaseCount(GameUtils.WeaponsPackId) > 0)
			{
				GUI.Label(new Rect(guiUtils.ScreenWidthPercent (65),guiUtils.ScreenHeightPercent (40),buttonHeight,buttonHeight),string.Empty,toggleStyleSelected);
			}
			else
			{
				if(GUI.Button(new Rect(guiUtils.ScreenWidthPercent (55),guiUtils.ScreenHeightPercent (40),buttonLeftX,buttonHeight),"Buy $0.99",styleRow))
				{
					if(Unibiller.GetPurchaseCount(GameUtils.WeaponsPackId) == 0)
					{
						purchasedWeapons = true;
						if(debug)
						{
							GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] Buy Weapons Pack...";
						}
						Unibiller.initiatePurchase(GameUtils.WeaponsPackId,string.Empty);
					}
				}
			}
		}
		else
		{
			GUI.Label(new Rect(guiUtils.ScreenWidthPercent (65),guiUtils.ScreenHeightPercent (40),buttonHeight,buttonHeight),string.Empty,toggleStyleInterent);
			labelHeadingPurchases.fontSize = guiUtils.ScreenHeightPercent (2);
			GUI.Label(new Rect(guiUtils.ScreenWidthPercent(59),guiUtils.ScreenHeightPercent (48),buttonHeight,buttonHeight),"Check Connection",labelHeadingPurchases);
		}
		
		
		// Bombs
		labelHeadingPurchases.fontSize = guiUtils.ScreenHeightPercent (3);
		GUI.Label(new Rect(labelLeftX,guiUtils.ScreenHeightPercent (53),labelWidthX,labelHeight),"5 Pack of Bombs",labelHeadingPurchases);
		labelHeadingPurchases.fontSize = guiUtils.ScreenHeightPercent (2);
		GUI.Label(new Rect(labelLeftX,guiUtils.ScreenHeightPercent (56),labelWidthX,labelHeight),"(Buy as many times as you like)",labelHeadingPurchases);
		GUI.Label(new Rect(guiUtils.ScreenWidthPercent (15),guiUtils.ScreenHeightPercent (60),iconWidth,iconWidth),bombs);
		// No purchase count is checked for bombs, so this product can be bought again and again,
		// and each click sets purchasedBombs again.
		if (Unibiller.Initialised) {

			if(GUI.Button(new Rect(guiUtils.ScreenWidthPercent (55),guiUtils.ScreenHeightPercent (64),buttonLeftX,buttonHeight),"Buy $0.99",styleRow))
			{					
				purchasedBombs = true;
				//Purchase a consumable
				Unibiller.initiatePurchase(GameUtils.BombsPackId, string.Empty);
			}
		}
		else
		{
			GUI.Label(new Rect(guiUtils.ScreenWidthPercent (65),guiUtils.ScreenHeightPercent (64),buttonHeight,buttonHeight),string.Empty,toggleStyleInterent);
			labelHeadingPurchases.fontSize = guiUtils.ScreenHeightPercent (2);
			GUI.Label(new Rect(guiUtils.ScreenWidthPercent(59),guiUtils.ScreenHeightPercent (72),buttonHeight,buttonHeight),"Check Connection",labelHeadingPurchases);
		}
		
		// The button's right edge sits at backButtonLeftX. With debug on, it moves from 50 to 40
		// percent so it sits left of the history button drawn at 50 percent.
		int backButtonHeight = guiUtils.ScreenHeightPercent (7);
		int backButtonLeftX = guiUtils.ScreenWidthPercent (50);
		if (debug) {
			backButtonLeftX = guiUtils.ScreenWidthPercent (40);
		}
		if (GUI.Button (new Rect (backButtonLeftX - backButtonHeight, guiUtils.ScreenHeightPercent (80), guiUtils.ScreenHeightPercent (7), guiUtils.ScreenHeightPercent (7)), string.Empty, purchasesBackButton)) {
			// This is the only place that sets timeScale back to 1 and so resumes the game.
			Time.timeScale = 1;
			showPurchasesWindow = false;
		}

		if (debug) {
			if (GUI.Button (new Rect (guiUtils.ScreenWidthPercent (50), guiUtils.ScreenHeightPercent (80), guiUtils.ScreenHeightPercent (7), guiUtils.ScreenHeightPercent (7)), string.Empty, historyButtonStyle)) {
				showItemDetailsScreen = !showItemDetailsScreen;
			}
		}
	}
	
	/// <summary>
	/// Every state except FAILED_TO_INITIALISE counts as ready. On failure, the biller's errors are
	/// written to the history.
	/// </summary>
	void onBillerReady(UnibillState state)
	{
		
		if(debug)
		{
			GameUtils.PurchaseHistory += "\nBILLER State: " + state;
		}
		if (state != UnibillState.FAILED_TO_INITIALISE) {
			if(debug)
			{
				GameUtils.PurchaseHistory += "\nBILLER IS READY...";
			}

		} else {
			if(debug)
			{
				GameUtils.PurchaseHistory += "\nBILLER IS NOT READY...";
			}

			WriteUnibillErrors();
		}
	}

	/// <summary>
	/// hh is a 12-hour clock with no AM/PM marker, so 03:05 and 15:05 print the same way. The / is
	/// replaced by the current culture's date separator.
	/// </summary>
	string GetDateStr()
	{
		System.DateTime localDate = System.DateTime.Now;
		string formatStr = "MMM/dd/yyyy hh:mm:ss";
		string dateStr = localDate.ToString(formatStr);
		return dateStr;
	}

	void onTransactionsRestored(bool success)
	{
		if(debug)
		{
			GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] Transactions restored.";
		}

		
	}
	
	/// <summary>
	/// Levels and weapons are matched on Id, while bombs are matched on LocalId. A bombs grant adds
	/// 5 to NumberOfBombs, for example 3 becomes 8. SaveGameDetails runs for every completion
	/// event, whether or not anything was granted.
	/// </summary>
	void onPurchased(PurchaseEvent e)
	{

		if(debug)
		{
			GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] Purchase OK: " + e.PurchasedItem.Id + "\nReceipt: " + e.Receipt;
		}
		if (e.PurchasedItem.Id == GameUtils.LevelsPackId) {
			if(purchasedLevels)
			{
				purchasedLevels = false;
				GameUtils.fullVersion = true;
				if(debug)
				{
					GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] All Levels Enabled.";
				}
			}			
		} else if (e.PurchasedItem.Id == GameUtils.WeaponsPackId) {
			if(purchasedWeapons)
			{
				purchasedWeapons = false;
				GameUtils.WeaponLevelEnabled = 6;
				if(debug)
				{
					GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] Weapons Pack Enabled.";
				}
			}
		} else if (e.PurchasedItem.LocalId == GameUtils.BombsPackId) {
			if(purchasedBombs)
			{
				purchasedBombs = false;
				if(debug)
				{
					GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] Bombs Pack Added (5 Bombs).";
				}
				if(debug)
				{
					GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] # Bombs before purchase : " + GameUtils.NumberOfBombs ;
				}
				GameUtils.NumberOfBombs += 5;
				if(debug)
				{
					GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] # Bombs after purchase : " + GameUtils.NumberOfBombs;
				}
			}
		}
		GameUtils.SaveGameDetails ();
	}
	
	void onCancelled(PurchasableItem item)
	{
		if(debug)
		{
			GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] Purchase cancelled: " + item.Id;
		}
		
	}
	
	void onDeferred(PurchasableItem item)
	{
		if(debug)
		{
			GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] Purchase deferred: " + item.Id;
		}
	}
	
	/// <summary>
	/// Logs the failed item and then writes every error Unibiller currently holds. The matching
	/// purchase flag is left set.
	/// </summary>
	void onFailed(PurchasableItem item)
	{
		if(debug)
		{
			GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] Purchase failed: " + item.Id;
		}
		WriteUnibillErrors();
	}
	
	/// <summary>
	/// Nothing is written when debug is false, even though the loop still runs over every error.
	/// </summary>
	void WriteUnibillErrors()
	{
		foreach(UnibillError i in Unibiller.Errors)
		{
			if(debug)
			{
				GameUtils.PurchaseHistory += "\n[" + GetDateStr() + "] ERROR: " + i;
			}
		}
	}
	
}
