using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Device
{
	/// <summary>
	/// A part of the device. Connection spreads from the root through linked parts that are
	/// unlocked; a part that becomes connected sets its connection state and starts its animation.
	/// </summary>
	public abstract class AbstractDevicePart : AbstractButton
	{
		private static event Action<AbstractDevicePart> OnPartUnlocked;

		[SerializeField]
		private List<AbstractDevicePart> _linkedParts = new List<AbstractDevicePart>();

		protected bool _isConnected;

		public abstract bool IsUnlocked { get; set; }

		protected override void OnEnable()
		{
			base.OnEnable();
			OnPartUnlocked += RefreshState;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			OnPartUnlocked -= RefreshState;
		}

		/// <summary>
		/// Called on every part when any part is unlocked.
		/// </summary>
		protected virtual void RefreshState(AbstractDevicePart unlockedPart)
		{
		}

		protected void StartCheckConnection()
		{
			CheckConnection(new HashSet<AbstractDevicePart> { this });
		}

		private void CheckConnection(HashSet<AbstractDevicePart> checkedParts)
		{
			foreach (var part in _linkedParts)
			{
				if (!checkedParts.Add(part) || !part.IsUnlocked)
				{
					continue;
				}
				if (!part._isConnected)
				{
					part._isConnected = true;
					part.SetConnectionState();
					part.StartItemAnimation();
				}
				part.CheckConnection(checkedParts);
			}
		}

		protected virtual void SetConnectionState()
		{
		}

		protected virtual void StartItemAnimation()
		{
		}

		protected void PartUnlockedEvent()
		{
			if (OnPartUnlocked != null)
			{
				OnPartUnlocked(this);
			}
		}
	}
}
