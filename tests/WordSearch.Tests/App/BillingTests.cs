/*
 * Drives the remove-ads purchase through PurchaseManager and the Android billing subsystem against
 * stores the test puts in BillingClient.Store. It checks the product's Purchased flag and the
 * remove_ads boolean in the default shared preferences. Each test first sets the stored flag, then
 * picks a store, then calls Start, which wires the product and subsystem and awaits the manager's
 * start-up check. Calling Start again over the same store acts as an app restart.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using Android.Preferences;
using Draronor.Billing;
using Draronor.Billing.AndroidV2;
using SimpleWordSearch;

namespace WordSearch.Tests.App
{
    [Collection(AppDataCollection.Name)]
    public class BillingTests
    {
        private const string RemoveAds = "remove_ads";

        // A store the test controls: purchases are paid when PayOnBuy is set, and the purchase
        // query fails (no list) from call number FailQueriesFromCall on.
        private class TestStore : IPlayStore
        {
            public readonly List<Purchase> Owned = new List<Purchase>();
            public bool PayOnBuy;
            /// <summary>
            /// At int.MaxValue the query never fails within a test; a value of 2 lets only the
            /// first call answer.
            /// </summary>
            public int FailQueriesFromCall = int.MaxValue;
            public int Queries;

            public IList<SkuDetails> QuerySkuDetails(string skuType, IList<string> skus)
            {
                return new UnpaidPlayStore().QuerySkuDetails(skuType, skus);
            }

            public IList<Purchase> QueryPurchases(string skuType)
            {
                Queries++;
                // Owned is copied, so a later Buy that adds to Owned does not change a list
                // already handed out.
                return Queries >= FailQueriesFromCall ? null : new List<Purchase>(Owned);
            }

            public BillingResponseCode Buy(SkuDetails skuDetails, out IList<Purchase> purchases)
            {
                // Without PayOnBuy the buy reports UserCancelled with no purchases and adds
                // nothing to Owned.
                if (!PayOnBuy)
                {
                    purchases = null;
                    return BillingResponseCode.UserCancelled;
                }
                // The purchase takes the SKU as productId and a fixed token; because it goes into
                // Owned, later QueryPurchases calls return it too.
                Purchase purchase = new Purchase("{\"productId\":\"" + skuDetails.Sku + "\",\"purchaseToken\":\"token-1\",\"purchaseState\":0}", "signature");
                Owned.Add(purchase);
                purchases = new List<Purchase> { purchase };
                return BillingResponseCode.Ok;
            }

            /// <summary>
            /// Acknowledge and Consume answer Ok for any token, so no test here meets a failed
            /// acknowledgement.
            /// </summary>
            public BillingResponseCode Acknowledge(string purchaseToken)
            {
                return BillingResponseCode.Ok;
            }

            public BillingResponseCode Consume(string purchaseToken)
            {
                return BillingResponseCode.Ok;
            }
        }

        // One app start as MainActivity wires it: the product, the subsystem and a manager that
        // has run its start-up check.
        private static async Task<(PurchaseManager, RemoveAdsProduct)> Start()
        {
            Activity activity = new Activity();
            AndroidBillingSubsystemV2 subsystem = new AndroidBillingSubsystemV2(activity);
            RemoveAdsProduct product = new RemoveAdsProduct(activity, RemoveAds, Product.Type.Durable);
            // The product is registered under the same key that the preference uses, remove_ads.
            subsystem.RegisterProduct(product, RemoveAds);
            PurchaseManager manager = new PurchaseManager();
            manager.RegisterBillingSubsystem(subsystem);
            // Awaiting Initialize runs the start-up check, whose outcome the tests read from
            // manager.Initialized and from the product.
            await manager.Initialize();
            return (manager, product);
        }

        private static void SetStoredRemoveAds(bool value)
        {
            // Commit writes synchronously, so the value is stored before the test's next step
            // runs.
            PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().PutBoolean(RemoveAds, value).Commit();
        }

        private static bool StoredRemoveAds()
        {
            return PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetBoolean(RemoveAds, false);
        }

        [Fact]
        public async Task AnUnpaidPurchaseChangesNothing()
        {
            SetStoredRemoveAds(false);
            BillingClient.Store = new UnpaidPlayStore();

            var (manager, product) = await Start();
            // The product must be offered before the purchase, so the unchanged flags below come
            // from the unpaid purchase and not from a missing product.
            Assert.True(product.Available);
            await manager.Purchase(product);

            Assert.False(product.Purchased);
            Assert.False(StoredRemoveAds());
        }

        [Fact]
        public async Task APaidPurchaseIsKeptAndTheStoreRestoresItAfterAReinstall()
        {
            SetStoredRemoveAds(false);
            TestStore store = new TestStore { PayOnBuy = true };
            BillingClient.Store = store;

            var (manager, product) = await Start();
            await manager.Purchase(product);
            Assert.True(product.Purchased);
            Assert.True(StoredRemoveAds());

            // A reinstall loses the app's data; the store still holds the purchase.
            SetStoredRemoveAds(false);
            // Clearing the preference and starting again over the same store stands for the
            // reinstall; the purchase can come back only from the store's Owned list.
            var (_, restored) = await Start();

            Assert.True(restored.Purchased);
            Assert.True(StoredRemoveAds());
        }

        [Fact]
        public async Task APurchaseTheStoreNoLongerHoldsIsTakenBack()
        {
            SetStoredRemoveAds(true);
            BillingClient.Store = new UnpaidPlayStore();

            // The stored flag says purchased but the store reports none, so the start-up check
            // completes and clears both the product and the preference.
            var (manager, product) = await Start();

            Assert.True(manager.Initialized);
            Assert.False(product.Purchased);
            Assert.False(StoredRemoveAds());
        }

        [Fact]
        public async Task AFailedPurchaseQueryTakesNothingBack()
        {
            SetStoredRemoveAds(true);
            // The history read while connecting answers; the start-up check's query fails.
            TestStore store = new TestStore { FailQueriesFromCall = 2 };
            BillingClient.Store = store;

            var (manager, product) = await Start();

            // With FailQueriesFromCall at 2, call 1 returns the empty Owned list and every later
            // call returns null. Three or more calls means the query was asked again after
            // failing; since no later answer succeeds, the check never completes and the stored
            // purchase is left as it was.
            Assert.True(store.Queries >= 3);
            Assert.False(manager.Initialized);
            Assert.True(product.Purchased);
            Assert.True(StoredRemoveAds());
        }
    }
}
