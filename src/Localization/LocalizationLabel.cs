/*
 * Sets the text of a tk2dTextMesh on the same object to the SmartLocalization value for a key
 * chosen in the Inspector, once, during Awake.
 */
using System;
using UnityEngine;
using SmartLocalization;

namespace Com.Localization
{
    /// <summary>
    /// Update text of TextMesh from SmartLocalization by LocalizationKey value
    /// </summary>
    public class LocalizationLabel : MonoBehaviour
    {
        /// <summary>
        /// Key looked up in the LanguageManager; a key that yields null or empty text is logged as
        /// an exception and leaves the mesh text unchanged.
        /// </summary>
        [SerializeField] private string _localizationKey;

        private void Awake()
        {
            var text = GetComponent<tk2dTextMesh>();
            if (text != null)
            {
               
                var localizationText = LanguageManager.Instance.GetTextValue(_localizationKey);
                if (!string.IsNullOrEmpty(localizationText))
                {
                    text.text = LanguageManager.Instance.GetTextValue(_localizationKey);
                }
                else
                {
                    Debug.LogException(new Exception("Missing localization key = " + _localizationKey + " for game object = " + gameObject.name));
                }
            }
            else
            {
                // Debug.LogException only logs and does not throw, so a missing mesh is reported
                // while loading goes on.
                Debug.LogException(new Exception("Missing tk2dTextMesh component on LocalizationLabel with object name " + gameObject.name));
            }
        }
    }
}
