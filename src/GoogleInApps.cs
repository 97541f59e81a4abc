/*
 * Drives in-app billing for the store buttons. PurchaseItem and RestorePurchase, reached through
 * notifications, record the requested productID and the isRestore flag, then query the inventory
 * for every id in _PGS.InAppIDS. The asynchronous queryInventorySucceededEvent uses those two
 * fields to consume owned consumables, grant an owned non-consumable, start a purchase or restore.
 * purchaseSucceeded applies the reward, records a Store analytics event and saves progress.
 * Because these fields carry intent from request to callback, a second request made before the
 * callback arrives overwrites them. OnEnable and OnDisable add and remove the same set of billing
 * handlers.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using IxlaVel.Gaming.Engine;

public class GoogleInApps : MonoBehaviour
{
	private string productID;
	/// <summary>
	/// A comma-terminated list of non-consumable ids, tested with Contains(id + ","), so
	/// "ws.removeads" matches and every id added here needs its trailing comma.
	/// </summary>
	private string nonConsuableProducts = "ws.removeads,";
	private bool isRestore;
	/// <summary>
	/// The coin label is taken from the pressed button's ExtraGameObject; only PurchaseItem sets
	/// it, so a restore updates whichever label was stored last, if any.
	/// </summary>
	private exSpriteFont exCoinsYouHave;
	void Awake()
	{
		NotificationCentre.AddObserver(this, "RestorePurchase");
		NotificationCentre.AddObserver(this, "PurchaseItem");
		isRestore = false;
	}
	
	private void OnEnable() 
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	private void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	/// <summary>
	/// Restores the purchase.
	/// </summary>
	/// <param name='args'>
	/// Arguments.
	/// </param>
	public void RestorePurchase(ButtonEventArgs args)
	{
		MyDebug.Log(args.Data);
		// An offline request stops here, hiding the progress dialog and clearing productID.
		if(!GameEngine.IsInternetConnection())
		{
			EtceteraAndroid.hideProgressDialog();
			productID = null;
			return;
		}
		isRestore = true;
		GoogleIAB.queryInventory(_PGS.InAppIDS);
	}

	/// <summary>
	/// Purchases the item.
	/// </summary>
	/// <param name='args'>
	/// Arguments.
	/// </param>
	private void PurchaseItem(ButtonEventArgs args)
	{
		MyDebug.Log("PurchaseItem Called:"+args.Data+"  "+args.Container.name);
		exCoinsYouHave = args.ExtraGameObject.GetComponent<exSpriteFont>();
		if(!GameEngine.IsInternetConnection())
		{
			EtceteraAndroid.hideProgressDialog();
			productID = null;
			return;
		}
		// productID and isRestore must be set before the query, because the inventory callback
		// reads them.
		productID = args.Data;
		isRestore = false;
		GoogleIAB.queryInventory(_PGS.InAppIDS);
	}

	/// <summary>
	/// Purchases the succeeded.
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	private void	purchaseSucceeded(string data)
	{
		// The collection is cleared first so the Add calls start from empty; the id is recorded
		// both as a value and as a key.
		_PGS.FuseAPIData.Clear();
		_PGS.FuseAPIData.Add("Successfull",data);
		_PGS.FuseAPIData.Add(data,"Successfull");
		FuseAPI.RegisterEvent("Store", _PGS.FuseAPIData);

		// Consuming a consumable lets it be bought again, while non-consumables stay owned.
		if(!nonConsuableProducts.Contains(data+","))
		{
			GoogleIAB.consumeProduct(data);
		}

		MyDebug.Log("MainMenu - purchased product: " + data);
		// Coin packs add to earnCoins only on a real purchase, so a restore never grants coins
		// again; remove-ads turns ads off in both cases, and only the alert text differs. Unknown
		// ids match no case but still reach the save below.
		switch (data.ToLower())
		{
		case "ws.coins.500":
			if(!isRestore)
			{
				GlobalConstant.earnCoins += 500f;
				EtceteraAndroid.showAlert("Purchase Successfully", "500 stars purchased succesfully.", "Ok");
				MyDebug.Log("ws.coins.500");
			}
			break;
		case "ws.coins.1250":
			if(!isRestore)
			{
				GlobalConstant.earnCoins += 1250f;
				MyDebug.Log("ws.coins.1250");
				EtceteraAndroid.showAlert("Purchase Successfully", "1250 stars purchased succesfully.", "Ok");
			}
			break;
		case "ws.coins.3000":
			if(!isRestore)
			{
				GlobalConstant.earnCoins += 3000f;
				MyDebug.Log("ws.coins.3000");
				EtceteraAndroid.showAlert("Purchase Successfully", "3000 stars purchased succesfully.", "Ok");
			}
			break;
		case "ws.coins.8000":
			if(!isRestore)
			{
				GlobalConstant.earnCoins += 8000f;
				MyDebug.Log("ws.coins.8000");
				EtceteraAndroid.showAlert("Purchase Successfully", "8000 stars purchased succesfully.", "Ok");
			}
			break;
		case "ws.removeads":
			MyDebug.Log("Pusr ::  ws.removeads");
			_PGS.PlayerProgress.IsShowAds = false;
			if(!isRestore)
			{
				EtceteraAndroid.showAlert("Purchase Successfully", "Remove Ad purchased succesfully.", "Ok");
			}
			else
			{
				EtceteraAndroid.showAlert("Purchase Successfully", "Restore purchased succesfully.", "Ok");
			}
			break;
		}
		
		// earnCoins is the working balance; it is written back into progress before saving, even
		// when no coins changed.
		_PGS.PlayerProgress.Coins = GlobalConstant.earnCoins;
		if (exCoinsYouHave != null)
		{
			exCoinsYouHave.text = _PGS.PlayerProgress.Coins.ToString();
		}
		_PGS.SavePlayerPreferences();
		EtceteraAndroid.hideProgressDialog ();
	}

	/// <summary>
	/// Billings the supported event.
	/// </summary>
	void billingSupportedEvent()
	{
		MyDebug.Log("billingSupportedEvent");
	}


	/// <summary>
	/// Billings the not supported event.
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	void billingNotSupportedEvent( string error )
	{
		MyDebug.Log("billingNotSupportedEvent: " + error);
	}


	/// <summary>
	/// Queries the inventory succeeded event.
	/// </summary>
	/// <param name='purchases'>
	/// Purchases.
	/// </param>
	/// <param name='skus'>
	/// Skus.
	/// </param>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		MyDebug.Log("Query Inventory Success" + purchases.Count + " : " + skus.Count);
		EtceteraAndroid.hideProgressDialog();
		MyDebug.Log(string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		if(purchases==null || skus==null)
		{
			EtceteraAndroid.showAlert("Purchase Failed", "Not able to retrive purchse list from Google, please try after some time.", "Ok");
			return;
		}
		// Example for a purchase: with nothing owned, the code goes straight to purchaseProduct;
		// an owned "ws.coins.500" is consumed first; if the requested "ws.removeads" is already
		// owned, it is granted again and the method returns without a new purchase.
		if(purchases.Count <= 0 && !isRestore)
		{
			GoogleIAB.purchaseProduct(productID);
		}
		else if(purchases.Count > 0 && !isRestore)
		{
			for(int i=0; i< purchases.Count; ++i)
			{
				// Consumables found here are consumed without granting any coins.
				if(!nonConsuableProducts.Contains(purchases[i].productId+","))
				{
					GoogleIAB.consumeProduct(purchases[i].productId);
				}
				else if(productID == purchases[i].productId)
				{
					purchaseSucceeded(purchases[i].productId);
					return;
				}
			}
			// Reached when the requested id is not an owned non-consumable, including after only
			// leftovers were consumed.
			GoogleIAB.purchaseProduct(productID);
		}
		else if (isRestore && purchases.Count > 0)
		{
			for(int i=0; i< purchases.Count; ++i)
			{
				if(!nonConsuableProducts.Contains(purchases[i].productId+","))
				{
					GoogleIAB.consumeProduct(purchases[i].productId);
				}
				else
				{
					MyDebug.Log("Hi.....");
					// Each owned non-consumable goes through purchaseSucceeded, which shows its
					// own alert before the summary below.
					purchaseSucceeded(purchases[i].productId);
				}

			}
			EtceteraAndroid.showAlert("Congratulation!", "Restore Sucessfully.", "Ok");
			// isRestore is cleared only on these two restore branches, so a purchase has to set it
			// false itself, as PurchaseItem does.
			isRestore = false;
		}
		else if(purchases.Count <= 0 && isRestore)
		{
			MyDebug.Log("Nothing to Restore");
			EtceteraAndroid.showAlert("Sorry!", "There are nothing to Restore.", "Ok");
			isRestore = false;
		}
	}
	
	
	/// <summary>
	/// Queries the inventory failed event.
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	void queryInventoryFailedEvent( string error )
	{
		MyDebug.Log("queryInventoryFailedEvent: " + error);
		// A failed query during a purchase still attempts to buy productID; during a restore it
		// only shows an alert and leaves isRestore set.
		if(!isRestore)
		{
			GoogleIAB.purchaseProduct(productID);
		}
		else
		{
			EtceteraAndroid.showAlert("Sorry!", "Restore Failed, Try after some time...", "Ok");
		}
	}
	
	
	/// <summary>
	/// Purchases the complete awaiting verification event.
	/// </summary>
	/// <param name='purchaseData'>
	/// Purchase data.
	/// </param>
	/// <param name='signature'>
	/// Signature.
	/// </param>
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		MyDebug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}


	/// <summary>
	/// Purchases the succeeded event.
	/// </summary>
	/// <param name='purchase'>
	/// Purchase.
	/// </param>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		EtceteraAndroid.hideProgressDialog();
		// Only the product id is passed on.
		purchaseSucceeded(purchase.productId);
	}


	/// <summary>
	/// Purchases the failed event.
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	void purchaseFailedEvent( string error , int a)
	{
		MyDebug.Log("MainMenu - purchase failed with error: " + error);
		EtceteraAndroid.showAlert("Purchase Failed!", "Purchase has been failed!\nTry Again...", "Ok");
		_PGS.FuseAPIData.Clear();
		// Records the id stored by the last request, not one taken from the error.
		_PGS.FuseAPIData.Add("Failed", productID);
		_PGS.FuseAPIData.Add(productID, "Failed");
		FuseAPI.RegisterEvent("Store", _PGS.FuseAPIData);
	}
	
	
	/// <summary>
	/// Consumes the purchase succeeded event.
	/// </summary>
	/// <param name='purchase'>
	/// Purchase.
	/// </param>
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		MyDebug.Log( "consumePurchaseSucceededEvent: " + purchase.productId );
	}
	
	/// <summary>
	/// Consumes the purchase failed event.
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	void consumePurchaseFailedEvent( string error )
	{
		MyDebug.Log( "consumePurchaseFailedEvent: " + error );
	}
}
