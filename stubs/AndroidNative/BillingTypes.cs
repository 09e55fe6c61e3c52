// Stand-in for Android Native's billing data: GoogleProductTemplate, GooglePurchaseTemplate and BillingResult.
public class GoogleProductTemplate
{
    public string SKU = string.Empty;
    public string Title = string.Empty;
    public string Description = string.Empty;
}

public class GooglePurchaseTemplate
{
    public string SKU = string.Empty;
    public string OriginalJson = string.Empty;
}

// Only tests build a successful purchase result (to play a paid purchase through the game's handler).
public class BillingResult
{
    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
    {
        Response = response;
        Message = message;
        Purchase = purchase;
    }

    public int Response { get; }
    public string Message { get; }
    public GooglePurchaseTemplate Purchase { get; }
    public bool IsSuccess => Response == 0;
}
