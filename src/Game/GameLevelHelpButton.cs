/*
 * Help popup button that is turned off on the light difficulty. When its linked quest object is
 * not yet complete, Start makes it transparent and unclickable; Show then fades its sprites in
 * over half a second and turns the collider back on.
 */
using UnityEngine;
using Com.Game.Serialization;
using System.Collections.Generic;
using Com.Game;

namespace Com.Game
{
    public class GameLevelHelpButton : CommonPopupOpenButton
    {
        [SerializeField]
        private AbstractQuestObject _questObject;

        private bool _isShowed = true;

        [SerializeField]
        private List<tk2dSprite> _sprites;

        private void Start()
        {
            if(BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.ligth)
            {
                gameObject.SetActive(false);
                return;
            }

            // With no quest object assigned, the button is usable from the start.
            if(_questObject != null)
            {
                if(_questObject.State != QuestObjectState.Complete)
                {
                    _isShowed = false;
                    GetComponent<Collider>().enabled = false;

                    _sprites.ForEach(a =>
                        {
                            a.SetAlpha(0f);
                        });
                }
            }
        }

        public void Show()
        {
            _isShowed = true;
            GetComponent<Collider>().enabled = true;

            _sprites.ForEach(a =>
                {
                    a.ShowFromAlpha(time: 0.5f);
                });
        }
    }
}
