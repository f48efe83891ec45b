// Stand-in for the Facebook SDK (Facebook.Unity): Init marks the SDK initialized and calls back
// at once; ActivateApp only logs. No overlay is ever shown, so onHideUnity is never called.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            UnityEngine.Debug.Log("Facebook: initialized");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            UnityEngine.Debug.Log("Facebook: app activated");
        }
    }
}
