/*
 * Asks the player to rate the app. Each time the singleton is created a launch counter in
 * PlayerPrefs grows while voting is still allowed, and from the fifth count on a three-button
 * dialog is shown. Now opens the store page after an internet check, Later resets the counter, and
 * Never turns the prompt off for good.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

namespace Com.Services.Voting
{
    public class VotingManager : SingletonMonoBehaviour<VotingManager>
    {
        const string CountStartPrefsName = "VOTING_COUNT_START_GAME";
        const string VotingAvalibalPrefsName = "VOTING_AVALIBAL";
        const int VotingRate = 5;
        /// <summary>
        /// Joined with Application.identifier to form the store page address.
        /// </summary>
        const string StoreUrl = "market://details?id=";

        MobileSystemDialog _votingDialog;

        #region Properties

        int CountStartGame
        {
            get { return PlayerPrefs.GetInt(CountStartPrefsName, 0); }
            set { PlayerPrefs.SetInt(CountStartPrefsName, value); }
        }

        bool IsVotingAvailibale
        {
            get
            {
                // Stored inverted: 0, also the value when the key is absent, means allowed, so a
                // fresh install starts with voting allowed.
                return PlayerPrefs.GetInt(VotingAvalibalPrefsName, 0) == 0 ? true : false;
            }
            set
            {
                PlayerPrefs.SetInt(VotingAvalibalPrefsName, value ? 0 : 1);
            }
        }

        #endregion

        #region Initialization

        protected override void OnCreate()
        {
            _votingDialog = new MobileSystemDialog(LanguageManager.Instance.GetTextValue("Voting.Dialog.Title"),
                LanguageManager.Instance.GetTextValue("Voting.Dialog.Message"),
                new List<MobileSystemDialogButton>
                {
                    new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Voting.Dialog.Now"), VotingNow),
                    new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Voting.Dialog.Later"), VotingLater),
                    new MobileSystemDialogButton(LanguageManager.Instance.GetTextValue("Voting.Dialog.Never"), VotingNever),
                });

            StartVotingDialog();
        }

        #endregion

        private void StartVotingDialog()
        {            
            if (IsVotingAvailibale)
            {
                // Example: after four creations the counter holds 4, the fifth makes it 5 and the
                // dialog shows; once voting is no longer allowed the counter stops growing.
                CountStartGame++;
                if (CountStartGame >= VotingRate)
                {
                    _votingDialog.Show();
                }
            }
        }

        public void VotingNow()
        {

            if (Application.platform == RuntimePlatform.OSXEditor)
            {
                Debug.Log("Voting started");
            }

            InternetConnection.CheckConnection(InternetSuccessful, null, InternetConnection.InternetFailedMessageType.transition);
            // Voting is disabled whether or not the connection check succeeds.
            IsVotingAvailibale = false;
        }

        private void InternetSuccessful()
        {
            // Called by method name, so renaming VotingTransition breaks this without a compile
            // error.
            Invoke("VotingTransition", 0.5f);
        }

        private void VotingTransition()
        {
            Application.OpenURL(StoreUrl + Application.identifier);
        }

        void VotingLater()
        {
            CountStartGame = 0;
        }

        void VotingNever()
        {
            IsVotingAvailibale = false;
        }
    }
}
