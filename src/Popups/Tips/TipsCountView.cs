using UnityEngine;

namespace Com.Popups.Tips
{
	/// <summary>
	/// Shows the tip count: set on enable and at Start, and the event keeps it current while enabled.
	/// </summary>
	public class TipsCountView : MonoBehaviour
	{
		#region Variables&properties
		
		[SerializeField]
		private tk2dTextMesh _countTipsTextMesh;
		
		#endregion

		#region UnityMethods

	    void OnEnable()
	    {
	        TipsManager.OnTipsCountChange += SetTipsCount;
	        SetTipsCount(TipsManager.TipsCount);
	    }

        void OnDisable()
        {
            TipsManager.OnTipsCountChange -= SetTipsCount;
        }

	    void Start()
	    {
            SetTipsCount(TipsManager.TipsCount);
        }

        #endregion

		#region Private methods
		
		private void SetTipsCount(int count)
		{
			_countTipsTextMesh.text = count.ToString();
		}
		
		#endregion
	}
}
