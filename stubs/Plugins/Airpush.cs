// Stand-in of the Airpush (VirtualSky) VR ads SDK (not the real plugin): caches and "plays" an ad in memory, firing the listener's events by a result set by the host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AirpushSDK
{
    // How a shown ad ends: played to its end, an error, or the SDK never calls back.
    public enum AdResult
    {
        Completed,
        Error,
        NoCallback,
    }

    // Scene component whose events tell the game what the ad does.
    public class AdListenerManager : MonoBehaviour
    {
        public event Action OnAdStarted;
        public event Action OnAdDestroyed;
        public event Action OnErrorOccurred;

        internal void RaiseAdStarted()
        {
            if (OnAdStarted != null) OnAdStarted();
        }

        internal void RaiseAdDestroyed()
        {
            if (OnAdDestroyed != null) OnAdDestroyed();
        }

        internal void RaiseErrorOccurred()
        {
            if (OnErrorOccurred != null) OnErrorOccurred();
        }
    }

    // Scene component the game calls to cache and show ads.
    public class CallAdManager : MonoBehaviour
    {
        // Settings for the host and tests.
        public static bool HasFill = true;
        public static AdResult NextResult = AdResult.Completed;

        // Each call made ("Vast3D", "ShowCachedAd") and whether an ad is cached now.
        public static readonly List<string> Calls = new List<string>();
        public static bool AdCached;

        public void call_Vast3D()
        {
            Calls.Add("Vast3D");
            if (HasFill)
            {
                AdCached = true;
            }
            else
            {
                AdListenerManager listener = FindObjectOfType<AdListenerManager>();
                if (listener != null) listener.RaiseErrorOccurred();
            }
        }

        public void call_ShowCachedAd()
        {
            Calls.Add("ShowCachedAd");
            AdListenerManager listener = FindObjectOfType<AdListenerManager>();
            if (!AdCached)
            {
                if (listener != null) listener.RaiseErrorOccurred();
                return;
            }
            AdCached = false;
            if (listener == null)
                return;
            switch (NextResult)
            {
                case AdResult.Completed:
                    listener.RaiseAdStarted();
                    listener.RaiseAdDestroyed();
                    break;
                case AdResult.Error:
                    listener.RaiseErrorOccurred();
                    break;
            }
        }
    }
}
