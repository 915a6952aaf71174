/*
 * Activates this object only if "355.OpenPhone2" exists and its quest object is Complete;
 * otherwise its active state is left unchanged.
 */
using UnityEngine;

namespace Com.Game.Level1
{
    public class ActivateDrawerPopup : MonoBehaviour
    {
        private void Start()
        {
            var go = GameObject.Find("355.OpenPhone2");
            if (go != null)
                this.gameObject.SetActive(go.GetComponent<AbstractQuestObject>().State == QuestObjectState.Complete);
        }

    }
}
