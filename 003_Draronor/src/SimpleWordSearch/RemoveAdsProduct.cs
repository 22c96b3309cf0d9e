/*
 * Represents a non-consumable remove-ads purchase whose owned flag is kept in the default shared
 * preferences, with the SKU as the key. The constructor loads that flag and publishes the instance
 * through Current. PurchaseDurable and RemoveDurable set the flag in memory and commit it to
 * preferences, and Consume does nothing.
 */
using System;
using Draronor;
using Android.App;
using Android.Runtime;
using Android.Content;
using Newtonsoft.Json;
using Draronor.Billing;
using Microsoft.Xna.Framework;
using Android.Preferences;
using Android.Util;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Android.Graphics;

namespace SimpleWordSearch
{
    public class RemoveAdsProduct : Product
    {
        private readonly Context _context;

        public string Sku { get; private set; } = "";

        public static RemoveAdsProduct Current { get; private set; }

        public bool Purchased { get; private set; }

        /// <summary>
        /// Each construction replaces Current, so the static property exposes the last product
        /// built. A SKU with no stored key reads as not purchased.
        /// </summary>
        public RemoveAdsProduct(Context context, string Sku, Type type) : base(Sku, type)
        {
            // a reference to the object constructed
            Current = this;
            this.Sku = Sku;
            _context = context;
            Purchased = PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(Sku, false);
        }

        public override bool IsConsumable()
        {
            return false;
        }

        public override void Consume()
        {
        }

        public override void PurchaseDurable()
        {
            // The purchase is reported to analytics through the IAP consumed event before the flag
            // is saved.
            DraronorAnalytics.Instance.IAP.OnIAPConsumed(Sku);
            Purchased = true;
            // store the purchase in the app's Shared Preference
            PreferenceManager.GetDefaultSharedPreferences(_context).Edit().PutBoolean(Sku, true).Commit();
        }

        public override void RemoveDurable()
        {
            Purchased = false;
            // store the purchase in the app's Shared Preference
            PreferenceManager.GetDefaultSharedPreferences(_context).Edit().PutBoolean(Sku, false).Commit();
        }
    }
}
