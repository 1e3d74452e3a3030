using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
    /// <summary>
    /// One method for each banner event. An implementation must handle all six, including the
    /// failure that carries a message.
    /// </summary>
    internal interface IAdListener {
        #region GoogleMobileAds.Api.BannerView callback methods

        /// <summary>
        /// Called when an ad request has successfully loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is clicked.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called just before the ad is about to close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the ad is closed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the ad click caused the user to leave the application.
        /// </summary>
        void FireAdLeftApplication();

        #endregion
    }
}
