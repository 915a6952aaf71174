using System;

namespace Com.Services.Advertisment
{
    public delegate void OnRewardRecievedDelegate(int amount, string tag);

    /// <summary>
    /// An ad service: shows and hides ads by type and reports what happens to them.
    /// </summary>
    public interface IAdBehavior
    {
        event Action<AdType> OnLoaded;
        event Action<AdType> OnFailedLoad;
        event Action<AdType> OnClosed;
        event Action<AdType> OnFinished;
        event Action<AdType> OnShowed;
        event Action<AdType> OnClicked;
        event OnRewardRecievedDelegate OnRewardRecieved;

        bool IsAvailable(AdType adType);
        bool Show(AdType adType);
        bool Show(AdType adType, string tag);
        void Hide(AdType adType);
    }
}
