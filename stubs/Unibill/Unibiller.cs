// Stand-in for the Unibill billing plug-in: it reads the inventory and answers every purchase unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using UnityEngine;

namespace Unibill.Demo
{
    public class ComboBox
    {
    }
}

public enum UnibillState { SUCCESS, FAILED_TO_INITIALISE }

public enum UnibillError { UNIBILLER_MISSING_INVENTORY, UNIBILLER_INVALID_INVENTORY, UNIBILLER_UNKNOWN_ITEM, BILLER_PURCHASE_NOT_PAID }

public enum PurchaseType { Consumable, NonConsumable }

public class PurchasableItem
{
    public string Id { get; internal set; }
    public string LocalId { get { return Id; } }
    public PurchaseType PurchaseType { get; internal set; }
    public string name { get; internal set; }
    public string description { get; internal set; }
    public string localizedTitle { get { return name; } }
    public decimal priceInLocalCurrency { get; internal set; }
    public decimal localizedPrice { get { return priceInLocalCurrency; } }
    /// <summary>
    /// The currency is always USD and the price string always a dollar sign with two decimals in
    /// this stub, whatever the store and locale; Unibill takes both from the store.
    /// </summary>
    public string isoCurrencySymbol { get { return "USD"; } }
    public string localizedPriceString { get { return "$" + priceInLocalCurrency.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); } }
    /// <summary>
    /// Every item reports itself purchasable in this stub, with no store asked.
    /// </summary>
    public bool AvailableToPurchase { get { return true; } }
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem { get; internal set; }
    public string Receipt { get; internal set; }
}

public static class Unibiller
{
    static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();
    static readonly List<UnibillError> errors = new List<UnibillError>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchasableItem> onPurchaseDeferred;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

    public static bool Initialised { get; private set; }
    public static PurchasableItem[] AllPurchasableItems { get; private set; }
    public static UnibillError[] Errors { get { return errors.ToArray(); } }

    /// <summary>Reads the inventory from Resources "unibillInventory.json" and says whether the biller is ready.</summary>
    public static void Initialise()
    {
        errors.Clear();
        TextAsset inventory = Resources.Load("unibillInventory.json") as TextAsset;
        try
        {
            if (inventory == null)
                throw new InvalidOperationException();
            AllPurchasableItems = new JavaScriptSerializer().Deserialize<Dictionary<string, object>[]>(inventory.text)
                .Select(i => new PurchasableItem
                {
                    Id = (string)i["id"],
                    PurchaseType = (PurchaseType)Enum.Parse(typeof(PurchaseType), (string)i["type"]),
                    name = (string)i["title"],
                    description = (string)i["description"],
                    priceInLocalCurrency = Convert.ToDecimal(i["price"])
                }).ToArray();
        }
        catch (Exception)
        {
            errors.Add(inventory == null ? UnibillError.UNIBILLER_MISSING_INVENTORY : UnibillError.UNIBILLER_INVALID_INVENTORY);
            Initialised = false;
            Raise(onBillerReady, UnibillState.FAILED_TO_INITIALISE);
            return;
        }
        Initialised = true;
        Raise(onBillerReady, UnibillState.SUCCESS);
    }

    public static int GetPurchaseCount(string id)
    {
        int count;
        return purchases.TryGetValue(id, out count) ? count : 0;
    }

    /// <summary>No payment can be taken here: every purchase fails.</summary>
    public static void initiatePurchase(string id, string developerPayload)
    {
        PurchasableItem item = Item(id);
        errors.Clear();
        if (item == null)
        {
            errors.Add(UnibillError.UNIBILLER_UNKNOWN_ITEM);
            return;
        }
        // Every known item fails unpaid in this stub and no store is contacted, unlike Unibill,
        // which hands the purchase to the platform's store.
        errors.Add(UnibillError.BILLER_PURCHASE_NOT_PAID);
        Raise(onPurchaseFailed, item);
    }

    static PurchasableItem Item(string id)
    {
        return AllPurchasableItems == null ? null : AllPurchasableItems.FirstOrDefault(i => i.Id == id);
    }

    static void Raise<T>(Action<T> handler, T value)
    {
        if (handler != null)
            handler(value);
    }

    /// <summary>For the tests alone: a purchase the store completed.</summary>
    internal static void CompletePurchase(string id)
    {
        PurchasableItem item = Item(id);
        purchases[id] = GetPurchaseCount(id) + 1;
        Raise(onPurchaseCompleteEvent, new PurchaseEvent { PurchasedItem = item, Receipt = "test-receipt-" + Guid.NewGuid() });
    }

    /// <summary>For the tests alone: forgets purchases, handlers and the inventory.</summary>
    internal static void Reset()
    {
        purchases.Clear();
        errors.Clear();
        Initialised = false;
        AllPurchasableItems = null;
        onBillerReady = null;
        onTransactionsRestored = null;
        onPurchaseCancelled = onPurchaseFailed = onPurchaseDeferred = null;
        onPurchaseCompleteEvent = null;
    }
}
