/*
 * Runs one of two callbacks depending on whether the device reports network access, and on failure
 * shows a system dialog whose message depends on the attempted action. The dialogs are built once
 * in the static initializer, so the LanguageManager must be usable when this class is first
 * touched, and their texts stay in the language current at that moment. Only Android performs a
 * real check; on other platforms the success path is always taken.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

namespace Com.Services
{
    public static class InternetConnection
    {
        public enum InternetFailedMessageType
        {
            none,
            buy,
            restore,
            transition,
            watchAds,
        }

        /// <summary>
        /// Has no entry for none, so that type shows no dialog; each dialog has a single OK button
        /// with no callback.
        /// </summary>
        private static Dictionary<InternetFailedMessageType, MobileSystemDialog> _onInternetFailedMessages = new Dictionary<InternetFailedMessageType, MobileSystemDialog>()
        {
            {InternetFailedMessageType.buy, new MobileSystemDialog(LanguageManager.Instance.GetTextValue("Dialog.LostInternet.Title"), LanguageManager.Instance.GetTextValue("Dialog.LostInternet.Buy"), new List<MobileSystemDialogButton>(){new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Dialog.Ok"), null)})},
            {InternetFailedMessageType.restore, new MobileSystemDialog(LanguageManager.Instance.GetTextValue("Dialog.LostInternet.Title"), LanguageManager.Instance.GetTextValue("Dialog.LostInternet.Restore"), new List<MobileSystemDialogButton>(){new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Dialog.Ok"), null)})}, 
            {InternetFailedMessageType.transition, new MobileSystemDialog(LanguageManager.Instance.GetTextValue("Dialog.LostInternet.Title"), LanguageManager.Instance.GetTextValue("Dialog.LostInternet.Transition"), new List<MobileSystemDialogButton>(){new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Dialog.Ok"), null)})},
            {InternetFailedMessageType.watchAds, new MobileSystemDialog(LanguageManager.Instance.GetTextValue("Dialog.LostInternet.Title"), LanguageManager.Instance.GetTextValue("Dialog.LostInternet.WatchAds"), new List<MobileSystemDialogButton>(){new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Dialog.Ok"), null)})},
        };

        private static bool IsInternetExists {
            get {
                // NotReachable is the only state treated as offline; carrier and local-area
                // reachability both count as connected.
                if (Application.platform == RuntimePlatform.Android) {
                    if (Application.internetReachability == NetworkReachability.NotReachable) {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Either callback may be null. On failure onFailed runs first and the dialog is shown
        /// afterwards, even when onFailed is null.
        /// </summary>
        public static void CheckConnection(Action onSuccess, Action onFailed, InternetFailedMessageType messageType) {
            if (IsInternetExists) { 
                if (onSuccess != null) {
                    onSuccess();
                }
            }
            else {
                if (onFailed != null) {
                    onFailed();
                }
                
                ShowLostInternetMessage(messageType);
            }
        }

        private static void ShowLostInternetMessage(InternetFailedMessageType messageType) {
            MobileSystemDialog dialog = null;
            if (_onInternetFailedMessages.TryGetValue(messageType, out dialog)) {
                dialog.Show();
            }
        }
    }
}
