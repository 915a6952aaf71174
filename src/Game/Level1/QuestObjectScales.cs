using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// Swaps the scales from their first look to their second and puts the phone tube in a fixed
    /// pose. ExitState and LoadComplete run identical steps, so played and restored states match
    /// only while both copies stay the same.
    /// </summary>
    public class QuestObjectScales : UsePanelPartQuestObject
    {
        [SerializeField]
        private GameObject _scalesState1GO = null;

        [SerializeField]
        private GameObject _scalesState2GO = null;

        [SerializeField]
        private Transform _phoneTube = null;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            this._scalesState1GO.SetActive(false);
            this._scalesState2GO.SetActive(true);

            this._phoneTube.localPosition = new Vector3(1.35f, 1.09f, 0f);
            this._phoneTube.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -43.23f));
        }

        protected override void LoadComplete()
        {
            this._scalesState1GO.SetActive(false);
            this._scalesState2GO.SetActive(true);

            this._phoneTube.localPosition = new Vector3(1.35f, 1.09f, 0f);
            this._phoneTube.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -43.23f));
        }
    }
}
