using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// Clicking only enables _sprite's renderer, making it visible; the base OnClick isn't called.
    /// </summary>
    public class QuestObjectFindPhoneNumber : PickUpObject
    {
        [SerializeField]
        private Renderer _sprite = null;

        protected override void OnClick()
        {
            this._sprite.enabled = true;
        }
    }
}
