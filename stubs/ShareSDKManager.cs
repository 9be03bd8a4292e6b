// Stand-in for the ShareSDK share service: nothing is posted; the last request is kept so it can
// be seen.
public class ShareSDKManager : MoreMountains.Tools.PersistentSingleton<ShareSDKManager>
{
    public string[] lastShare;

    public void ShareImage(string text, string title, string imagePath)
    {
        lastShare = new[] { text, title, imagePath };
    }
}
