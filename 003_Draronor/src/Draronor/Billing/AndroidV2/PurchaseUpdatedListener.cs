using System;
using System.Collections.Generic;
using Android.BillingClient.Api;

namespace Draronor.Billing.AndroidV2
{
    /// <summary>
    /// Receives the Play Billing callbacks of AndroidBillingSubsystemV2 and passes on purchase
    /// updates, connection setup and product details; the other answers are only logged.
    /// </summary>
    public class PurchaseUpdatedListener : Java.Lang.Object, IPurchasesUpdatedListener, IBillingClientStateListener,
        IPurchaseHistoryResponseListener, ISkuDetailsResponseListener, IAcknowledgePurchaseResponseListener, IConsumeResponseListener
    {
        private const string Tag = "PurchaseUpdatedListener";

        public AndroidBillingSubsystemV2 _billingSubsystem;

        /// <summary>
        /// Raised with the store's product details, or with null when the query failed.
        /// </summary>
        public event EventHandler<IList<SkuDetails>> SkuDetailsLoaded;

        public void OnPurchasesUpdated(BillingResult result, IList<Purchase> purchases)
        {
            if (result.ResponseCode == BillingResponseCode.Ok && purchases != null)
                _billingSubsystem.OnSuccessfullyPurchased(purchases);
            else
                _billingSubsystem.OnPurchaseFailed(result, purchases);
        }

        public void OnBillingSetupFinished(BillingResult result)
        {
            _billingSubsystem.OnBillingSetupFinished(result.ResponseCode == BillingResponseCode.Ok);
        }

        /// <summary>
        /// A connection lost while a step waits fails that step; the subsystem reconnects when a
        /// later purchase fails with ServiceDisconnected.
        /// </summary>
        public void OnBillingServiceDisconnected()
        {
            DraronorEventLogger.Debug(Tag, "billing service disconnected");
            _billingSubsystem.OnBillingSetupFinished(false);
        }

        public void OnSkuDetailsResponse(BillingResult result, IList<SkuDetails> skuDetails)
        {
            SkuDetailsLoaded?.Invoke(this, result.ResponseCode == BillingResponseCode.Ok ? skuDetails : null);
        }

        public void OnPurchaseHistoryResponse(BillingResult result, IList<PurchaseHistoryRecord> records)
        {
            DraronorEventLogger.Debug(Tag, "purchase history: " + result.ResponseCode + ", " + (records == null ? 0 : records.Count) + " records");
        }

        public void OnAcknowledgePurchaseResponse(BillingResult result)
        {
            DraronorEventLogger.Debug(Tag, "acknowledge: " + result.ResponseCode);
        }

        public void OnConsumeResponse(BillingResult result, string purchaseToken)
        {
            DraronorEventLogger.Debug(Tag, "consume: " + result.ResponseCode);
        }
    }
}
