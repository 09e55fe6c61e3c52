// Stand-in for Android Native's GameBillingManagerExample: hands a purchase on to the billing client, which refuses it.
public static class GameBillingManagerExample
{
    public static void purchase(string SKU) => AndroidInAppPurchaseManager.Client.Purchase(SKU);
}
