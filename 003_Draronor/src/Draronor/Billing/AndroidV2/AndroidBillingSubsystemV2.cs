/*
 * Connects the game's billing layer to the Google Play Billing client for one in-app product id.
 * Each operation stores its BillingTask in a single field; ReportSuccess or ReportFailure
 * completes that task and clears the field, so only the first report for a task counts. Setup runs
 * Inititialize and ConnectBillingClient; OnBillingSetupFinished then queries SKU details and
 * purchases. Details arriving through the listener fill inventoryItems, which Purchase requires,
 * and lifecycle callbacks check a pending purchase on resume and close the connection on destroy.
 */
using System.Collections.Generic;
using Android.BillingClient.Api;
using Android.App;
using Draronor.Common;
using Android.Gms.Common.Apis;
using Android.Content;

namespace Draronor.Billing.AndroidV2
{
    public class AndroidBillingSubsystemV2 : BillingSubsystem, ILifecycleListener
    {
        PurchaseUpdatedListener _listener;
        Activity MainActivity;
        BillingClient billingClient;

        /// <summary>
        /// The only SKU queried; ReportSuccessWithNoActiveDurablePurchases also reads its first
        /// entry.
        /// </summary>
        List<string> skuList = new List<string>() { "remove_ads" };

        /// <summary>
        /// Filled by OnSkuDetailsLoaded; Purchase looks up the SkuDetails here, so a product can be
        /// bought only after its details have loaded.
        /// </summary>
        Dictionary<Product, SkuDetails> inventoryItems = new Dictionary<Product, SkuDetails>();

        public AndroidBillingSubsystemV2(Activity activity)
        {
            // One listener object serves every asynchronous client call here; it gets a back
            // reference to this class, and its SkuDetailsLoaded event is subscribed.
            _listener = new PurchaseUpdatedListener();
            _listener._billingSubsystem = this;
            _listener.SkuDetailsLoaded += OnSkuDetailsLoaded;
            MainActivity = activity;
        }

        /// <summary>
        /// Holds the one task awaiting completion; a new operation overwrites it, and the Report
        /// methods set it to null.
        /// </summary>
        BillingTask billingTask;
        public override void Inititialize(BillingTask billingTask)
        {
            this.billingTask = billingTask;

            ConnectBillingClient();
        }

        void ConnectBillingClient()
        {
            // A fresh client is built on each call, so a reconnect replaces the previous client
            // object.
            billingClient = BillingClient.NewBuilder(MainActivity.ApplicationContext)
                .SetListener(_listener)
                .EnablePendingPurchases()
                .Build();

            billingClient.StartConnection(_listener);

        }

        public void OnSuccessfullyPurchased(IList<Purchase> p1)
        {
            // Only the first purchase in the list is examined; a pending one, or an empty list,
            // ends as failure.
            if (p1.Count > 0)
            {
                var purchase = p1[0];

                if (purchase.PurchaseState == PurchaseState.Purchased)
                {
                    // The stored task's own product is reported back, and acknowledgement is
                    // requested after the task is completed, with its result going to the
                    // listener.
                    ReportSuccess(billingTask.product, purchase.PurchaseToken);

                    AcknowledgePurchase(purchase.PurchaseToken);
                    return;
                }
            }

            ReportFailure();
        }

        public void OnPurchaseFailed(BillingResult p0, IList<Purchase> p1)
        {
            ReportFailure();
            // Reconnecting does not retry the failed purchase; it only restores the client for
            // later calls.
            if (p0.ResponseCode == BillingResponseCode.ServiceDisconnected)
            {
                ConnectBillingClient();
            }
        }

        public void OnBillingSetupFinished(bool success)
        {
            if (success)
            {
                // QuerySkuDetails completes the stored task whether or not the client is ready, so
                // the reports from QueryPurchases and OnSkuDetailsLoaded find billingTask null and
                // have no effect on the setup task.
                QuerySkuDetails();
                QueryPurchases();

                return;
            }

            ReportFailure();
        }

        private void OnSkuDetailsLoaded(object sender, IList<SkuDetails> e)
        {
            // Success needs at least one returned SKU that matches a known product; a null list,
            // or one holding only unknown SKUs, reports failure.
            bool exists = false;
            if (e != null)
            {
                foreach (SkuDetails skuDetails in e)
                {
                    if (ProductExists(skuDetails.Sku))
                    {
                        var product = GetProduct(skuDetails.Sku);
                        product.Name = skuDetails.Title;
                        product.Description = skuDetails.Description;
                        product.Price = skuDetails.Price;
                        product.Available = true;

                        inventoryItems[product] = skuDetails;
                        exists = true;
                    }
                }
            }

            if (exists)
            {
                ReportSuccess();
                return;
            }

            ReportFailure();
        }

        public void QueryPurchases()
        {
            // The history query is asynchronous and its result goes to the listener; the outcome
            // here depends only on the synchronous QueryPurchases call below.
            billingClient.QueryPurchaseHistory(BillingClient.SkuType.Inapp, _listener);

            if (billingClient.IsReady)
            {
                var purchaseResult = billingClient.QueryPurchases(BillingClient.SkuType.Inapp);
                if (purchaseResult == null)
                {
                    ReportFailure();
                    return;
                }

                // Success only means the list exists; its entries are not examined here.
                if (purchaseResult.PurchasesList == null)
                {
                    ReportFailure();
                    return;
                }
                else
                {
                    ReportSuccess();
                    return;
                }
            }

            ReportFailure();
        }

        public void QuerySkuDetails()
        {
            if (billingClient.IsReady)
            {

                var skuDetailsParams = SkuDetailsParams.NewBuilder()
                    .SetSkusList(skuList)
                    .SetType(BillingClient.SkuType.Inapp).Build();

                // The query is asynchronous, so success is reported before the details arrive;
                // they reach OnSkuDetailsLoaded through the listener's event.
                billingClient.QuerySkuDetails(skuDetailsParams, _listener);

                ReportSuccess();
                return;
            }

            ReportFailure();
        }

        public void PurchaseNow(SkuDetails skuDetails)
        {
            var context = MainActivity.ApplicationContext;
            var purchaseParams = BillingFlowParams.NewBuilder().SetSkuDetails(skuDetails).Build();
            var responseCode = billingClient.LaunchBillingFlow(MainActivity, purchaseParams);
        }

        public void AcknowledgePurchase(string purchaseToken)
        {
            var acknowledgePurchaseParams = AcknowledgePurchaseParams.NewBuilder()
                .SetPurchaseToken(purchaseToken)
                .Build();

            billingClient.AcknowledgePurchase(acknowledgePurchaseParams, _listener);
        }

        public override void ClearOrConsumeAllPurchases()
        {
            //you need to consume or acknowledge your IAP transaction otherwise customers will not be able to continue transactions
            var purchasesList = billingClient.QueryPurchases(BillingClient.SkuType.Inapp).PurchasesList;
            // Every in-app purchase returned is consumed whatever its SKU, no task is completed,
            // and each consume result goes to the listener.
            foreach (Purchase purchase in purchasesList)
            {

                ConsumeParams consumeParams = ConsumeParams.NewBuilder()
                    .SetPurchaseToken(purchase.PurchaseToken).Build();

                billingClient.Consume(consumeParams, _listener);
            }

        }

        public void OnResume()
        {
            // Only a task in the Purchase phase is resolved here: a purchase found for its product
            // completes it with that token, and otherwise it fails.
            if (billingTask != null && billingTask.phase == BillingPhase.Purchase)
            {
                var purchase = GetPurchase(billingTask.product);
                if (purchase != null)
                {
                    ReportSuccess(billingTask.product, purchase.PurchaseToken);
                    return;
                }

                ReportFailure();
            }
        }

        private Purchase GetPurchase(Product product)
        {
            if (billingClient == null || _listener == null)
                return null;
            var skuId = GetProductId(billingTask.product);
            var purchasesList = billingClient.QueryPurchases(BillingClient.SkuType.Inapp).PurchasesList;
            foreach (var purchase in purchasesList)
            {
                if (purchase.Sku == skuId)
                {
                    return purchase;
                }
            }

            return null;
        }

        private bool GetUnfulfilledPurchase(out Purchase outPurchase)
        {
            outPurchase = null;
            if (billingClient == null || _listener == null)
                return false;


            var purchasesList = billingClient.QueryPurchases(BillingClient.SkuType.Inapp).PurchasesList;

            if (purchasesList != null)
            {
                foreach (var purchase in purchasesList)
                {
                    if (purchase == null || !ProductExists(purchase.Sku))
                    {
                        continue;
                    }

                    outPurchase = purchase;
                    return true;
                }
            }

            // True with a null purchase means the list was read but held nothing for a known
            // product; false means the client or the list was missing.
            return purchasesList != null;
        }

        public void OnPause()
        {

        }

        public void OnDestroy()
        {
            billingClient.EndConnection();
        }


        public override void Purchase(BillingTask billingTask)
        {
            if (!CheckIfCanPurchase(billingTask))
            {
                // Fails at once, without touching the stored task, when details for the product
                // have not loaded.
                billingTask.success = false;
                billingTask.done = true;
                return;
            }

            this.billingTask = billingTask;

            PurchaseNow(inventoryItems[billingTask.product]);
        }

        public override void Consume(BillingTask billingTask)
        {
            this.billingTask = billingTask;

            var skuDetails = GetPurchase(billingTask.product);
            // On a match, every purchase with that SKU is consumed but nothing is reported, so the
            // task stays in billingTask until a later report completes it.
            if (skuDetails != null)
            {
                //you need to consume or acknowledge your IAP transaction otherwise customers will not be able to continue transactions
                var purchasesList = billingClient.QueryPurchases(BillingClient.SkuType.Inapp).PurchasesList;
                foreach (Purchase purchase in purchasesList)
                {
                    if (purchase.Sku == skuDetails.Sku)
                    {
                        ConsumeParams consumeParams = ConsumeParams.NewBuilder()
                            .SetPurchaseToken(purchase.PurchaseToken).Build();

                        billingClient.Consume(consumeParams, _listener);
                    }
                }
            }
            else
            {
                ReportFailure();
            }
        }

        public override void CheckUnfulfiled(BillingTask billingTask)
        {
            this.billingTask = billingTask;

            Purchase purchase;
            if (!GetUnfulfilledPurchase(out purchase))
            {
                ReportFailure();
                return;
            }

            // A readable list with no known purchase ends in success carrying the marker
            // transaction id, not in failure.
            if (purchase == null)
            {
                ReportSuccessWithNoActiveDurablePurchases();
                return;
            }

            Product product = GetProduct(purchase.Sku);

            ReportSuccess(product, purchase.PurchaseToken);
        }

        /// <summary>
        /// Omitted arguments overwrite the task's product and transaction id with null, as the
        /// no-argument calls from the query methods do.
        /// </summary>
        private void ReportSuccess(Product product = null, string transactionId = null)
        {
            if (billingTask != null)
            {
                billingTask.success = true;
                billingTask.done = true;
                billingTask.product = product;
                billingTask.transactionId = transactionId;
                billingTask = null;
            }
        }

        private void ReportFailure(Product product = null, string message = null)
        {
            if (billingTask != null)
            {
                billingTask.errorMessage = message;
                billingTask.success = false;
                billingTask.done = true;
                billingTask.product = product;
                billingTask = null;
            }
        }

        private void ReportSuccessWithNoActiveDurablePurchases()
        {
            if (billingTask != null)
            {
                billingTask.success = true;
                billingTask.done = true;
                billingTask.product = GetProduct(skuList[0]);
                // The product is the first id in skuList, and the transaction id is the
                // BillingTask marker constant.
                billingTask.transactionId = BillingTask.RefundDurablePurchaseTransactionId;
                billingTask = null;
            }
        }

        private bool CheckIfCanPurchase(BillingTask billingTask)
        {
            // The key is checked before the indexer, which would throw for a missing product;
            // short-circuit order keeps that from happening.
            return billingTask != null
                   && billingTask.product != null
                   && inventoryItems != null
                   && inventoryItems.ContainsKey(billingTask.product)
                   && inventoryItems[billingTask.product] != null
                   && billingClient != null
                   && _listener != null;
        }
    }
}
