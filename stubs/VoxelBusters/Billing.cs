// Stand-in for the plug-in's Billing, a store that answers unpaid: a purchase fails unless a
// test's own call has set Pays; then it succeeds, and the product counts as bought and is
// restored by RestoreCompletedTransactions.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class Billing
    {
        public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
        public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;
        public static event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;

        /// <summary>Set by a test's own call only: the store then takes the payment.</summary>
        public bool Pays;

        readonly List<string> bought = new List<string>();

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            DidFinishRequestForBillingProductsEvent?.Invoke(products, null);
        }

        public bool IsProductPurchased(string productIdentifier)
        {
            // Only purchases made through this object in the current run count here, while the
            // plug-in asks the store's records.
            return bought.Contains(productIdentifier);
        }

        public void BuyProduct(BillingProduct product)
        {
            var transaction = new BillingTransaction
            {
                ProductIdentifier = product.ProductIdentifier,
                TransactionState = Pays ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
                VerificationState = Pays ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.FAILED,
            };
            if (Pays)
            {
                bought.Add(product.ProductIdentifier);
            }
            Debug.Log("Billing: " + product.ProductIdentifier + " " + transaction.TransactionState);
            // The event is raised before BuyProduct returns, while the plug-in reports the result
            // later, when the native store answers.
            DidFinishProductPurchaseEvent?.Invoke(transaction);
        }

        public void RestoreCompletedTransactions()
        {
            DidFinishRestoringPurchasesEvent?.Invoke(bought.Select(id => new BillingTransaction
            {
                ProductIdentifier = id,
                TransactionState = eBillingTransactionState.PURCHASED,
                VerificationState = eBillingTransactionVerificationState.SUCCESS,
            }).ToArray(), null);
        }
    }

    public class BillingProduct
    {
        public string ProductIdentifier { get; set; }
    }

    public class BillingTransaction
    {
        public string ProductIdentifier { get; set; }
        public eBillingTransactionState TransactionState { get; set; }
        public eBillingTransactionVerificationState VerificationState { get; set; }
    }

    public enum eBillingTransactionState
    {
        PURCHASED,
        FAILED,
    }

    public enum eBillingTransactionVerificationState
    {
        SUCCESS,
        FAILED,
    }
}
