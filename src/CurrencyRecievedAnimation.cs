using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Animation of getted currency
/// </summary>
namespace Com
{
    public class CurrencyRecievedAnimation : MonoBehaviour
    {
        #region Fields
        #region Serialized
        [SerializeField]
        private List<GameObject>    _curElements        =   new List<GameObject>();
        #endregion
        #region Private
        /// <summary> 
        /// This additional way summ quadratic parabolyc way and linear for better view earned of animation currency
        /// </summary>
        private Vector2     _deltaPath      =   new Vector2();
        private Vector3     _endOfPath      =   new Vector3();
        #endregion
        #endregion
        #region MonoBehaviour
        #region Private
        /// <summary>
        /// Show part of path. Part up and part down. 
        /// </summary>
        public void ShowAnimation(int count, Vector3 endPoint)
        {
            _endOfPath      =   endPoint;
            // The path is split into thirds between the start and end points.
            _deltaPath.x    =   (_endOfPath.x - (transform.position.x))/3;
            _deltaPath.y    =   (_endOfPath.y - (transform.position.y))/3;
            for (int i = 0; i < count; i++)
            {
                // The first piece comes from the prefab; the others are copies of it, parented
                // here.
                if (i > 0 && count > 1)
                {
                    GameObject curOne   = Instantiate(_curElements[0], _curElements[0].transform.position, Quaternion.identity);
                    curOne.transform.parent     =   transform;
                    _curElements.Add(curOne);
                }
                StartCoroutine(CurrencyAnim(_curElements[i]));
            }
            //Destroy after animation - wee need only needed count of currency
            Destroy(gameObject, 3);
        }
        #endregion
        #region Coroutines
        private IEnumerator CurrencyAnim(GameObject element)
        {
            yield return new WaitForSeconds(Random.Range(0f, 0.8f));
            // Random sign picks whether the arc bows up or down.
            Vector3[]   path        =   GetPath(Random.Range(-1f, 1f) > 0 ? 1: -1);
            //Make some kinda little beauty bouncing
            float       scale       =   Random.Range(0.8f, 1f);
            //Scale Bolt
            LeanTween.scale(element, new Vector3(scale, scale, element.transform.localScale.z), 0.2f);
            yield return new WaitForSeconds(0.2f);
            SoundItemManager.PlaySound("Com.BoltReceived", string.Empty, null);
            //Tweeen it
            LeanTween.moveSpline(element, path, 1).setEase(LeanTweenType.linear);
            // Shrinking starts slightly before the 1-second move ends.
            yield return new WaitForSeconds(0.9f);
            LeanTween.scale(element, new Vector3(0, 0, element.transform.localScale.z), 0.1f);
        }
        #endregion
        #region Private
        /// <summary>
        /// Make our very beautiful path
        /// </summary>
        /// <returns></returns>
        private Vector3[] GetPath(int direction)
        {
            List<Vector3>   result      =   new List<Vector3>();
            result.Add(new Vector3(transform.position.x, transform.position.y, transform.position.z));
            for (int i = 0; i < 3; i++)
            {
                // Midpoints get a random offset of 0.5 to 1 of the vertical third, in the chosen
                // direction.
                result.Add(new Vector3(transform.position.x + _deltaPath.x * i, transform.position.y + _deltaPath.y * i + (i > 0 ? Random.Range(0.5f, 1f) * _deltaPath.y * direction : 0), transform.position.z));
            }
            // Repeating the end point makes it the spline's final control point, so the piece
            // lands on it.
            result.Add(_endOfPath);
            result.Add(_endOfPath);
            return          result.ToArray();
        }
        #endregion
        #endregion	
    }
}
