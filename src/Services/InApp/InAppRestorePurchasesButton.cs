/*
 * Starts purchase restoration through InAppController when the button is pressed.
 */
using UnityEngine;

namespace Com.Services.InApp
{
    public class InAppRestorePurchasesButton : AbstractButton
    {
        protected override void ButtonPressed()
        {
            InAppController.RestorePurchases();
        }
    }
}
