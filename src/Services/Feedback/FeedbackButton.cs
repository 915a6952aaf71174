using UnityEngine;

namespace Com.Services.Feedback
{
    /// <summary>
    /// Represents behavior for Feedback button in main controller. It is allowing to send feedback to developers in email service.
    /// </summary>
    public class FeedbackButton : AbstractButton
    {
        /// <summary>
        /// Email address, where feedback will be sended.
        /// </summary>
        private const string FeedbackEmailAdress = "feedback@studio.example";

        /// <summary>
        /// Subject format (title, App Name, version, localization code)
        /// </summary>
        private const string SubjectFormat = "[{0}] \"{1}\", version {2} ({3})";

        /// <summary>
        /// Email body format (Send problem description text, some service info, some service info, some service info, date)
        /// </summary>
        private const string BodyFormat = "{0} \n\n\n ________________________________ \n {1} \n\n {2} {3} {4} \n\n Time: {5}";

        protected override void ButtonAction()
        {
            OpenMailTemplate(ComposeSubject(), ComposeBody());
        }

        //OPEN EMAIL COMPOSE WINDOW
        private void OpenMailTemplate(string subject, string body)
        {
            if (Application.platform == RuntimePlatform.OSXEditor) Debug.Log("Feedback button clicked");

#if UNITY_ANDROID
            if (Application.platform == RuntimePlatform.Android) AndroidSocialGate.SendMail(string.Empty, body, subject, FeedbackEmailAdress, null);
#endif
        }

        //COMPOSE MAIL SUBJECT
        private string ComposeSubject()
        {
            string localizedTitle = SmartLocalization.LanguageManager.Instance.GetTextValue("Feedback.Title");
            string localizedAppName = SmartLocalization.LanguageManager.Instance.GetTextValue("Feedback.AppName");
            string localizationCode = SmartLocalization.LanguageManager.Instance.GetTextValue("Feedback.LocalizationCode");
            string appId = GetBundleVersion.BundleVersion;

            return string.Format(SubjectFormat, localizedTitle, localizedAppName, appId, localizationCode);
        }

        //COMPOSE MAIL BODY
        private string ComposeBody()
        {
            string describeProblem = SmartLocalization.LanguageManager.Instance.GetTextValue("Feedback.DescribeProblem");
            string doNotDelete = SmartLocalization.LanguageManager.Instance.GetTextValue("Feedback.DoNotDelete");
            string deviceModel = GetDeviceModel();
            string osVersion = GetOsVersion();
            string language = Application.systemLanguage.ToString();
            string date = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss UTCz");

            return string.Format(BodyFormat, describeProblem, doNotDelete, deviceModel, osVersion, language, date);
        }

        private string GetDeviceModel()
        {
            return SystemInfo.deviceModel;
        }

        private string GetOsVersion()
        {
            return SystemInfo.operatingSystem;
        }

    }
}
