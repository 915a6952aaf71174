using UnityEngine;
using System;
/// <summary>
/// Premium currency - "Bolts"
/// </summary>
namespace Com
{
    /// <summary>
    /// Premium currency controller
    /// </summary>
    public class PremiumCurrencyController : SingletonMonoBehaviour<PremiumCurrencyController>
    {
        #region Fields
        #region consts
        /// <summary>
        /// Changing this key resets every player's saved balance to zero.
        /// </summary>
        private const string    PremiumCurrencyPrefs        =   "JKFDLkfdsfdslfK";
        private const string    PremiumCurrencyAnimPrefabPath=  "GUI/CurrencyReceived";
        #endregion
        #endregion
        #region Properties
        /// <summary>
        /// Count premium of currency
        /// </summary>
        public int CurrencyCount
        {
            get
            {
                return  PlayerPrefs.GetInt(PremiumCurrencyPrefs, 0);
            }
            private set
            {
                // Saving and notifying are skipped when the value is unchanged, so adding 0 raises
                // no event.
                if (CurrencyCount != value)
                {
                    PlayerPrefs.SetInt(PremiumCurrencyPrefs, value);
                    if (OnCurrencyCountChange != null)
                    {
                        OnCurrencyCountChange();
                    }
                }
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Arise on refreshing count of currency. Subscribers call get new count
        /// </summary>
        public static event Action OnCurrencyCountChange;
        #endregion
        #region Methods
        #region public
        /// <summary>
        /// Add value to count of currency
        /// </summary>
        /// <param name="value"></param>
        public void AddCurrency(int value)
        {
            // No lower bound, so a negative value can take the balance below zero.
            CurrencyCount   +=  value;
        }
        /// <summary>
        /// Show currency animation on complete quest and add length count of animated good to count
        /// </summary>
        /// <param name="value"></param>
        /// <param name="startCurrencyWp"></param>
        /// <param name="endCurrencyWp"></param>
        public void AddCurrency(int value, Transform startCurrencyWp, Transform endCurrencyWp)
        {
            AddCurrency(value, startCurrencyWp.position, endCurrencyWp.position);
        }
        /// <summary>
        /// Show currency animation and add length count of animated good to count
        /// </summary>
        /// <param name="value"></param>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        public void AddCurrency(int value, Vector3 startPos, Vector3 endPos)
        {
            // The balance is updated first; the animation is only visual.
            AddCurrency(value);
            //Load effect from prefab
            GameObject  go          =   Instantiate(Resources.Load(PremiumCurrencyAnimPrefabPath)) as GameObject;
            go.transform.position      =   startPos;
            // At most 10 pieces fly, whatever the amount; zero or negative amounts show none.
            go.GetComponent<CurrencyRecievedAnimation>().ShowAnimation(Mathf.Clamp(value, 0, 10), endPos);
        }
        #endregion
        #endregion
    }
}
