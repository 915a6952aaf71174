/*
 * Animates a tear-off calendar. StartAnimation moves the _sheet1 object through the waypoint
 * positions. When that tween completes, ResetAnim snaps the sheet back, advances both day numbers
 * and rewrites the two labels. The day numbers are kept in PlayerPrefs through static properties,
 * so they survive restarts and are shared by every instance. Start only displays the stored
 * numbers; they are incremented only after a finished animation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Anims
{
    public class GameLevel1CalendarAnim : AnimationSceneObject
    {
        private const string Sheet1PrefsName = "LEVEL1_CALENDAR_SHEET1";
        private const string Sheet2PrefsName = "LEVEL1_CALENDAR_SHEET2";

        [SerializeField]
        private GameObject _sheet1 = null;

        [SerializeField]
        private tk2dTextMesh _sheet1Label = null;

        [SerializeField]
        private tk2dTextMesh _sheet2Label = null;

        [SerializeField]
        private List<Transform> _sheetWayPoints = new List<Transform>();

        /// <summary>
        /// Rebuilt on each read from each waypoint's localPosition, in list order, so reordering
        /// _sheetWayPoints changes the path.
        /// </summary>
        private Vector3[] _path
        {
            get
            {
                List<Vector3> path = new List<Vector3>();
                this._sheetWayPoints.ForEach((a) =>
                {
                    path.Add(a.localPosition);
                });

                return path.ToArray();
            }
        }

        /// <summary>
        /// Set while a tween runs, so repeated StartAnimation calls can't start overlapping tweens
        /// on the same sheet.
        /// </summary>
        private bool _isAnimate = false;

        private static int _calendarSheet1
        {
            get
            {
                return PlayerPrefs.GetInt(GameLevel1CalendarAnim.Sheet1PrefsName, 1);
            }
            set
            {
                // Values above 30 wrap to 1: 30 incremented gives 31, which is stored as 1.
                PlayerPrefs.SetInt(GameLevel1CalendarAnim.Sheet1PrefsName, value > 30 ? 1 : value);
            }
        }
        private static int _calendarSheet2
        {
            get
            {
                // Defaults to 2, one ahead of sheet 1; with the wrap, sheet 1 at 30 pairs with
                // sheet 2 at 1.
                return PlayerPrefs.GetInt(GameLevel1CalendarAnim.Sheet2PrefsName, 2);
            }
            set
            {
                PlayerPrefs.SetInt(GameLevel1CalendarAnim.Sheet2PrefsName, value > 30 ? 1 : value);
            }
        }

        protected override void StartAnimation()
        {
            if (!this._isAnimate)
            {
                this._isAnimate = true;

                LeanTween.moveLocal(this._sheet1, this._path, 1.5f).setOnComplete(this.ResetAnim);
            }
        }

        private void ResetAnim()
        {
            this._isAnimate = false;

            // Puts the sheet back at its local origin so the next run starts from the same place.
            this._sheet1.transform.localPosition = Vector3.zero;

            this.RefreshLabels(true);
        }

        private void Start()
        {
            this.RefreshLabels(false);
        }

        private void RefreshLabels(bool isInc)
        {
            if (isInc)
            {
                // ++ on a static property reads, adds one and writes through the setter, so the
                // wrap at 30 applies here.
                GameLevel1CalendarAnim._calendarSheet1++;
                GameLevel1CalendarAnim._calendarSheet2++;
            }

            this._sheet1Label.text = GameLevel1CalendarAnim._calendarSheet1.ToString();
            this._sheet2Label.text = GameLevel1CalendarAnim._calendarSheet2.ToString();
        }
    }
}
