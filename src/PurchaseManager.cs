using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
    public interface PurchaseListener
    {
        void OnSuccess(Product purchasedProduct);
        void OnFailure();
    }

    public interface QueryPurchaseListener
    {
        void OnSucess(Product[] products);
        void OnFailure();
    }

    [HideInInspector]
    public static PurchaseManager Instance;

    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";
    private static string kProductNameAppleSubscription =
        "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription =
        "com.unity3d.subscription.original";

    private IStoreController storeController; // The Unity Purchasing system.
    private IExtensionProvider storeExtensionProvider; // The store-specific Purchasing subsystems.

    private QueryPurchaseListener queryListener;
    private PurchaseListener purchaseListener;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(transform.root.gameObject);
    }

    void Start()
    {
        UnityPurchasing.ClearTransactionLog();
    }

    public void SetPurchaseListener(
        PurchaseListener purchaseListener) => this.purchaseListener = purchaseListener;

    public void InitializePurchasing(QueryPurchaseListener listener)
    {
        if (IsInitialized()) return;

        queryListener = listener;

        var builder = ConfigurationBuilder.Instance(
            StandardPurchasingModule.Instance());

        var productIDList = ProductId.GetProductIdList();
        foreach (var productID in productIDList)
        {
            if (productID.StartsWith("gem_pack", StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log("consumable: " + productID);
                builder.AddProduct(productID, ProductType.Consumable);
            }
            else if (productID.StartsWith("unlock", StringComparison.OrdinalIgnoreCase)
                     || productID.StartsWith("max_level", StringComparison.OrdinalIgnoreCase))
            {
                builder.AddProduct(productID, ProductType.NonConsumable);                
            }
        }

        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return storeController != null && storeExtensionProvider != null;
    }

    public string GetProductPrice(string key)
    {
        return storeController == null ? "Not available" : storeController.products.WithID(key).metadata.localizedPriceString;
    }

    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }

    public void BuyNonConsumable(string key)
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(key);
    }

    public void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDSubscription);
    }

    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            var product = storeController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product is {availableToPurchase: true})
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                storeController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = storeExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result +
                          ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        storeController = controller;

        // Store specific subsystem, for accessing device-specific store features.
        storeExtensionProvider = extensions;

        var productCollection = storeController.products;
        var products = productCollection.all;
        foreach (var product in products)
        {
            Debug.Log($"{product.metadata.localizedTitle}, purchased:{product.hasReceipt}");
        }
        queryListener.OnSucess(products);
    }

    public Product[] GetAllProduct()
    {
        var productCollection = storeController.products;
        return productCollection.all;
    }

    public bool HasPurchasedThisProduct(string id)
    {
        if (storeController == null) return false;
        
        var productCollection = storeController.products;
        var product = productCollection.WithID(id);

        return product.hasReceipt;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

        queryListener.OnFailure();
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A product has been purchased by this user.
        purchaseListener.OnSuccess(args.purchasedProduct);
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    public void FinishTransaction(ProductDefinition product, string transactionId)
    {
    }

    public class ProductId
    {
        public static readonly string PRODUCT_ID_UNLOCK_THIEF = "unlock_thief";
        public static readonly string PRODUCT_ID_UNLOCK_ARCHER = "unlock_archer";
        public static readonly string PRODUCT_ID_UNLOCK_PRIEST = "unlock_priest";
        public static readonly string PRODUCT_ID_UNLOCK_WIZARD = "unlock_wizard";
        public static readonly string PRODUCT_ID_UNLOCK_BARBARIAN = "unlock_barbarian";
        public static readonly string PRODUCT_ID_UNLOCK_DRUID = "unlock_druid";
        public static readonly string PRODUCT_ID_UNLOCK_PALADIN = "unlock_paladin";
        public static readonly string PRODUCT_ID_UNLOCK_TEMPLAR = "unlock_templar";
        public static readonly string PRODUCT_ID_UNLOCK_NECROMANCER = "unlock_necromancer";

        public static readonly string PRODUCT_ID_GEM_PACK_SUPER_LARGE = "gem_pack_super_large";
        public static readonly string PRODUCT_ID_GEM_PACK_LARGE = "gem_pack_large";
        public static readonly string PRODUCT_ID_GEM_PACK_MEDIUM = "gem_pack_medium";
        public static readonly string PRODUCT_ID_GEM_PACK_SMALL = "gem_pack_small";
        public static readonly string PRODUCT_ID_GEM_PACK_TINY = "gem_pack_tiny";

        public static readonly string PRODUCT_ID_MAX_LEVEL_RELOAD_HERO = "max_level_reload_hero";
        public static readonly string PRODUCT_ID_MAX_LEVEL_HERO_APPEARANCE = "max_level_hero_appearance";
        public static readonly string PRODUCT_ID_MAX_LEVEL_COST_REDUCTION = "max_level_cost_reduction";
        public static readonly string PRODUCT_ID_MAX_LEVEL_EXP_MULTIPLIER = "max_level_exp_multiplier";
        public static readonly string PRODUCT_ID_MAX_LEVEL_GOLD_BONUS = "max_level_gold_bonus";
        public static readonly string PRODUCT_ID_MAX_LEVEL_OFFLINE_GOLD = "max_level_offline_gold";
        public static readonly string PRODUCT_ID_MAX_LEVEL_SHARD_BONUS = "max_level_shard_bonus";
        public static readonly string PRODUCT_ID_MAX_LEVEL_HIRE_ALL = "max_level_hire_all";
        public static readonly string PRODUCT_ID_MAX_LEVEL_AUTO_RESTART = "max_level_auto_restart";
        public static readonly string PRODUCT_ID_MAX_LEVEL_SAVE_EQUIPMENT = "max_level_save_equipment";
        public static readonly string PRODUCT_ID_MAX_LEVEL_GAME_SPEED = "max_level_game_speed";
        public static readonly string PRODUCT_ID_MAX_LEVEL_GOLD_TO_GEM = "max_level_gold_to_gem";
        public static readonly string PRODUCT_ID_MAX_LEVEL_SHARD_FACTORY = "max_level_shard_factory";
        public static readonly string PRODUCT_ID_MAX_LEVEL_WARP = "max_level_warp";

        public static readonly string PRODUCT_ID_UNLOCK_REMOVE_ALL_AD = "unlock_remove_all_ads";
        public static readonly string PRODUCT_ID_UNLOCK_ALL_HEROES = "unlock_all_heroes";
        public static readonly string PRODUCT_ID_UNLOCK_ALL_PARTY_UPGRADES = "unlock_all_party_upgrades";

        static readonly Dictionary<string, string> productIDDictionary = new Dictionary<string, string>()
        {
            { GameContants.HeroClass.Thief.Value, PRODUCT_ID_UNLOCK_THIEF },
            { GameContants.HeroClass.Archer.Value, PRODUCT_ID_UNLOCK_ARCHER },
            { GameContants.HeroClass.Priest.Value, PRODUCT_ID_UNLOCK_PRIEST },
            { GameContants.HeroClass.Wizard.Value, PRODUCT_ID_UNLOCK_WIZARD },
            { GameContants.HeroClass.Barbarian.Value, PRODUCT_ID_UNLOCK_BARBARIAN },
            { GameContants.HeroClass.Druid.Value, PRODUCT_ID_UNLOCK_DRUID },
            { GameContants.HeroClass.Paladin.Value, PRODUCT_ID_UNLOCK_PALADIN },
            { GameContants.HeroClass.Templar.Value, PRODUCT_ID_UNLOCK_TEMPLAR },
            { GameContants.HeroClass.Necromancer.Value, PRODUCT_ID_UNLOCK_NECROMANCER },
        
            { GameContants.GemPack.SuperLarge.Value, PRODUCT_ID_GEM_PACK_SUPER_LARGE },
            { GameContants.GemPack.Large.Value, PRODUCT_ID_GEM_PACK_LARGE },
            { GameContants.GemPack.Medium.Value, PRODUCT_ID_GEM_PACK_MEDIUM },
            { GameContants.GemPack.Small.Value, PRODUCT_ID_GEM_PACK_SMALL },
            { GameContants.GemPack.Tiny.Value, PRODUCT_ID_GEM_PACK_TINY },
        
            { GameContants.PartyUpgrade.ReloadButtonUpgrade.Value, PRODUCT_ID_MAX_LEVEL_RELOAD_HERO },
            { GameContants.PartyUpgrade.HeroPool.Value, PRODUCT_ID_MAX_LEVEL_HERO_APPEARANCE },
            { GameContants.PartyUpgrade.CostReductionBonus.Value, PRODUCT_ID_MAX_LEVEL_COST_REDUCTION },
            { GameContants.PartyUpgrade.ExpMultiplierBonus.Value, PRODUCT_ID_MAX_LEVEL_EXP_MULTIPLIER },
            { GameContants.PartyUpgrade.GoldBonus.Value, PRODUCT_ID_MAX_LEVEL_GOLD_BONUS },
            { GameContants.PartyUpgrade.OfflineGoldBonus.Value, PRODUCT_ID_MAX_LEVEL_OFFLINE_GOLD },
            { GameContants.PartyUpgrade.ShardBonus.Value, PRODUCT_ID_MAX_LEVEL_SHARD_BONUS },
            { GameContants.PartyUpgrade.HireAll.Value, PRODUCT_ID_MAX_LEVEL_HIRE_ALL },
            { GameContants.PartyUpgrade.AutoRestart.Value, PRODUCT_ID_MAX_LEVEL_AUTO_RESTART },
            { GameContants.PartyUpgrade.SaveEquipment.Value, PRODUCT_ID_MAX_LEVEL_SAVE_EQUIPMENT },
            { GameContants.PartyUpgrade.GameSpeed.Value, PRODUCT_ID_MAX_LEVEL_GAME_SPEED },
            { GameContants.PartyUpgrade.ConvertGoldToGem.Value, PRODUCT_ID_MAX_LEVEL_GOLD_TO_GEM },
            { GameContants.PartyUpgrade.ShardFactory.Value, PRODUCT_ID_MAX_LEVEL_SHARD_FACTORY },
            { GameContants.PartyUpgrade.Warp.Value, PRODUCT_ID_MAX_LEVEL_WARP },
        
            { GameContants.SpecialShop.UnlockAllHeroes.Value, PRODUCT_ID_UNLOCK_ALL_HEROES },
            { GameContants.SpecialShop.UnlockAllPartyUpgrades.Value, PRODUCT_ID_UNLOCK_ALL_PARTY_UPGRADES },
            { GameContants.SpecialShop.UnlockRemoveAllAds.Value, PRODUCT_ID_UNLOCK_REMOVE_ALL_AD },
        };

        public static string GetProductID(string key)
        {
            return productIDDictionary[key];
        }

        public static string GetKeyOfProductID(string productID)
        {
            foreach (var productIdItem in productIDDictionary)
            {
                if (productIdItem.Value.Equals(productID))
                {
                    return productIdItem.Key;
                }
            }

            return string.Empty;
        }

        public static List<string> GetProductIdList()
        {
            var resultList = new List<string>();
            foreach (var productIdItem in productIDDictionary)
            {
                resultList.Add(productIdItem.Value);
            }

            return resultList;
        }
    }
}
