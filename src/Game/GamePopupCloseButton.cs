/*
 * When pressed, closes the popup whose id is chosen in the inspector.
 */
using UnityEngine;

namespace Com.Game
{
	public class GamePopupCloseButton : AbstractButton
	{
		[SerializeField]
		private PopupId _id;

		protected override void ButtonAction()
		{
			GamePopupsManager.Close(_id);
		}
	}
}
