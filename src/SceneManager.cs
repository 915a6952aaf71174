using UnityEngine;

namespace Com
{
	/// <summary>
	/// The one T of the loaded scene; it goes with the scene. Subclasses start in OnAwake.
	/// </summary>
	public class SceneManager<T> : MonoBehaviour where T : SceneManager<T>
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>();
				}
				return _instance;
			}
		}

		private void Awake()
		{
			_instance = (T)this;
			OnAwake();
		}

		protected virtual void OnAwake()
		{
		}
	}
}
