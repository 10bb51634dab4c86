using EasyMobile;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    private int i = 0;
    void Awake()
    {
        // Initialising in Awake ensures it precedes the banner request in Start.
        if (!RuntimeManager.IsInitialized())
        {
            RuntimeManager.Init();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Advertising.ShowBannerAd(BannerAdPosition.Bottom);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
