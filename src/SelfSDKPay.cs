/// <summary>
/// Hands an order to the phone SDK to pay.
/// </summary>
public class SelfSDKPay
{
    private static SelfSDKPay instance;

    public static SelfSDKPay Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SelfSDKPay();
            }
            return instance;
        }
    }

    public void selfPay(string orderId, string amount, string title)
    {
        TGameSDK.buyTGameSDK(amount, orderId, amount, string.Empty, title);
    }
}
