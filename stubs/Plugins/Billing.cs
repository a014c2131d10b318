// Stand-in for the app store's in-app purchase (store billing). There is no store here, so every purchase
// is answered unpaid. Nothing in a start, a setting or the data makes one succeed: only a test's own
// call (internal, visible to the test assembly alone) may set the next purchase paid.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

public static class Billing
{
    static bool _payNext;

    /// <summary>Buys the product; done(paid, order id, receipt) gets the store's answer.</summary>
    public static void Purchase(string productId, Action<bool, string, string> done)
    {
        bool paid = _payNext;
        _payNext = false;
        done(paid, paid ? "order-" + productId : null, paid ? "receipt-" + productId : null);
    }

    internal static void PayNextPurchaseInTest()
    {
        _payNext = true;
    }
}
