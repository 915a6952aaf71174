using UnityEngine;

namespace Com
{
	/// <summary>
	/// Opens its address on a tap; a tap that turned into a scroll (EnableButton(true) between
	/// press and release) opens nothing.
	/// </summary>
	public class OpenURLButton : AbstractButton
	{
		[SerializeField]
		private string _url;

		private bool _isScrollActive;

		protected override void ButtonPressed()
		{
			_isScrollActive = false;
		}

		protected override void ButtonAction()
		{
			if (!_isScrollActive)
			{
				Application.OpenURL(_url);
			}
		}

		protected void EnableButton(bool state)
		{
			if (state)
			{
				_isScrollActive = true;
			}
		}
	}
}
