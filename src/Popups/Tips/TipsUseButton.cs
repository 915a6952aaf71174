namespace	Com.Popups.Tips
{
    /// <summary>
    /// Button for using Tips
    /// </summary>
    public class TipsUseButton : AbstractButton
    {
        #region Methods
        #region protected
        /// <summary>
        /// Useng tip
        /// </summary>
        protected override void ButtonAction()
        {
            // All checks and side effects sit in TipsManager.UseTip.
            TipsManager.UseTip();
        }
        #endregion
        #endregion
    }
}
