// Stand-in for the billing SDK (a store service): every bill answers unpaid. Only a test's own call,
// setting payNext, makes the next bill pay.
public class ZallalinComponent : UnityEngine.MonoBehaviour
{
    public virtual void BuySucceeded() { }
}

public class ZallalinSDK
{
    static ZallalinSDK instance;
    public bool payNext;

    public static ZallalinSDK Instance() => instance ??= new ZallalinSDK();

    public void BillItem(ZallalinComponent component, string payKey)
    {
        if (!payNext)
        {
            UnityEngine.Debug.Log("Billing: " + payKey + " unpaid");
            return;
        }
        payNext = false;
        component.BuySucceeded();
    }
}
