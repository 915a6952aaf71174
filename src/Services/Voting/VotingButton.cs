/*
 * Button that starts the rating flow at once through VotingManager.VotingNow.
 */
using UnityEngine;

namespace Com.Services.Voting
{
    public class VotingButton : AbstractButton 
    {
        protected override void ButtonAction()
        {
            VotingManager.Instance.VotingNow();
        }
    }
}
