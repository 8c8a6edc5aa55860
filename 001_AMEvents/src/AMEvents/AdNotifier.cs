/*
 * Static events pass ad callbacks on to subscribers: code calls the matching On method for an
 * interstitial impression, a banner click or impression, or an unknown event, and that method
 * invokes the event's handlers.
 */
using System;

namespace AMEvents
{
    public class AdNotifier
    {
        public static event Action Unknown;

        public class Interstitial
        {
            public static event Action Impression;
            /// <summary>
            /// Within Interstitial this Unknown hides AdNotifier.Unknown, so OnInterstitialUnknown
            /// raises only handlers attached here.
            /// </summary>
            public static event Action Unknown;

            public static void OnInterstitialImpression()
            {
                if (Impression != null)
                    Impression();
            }

            public static void OnInterstitialUnknown()
            {
                if (Unknown != null)
                    Unknown();
            }
        }

        public class Banner
        {
            public static event Action Impression;
            public static event Action Click;
            public static event Action Unknown;

            public static void OnBannerClick()
            {
                if (Click != null)
                    Click();
            }

            public static void OnBannerImpression()
            {
                if (Impression != null)
                    Impression();
            }

            public static void OnBannerUnknown()
            {
                if (Unknown != null)
                    Unknown();
            }
        }

        public static void OnAdUnknown()
        {
            // With no subscribers the event is null, and invoking it would throw
            // NullReferenceException.
            if (Unknown != null)
                Unknown();
        }
    }
}
