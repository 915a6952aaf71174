using UnityEngine;

namespace Com.Device
{
	/// <summary>
	/// The buy panel of the device scene: shows the price of a locked part; Buy spends the screws
	/// and unlocks the part when the balance is enough.
	/// </summary>
	public class DevicePartBuyManager : SceneManager<DevicePartBuyManager>
	{
		[SerializeField]
		private GameObject _panel;
		[SerializeField]
		private tk2dTextMesh _priceLabel;

		private DevicePart _part;

		protected override void OnAwake()
		{
			_panel.SetActive(false);
		}

		public void Show(DevicePart part)
		{
			_part = part;
			_priceLabel.text = part.PartData.PriceToUnlock.ToString();
			_panel.SetActive(true);
		}

		public void Buy()
		{
			var currency = SingletonMonoBehaviour<PremiumCurrencyController>.Instance;
			if (_part == null || currency.CurrencyCount < _part.PartData.PriceToUnlock)
			{
				return;
			}
			currency.AddCurrency(-_part.PartData.PriceToUnlock);
			_part.Unlock();
			Hide();
		}

		public void Hide()
		{
			_part = null;
			_panel.SetActive(false);
		}
	}
}
