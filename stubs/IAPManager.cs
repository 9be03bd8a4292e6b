// Stand-in for the app store's billing (in-app purchases for the ¥ prices): it answers unpaid.
// Only a test's own call may set paid.
public class IAPManager : MoreMountains.Tools.PersistentSingleton<IAPManager>
{
    public bool paid;

    public bool Buy(int price) { return paid; }
}
