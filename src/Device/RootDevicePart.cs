namespace Com.Device
{
	/// <summary>
	/// Starting point of the connection chain, always unlocked and connected from the start.
	/// </summary>
	public class RootDevicePart : AbstractDevicePart
	{
		// ====================
		public override bool IsUnlocked
		{
			get { return true; }
			set { } // do nothing
		}
		private int _clickCount;
		
		// ==============================
		private void Start()
		{
			// Marked connected before refreshing so the connection check spreads outward from this
			// part.
			_isConnected = true;
			RefreshState(null);
		}
		
		protected override void RefreshState(AbstractDevicePart unlockedPart)
		{
			StartCheckConnection();
		}
		
		protected override void ButtonAction()
		{
			_clickCount++;
			// In a debug build, every tap after the hundredth calls UnlockAllAchievements again.
			if (_clickCount > 100 && UnityEngine.Debug.isDebugBuild)
			{
				AchievementDictionary.UnlockAllAchievements();
			}
		}
	}
}
