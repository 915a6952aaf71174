/*
 * Keeps on-screen labels showing the premium currency count. It refreshes once on Start, and again
 * 0.8 seconds after each OnCurrencyCountChange. Each refresh writes the count into every label,
 * sizes the background sprites to fit the text, and moves the screw to match the new width.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Shows currency in scene
/// </summary>
namespace Com
{
    public class PremiumCurrencySceneView : MonoBehaviour
    {
        #region Fields
        #region Serialized
        [SerializeField]
        private List<tk2dSlicedSprite>  _currencyBgs;
        [SerializeField]
        private List<tk2dTextMesh>      _labels;
        [SerializeField]
        private Transform               _screw;
        #endregion
        #endregion
        #region MonoBehaviour
        private void OnEnable()
        {
            PremiumCurrencyController.OnCurrencyCountChange     +=  RefreshLabelsWithDelay;
        }
        private void OnDisable()
        {
            PremiumCurrencyController.OnCurrencyCountChange     -=  RefreshLabelsWithDelay;
        }
        private void Start()
        {
            RefreshLabels();
        }
        #endregion
        #region Private
        private void RefreshLabelsWithDelay()
        {
            // Each change schedules its own refresh, and every refresh reads the count current at
            // that moment, so the display lags changes by 0.8 seconds.
            Invoke("RefreshLabels", 0.8f);
        }
        private void RefreshLabels()
        {
            _labels.ForEach(delegate(tk2dTextMesh a) { a.text = PremiumCurrencyController.Instance.CurrencyCount.ToString(); });
            // Measures with the first label, so _labels must not be empty. Example: text 0.5 units
            // wide gives 0.5*100+150 = 200.
            float           scaleBg  =   _labels[0].GetEstimatedMeshBoundsForString(PremiumCurrencyController.Instance.CurrencyCount.ToString()).size.x*100f + 150;
            _currencyBgs.ForEach(delegate(tk2dSlicedSprite a) { a.dimensions = new Vector2(scaleBg, a.dimensions.y); });
            // Continuing the example, a width of 200 puts the screw at x = -(2 - 0.64) = -1.36.
            _screw.localPosition            =   new Vector3(-(scaleBg/100f-0.64f), _screw.localPosition.y, _screw.localPosition.z);
        }
        #endregion
    }
}
