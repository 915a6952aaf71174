namespace Com.Game
{
	/// <summary>
	/// Keys of the guide's common phrases; each key names both the sound and the text.
	/// </summary>
	public static class QuestGuidCommonPhrases
	{
		public static string GetPraise()
		{
			return "QuestGuid.Praise";
		}

		public static string GetPraisePickUp()
		{
			return "QuestGuid.PraisePickUp";
		}

		public static string GetPraisePickUpWithGuide()
		{
			return "QuestGuid.PraisePickUpWithGuide";
		}

		public static string GetGameLevel3Bolts()
		{
			return "QuestGuid.GameLevel3Bolts";
		}

		public static string GetFaultUsagePanelPart()
		{
			return "QuestGuid.FaultUsagePanelPart";
		}

		public static string GetTapUsableItem()
		{
			return "QuestGuid.TapUsableItem";
		}

		public static string GetCommonRiddle()
		{
			return "QuestGuid.CommonRiddle";
		}
	}
}
