using UnityEngine;

namespace Com.Device
{
	/// <summary>
	/// Starts the animator of a device item once its part is connected.
	/// </summary>
	public class BaseDeviceItemAnim : MonoBehaviour
	{
		private const string StartAnimTrigger = "StartAnim";

		[SerializeField]
		private Animator _animator;

		public void StartAnim()
		{
			if (_animator != null)
			{
				_animator.SetTrigger(StartAnimTrigger);
			}
		}
	}
}
