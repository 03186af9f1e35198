/*
 * Connects the game to Unity IAP: it registers five products, buys or restores them, and reports
 * every outcome to a menu object through SendMessage string names rather than direct calls. Start
 * begins initialization, and the store answers through OnInitialized, which saves the controller
 * and extension provider in static fields and then pushes the localized prices to the menu. A
 * purchase request goes through BuyProductID, and its result arrives later at ProcessPurchase or
 * OnPurchaseFailed, which turn the product ID or the failure into a message. The store references
 * are static, so all instances share them, while MenuObj belongs to each instance and falls back
 * to the object named "Main Camera" when unset.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;


namespace CompleteProject{
    public class Purchaser : MonoBehaviour, IStoreListener {

        /// <summary>
        /// Shared by every Purchaser instance; both must be non-null before any store call, which
        /// IsInitialized checks.
        /// </summary>
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;

        /// <summary>
        /// Public, static and mutable, so changing an ID before InitializePurchasing changes which
        /// product is registered and which one ProcessPurchase matches.
        /// </summary>
        public static string GoldSmall = "melritia.fe3d2.bmx.20k";
        public static string GoldMedium = "melritia.fe3d2.bmx.50k";
        public static string GoldBig = "melritia.fe3d2.bmx.100k";
        public static string GoldUnlimited = "melritia.fe3d2.bmx.infinite";
        public static string AlwaysDouble = "melritia.fe3d2.bmx.double";
        /// <summary>
        /// Counts failed-initialization retries for this instance only; OnInitializeFailed stops
        /// retrying once it reaches 20.
        /// </summary>
        private int InitializeCount = 0;

        /// <summary>
        /// Receives all SendMessage notifications; when it is left unset, most methods look up the
        /// object named "Main Camera" before sending.
        /// </summary>
        public GameObject MenuObj;

        private void Start()
        {
            // Skips initialization when another instance has already filled the shared static
            // controller.
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }

        }

        public void InitializePurchasing()
        {
            // Initialization is asynchronous, so this returns true only after OnInitialized; a
            // call made while an attempt is still pending starts another one.
            if (IsInitialized())
            {
                return;
            }

            var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
            builder.AddProduct (GoldSmall, ProductType.Consumable);
            builder.AddProduct (GoldMedium, ProductType.Consumable);
            builder.AddProduct (GoldBig, ProductType.Consumable);
            // The last two products are NonConsumable, so the store keeps a receipt for them;
            // DidBuyInfinite checks that receipt, and restoring can deliver these products again.
            builder.AddProduct (AlwaysDouble, ProductType.NonConsumable);
            builder.AddProduct (GoldUnlimited, ProductType.NonConsumable);

            // Completion arrives later at OnInitialized or OnInitializeFailed on this instance.
            UnityPurchasing.Initialize (this, builder);
        }

        /// <summary>
        /// Tells the menu whether the unlimited product is owned, judged by the receipt the store
        /// holds for it: when owned it sends RespondDidBuyInfinite, when not owned it sends
        /// nothing, and before initialization it sends RespondDidBuyInfiniteNI.
        /// </summary>
        public void DidBuyInfinite(){
            if (!MenuObj) {
                MenuObj = GameObject.Find ("Main Camera");
            }

            if (IsInitialized()) {

                var product = m_StoreController.products.WithID (GoldUnlimited);
                if (product != null && product.hasReceipt) {
                    // The unlimited product has been purchased by this user.
                    MenuObj.SendMessage ("RespondDidBuyInfinite");
                } else {
                    // The unlimited product has NOT been purchased by this user.
                }

            } else {
                MenuObj.SendMessage ("RespondDidBuyInfiniteNI");
            }

        }

        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void GetPrices(){
            if (IsInitialized()) {
                

                // Joins the five localized prices with ';' in the fixed order small, medium, big,
                // unlimited, double, for example "0.99;1.99;3.99;9.99;2.99"; the receiver must
                // split them in that same order.
                string prices = m_StoreController.products.WithID (GoldSmall).metadata.localizedPriceString + ";" +
                    m_StoreController.products.WithID (GoldMedium).metadata.localizedPriceString + ";" +
                    m_StoreController.products.WithID (GoldBig).metadata.localizedPriceString + ";" +
                    m_StoreController.products.WithID (GoldUnlimited).metadata.localizedPriceString + ";" +
                    m_StoreController.products.WithID (AlwaysDouble).metadata.localizedPriceString;

                // Unlike the other methods, this does not fall back to finding "Main Camera", so
                // the prices are dropped when MenuObj is unset.
                if (MenuObj) {
                    MenuObj.SendMessage ("SetIAPPrices", prices);
                }

            }
            
        }

        /// <summary>
        /// Each Buy method is a UI entry point that only chooses the product ID passed to
        /// BuyProductID.
        /// </summary>
        public void BuySmallGold()
        {
            BuyProductID (GoldSmall);
             
        }

        public void BuyMediumGold()
        {
            BuyProductID (GoldMedium);

        }

        public void BuyBigGold()
        {
            BuyProductID (GoldBig);
        }

        public void BuyAlwaysDouble()
        {
            BuyProductID (AlwaysDouble);

        }

        public void BuyUnlimitedGold()
        {
            BuyProductID (GoldUnlimited);

        }

        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {

                    // Buy the product, expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);


                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  

                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                if (!MenuObj) {
                    // Reports this case through the same IAPFailed message that OnPurchaseFailed
                    // uses, but with readable text instead of a failure reason.
                    MenuObj = GameObject.Find ("Main Camera");
                }
                MenuObj.SendMessage("IAPFailed","Could not purchase product. Store not initialized. Try again in a few seconds.");
            }
        }

        // Restore purchases for Apple Devices
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                if (!MenuObj) {
                    MenuObj = GameObject.Find ("Main Camera");
                }
                MenuObj.SendMessage("IAPFailed","Could not restore purchases. Store not initialized. Try again in a few seconds.");
                // Returning here ensures the extension provider is never read while it is still
                // null.
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // ... begin restoring purchases
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Fetch the Apple store-specific subsystem.
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                });
            }
            // Otherwise ...
            else
            {

            }
        }


        // UNITY
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.

            m_StoreController = controller;
            // Both references are set before GetPrices runs, because GetPrices sends nothing
            // unless IsInitialized is true.
            m_StoreExtensionProvider = extensions;

            GetPrices ();

        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check InitializationFailureReason for more information
            if (InitializeCount < 20) {
                // Retries at most 20 times per instance, each time right after the failure
                // callback; after that the store stays uninitialized, and buy or restore calls
                // report IAPFailed.
                InitializeCount++;
                InitializePurchasing ();
            }


        }

        // Items Purchased

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Purchase confirmed from Store



            // A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, GoldSmall, StringComparison.Ordinal))
            {
                if (!MenuObj) {
                    MenuObj = GameObject.Find ("Main Camera");
                }
                // Each consumable sends BoughtGold with an amount: 10000 for the small pack, 22000
                // for the medium and 50000 for the big; the unlimited and double products send
                // their own messages with no argument.
                MenuObj.SendMessage("BoughtGold", 10000);
            } 

            else if (String.Equals(args.purchasedProduct.definition.id, GoldMedium, StringComparison.Ordinal))
            {
                if (!MenuObj) {
                    MenuObj = GameObject.Find ("Main Camera");
                }
                MenuObj.SendMessage("BoughtGold", 22000);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, GoldBig, StringComparison.Ordinal))
            {
                if (!MenuObj) {
                    MenuObj = GameObject.Find ("Main Camera");
                }
                MenuObj.SendMessage("BoughtGold", 50000);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, GoldUnlimited, StringComparison.Ordinal))
            {
                if (!MenuObj) {
                    MenuObj = GameObject.Find ("Main Camera");
                }
                MenuObj.SendMessage("BoughtUnlimited");
            }
            // A non-consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, AlwaysDouble, StringComparison.Ordinal))
            {
                if (!MenuObj) {
                    MenuObj = GameObject.Find ("Main Camera");
                }
                MenuObj.SendMessage("BoughtAlwaysDouble");
            }

            // Complete tells Unity IAP the purchase is fully handled, so it will not deliver this
            // transaction again; a product ID that matches none of the branches above is also
            // completed without telling the menu.
            return PurchaseProcessingResult.Complete;
        }


        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            if (!MenuObj) {
                MenuObj = GameObject.Find ("Main Camera");
            }
            // Sends the name of the failure reason enum value, such as UserCancelled, as the
            // IAPFailed text.
            MenuObj.SendMessage ("IAPFailed", failureReason.ToString());

        }

    }
}
