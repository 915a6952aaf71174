/*
 * Shows a device part whose unlocked state follows one achievement instead of its own saved data.
 * Awake looks up the achievement and stores the editor's background sprite id. Start, and any
 * readiness notice for this achievement from AchievementDictionary, call RefreshState, which picks
 * one of three looks. The ready look runs looping LeanTween pulse, ray and star spins, and the
 * other two looks cancel them. A tap opens the info popup and records the received flag; when the
 * popup hides, a change in that flag pays the reward, refreshes the look and raises
 * PartUnlockedEvent.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Device
{
	public class AchievementDevicePart : AbstractDevicePart
	{
		[SerializeField]
		private AchievementId _achievement;

		[SerializeField]
		private tk2dSprite _achievementSpriteBg;
		[SerializeField]
		private tk2dSprite _achievementSpritePreview;
		[SerializeField]
		private GameObject _achieveToReceive;
		[SerializeField]
		private GameObject _acieveRays;
		[SerializeField]
		private List<GameObject> _stars = new List<GameObject>();

		/// <summary>
		/// Holds the editor-set background sprite, which the received look puts back because the
		/// not-received look swaps in sprite 0.
		/// </summary>
		private int _cachedBgSpriteId;
		private Com.Achivements.BaseAchievement _achievementData;
		/// <summary>
		/// Received flag at the moment the popup opened; PopupClosed compares against it to see
		/// whether the achievement was claimed inside the popup.
		/// </summary>
		private bool _cachedAchievementState;

		// ====================
		public override bool IsUnlocked
		{
			// Reads straight from the achievement, so writes through the setter are ignored.
			get { return _achievementData.IsRecived; }
			set{} // do nothing
		}
		
		// ==============================
		protected override void OnEnable()
		{
			base.OnEnable();		
			AchievementDictionary.OnAchievementReadyToRieceved += CheckAchievement;			
		}
		
		protected override void OnDisable()
		{
			base.OnDisable();
			
			AchievementDictionary.OnAchievementReadyToRieceved -= CheckAchievement;			
		}
		
		protected override void Awake()
		{
			base.Awake();
			// Must be set here, because Start and CheckAchievement both read _achievementData.
			_achievementData = AchievementDictionary.GetAchivement(_achievement);
			_cachedBgSpriteId = _achievementSpriteBg.spriteId;
		}
		
		private void Start()
		{
			RefreshState();
		}
		 
		// ==========================
		private void CheckAchievement(Com.Achivements.BaseAchievement achievement)
		{
			// Notices for any other achievement are ignored.
			if (achievement.Achievement != _achievement) return;
			RefreshState();
		}
		
		private void RefreshState()
		{
			// Received wins over ready, so a claimed achievement never animates again.
			if (_achievementData.IsRecived) SetRecivedState();
			else if (_achievementData.IsReadyToRecive) SetReadyToReciveState();
			else SetNotRecievedState();
		}
		
		private void SetRecivedState()
		{
			StopAchieveAnimation();
			_achievementSpriteBg.SetSprite(_cachedBgSpriteId);
			_achievementSpritePreview.SetAlpha(1);
		}
		
		private void SetReadyToReciveState()
		{
			// Resetting first cancels any tweens left from an earlier call, so repeated ready
			// notices do not stack looping tweens.
			SetNotRecievedState();
            _achieveToReceive.SetActive(true);
			// Pulses the whole part to 1.05 in x and y and back over 0.8 s legs, looping without
			// end (-1) and keeping z.
			LeanTween.scale(gameObject, new Vector3(1.05f, 1.05f, gameObject.transform.localScale.z), 0.8f).setLoopPingPong(-1);
			LeanTween.rotateAroundLocal(_acieveRays, Vector3.forward, 360, 10).setRepeat(-1);
			// Each star gets its own random period of 3 to 6 seconds per full turn, so they spin
			// out of step.
			_stars.ForEach(a => LeanTween.rotateAroundLocal(a, Vector3.forward, 360, Random.Range(3f, 6f)).setRepeat(-1));
		}
		
		private void SetNotRecievedState()
		{
			StopAchieveAnimation();
			_achievementSpriteBg.SetSprite(0);
			_achievementSpritePreview.SetAlpha(0);
		}
		
		private void StopAchieveAnimation()
		{
			// Cancels every tween on these objects, including the looping ones started for the
			// ready state, and takes the pulse back to its rest scale.
			LeanTween.cancel(gameObject);
			// Cancelling can leave the pulse mid-way, so the scale is set back explicitly.
			transform.localScale = new Vector3(1f, 1f, transform.localScale.z);
			LeanTween.cancel(_acieveRays);
			_stars.ForEach(a => LeanTween.cancel(a));
            _achieveToReceive.SetActive(false);
        }

		protected override void ButtonAction()
		{
			// A tap while a popup is open or closing opens none and changes nothing.
			if (CommonPopupsManager.ActivePopupWindow != null) return;
			// open popup
            CommonPopupsManager.OnHide += PopupClosed;
            
			_cachedAchievementState = _achievementData.IsRecived;
            AchievementInfoPopupManager.Achievement = _achievementData.Achievement;
            CommonPopupsManager.ShowPopup(PopupId.CommonAchievementInfo, 0);
		}
		// ==========================
        private void PopupClosed()
        {
            // Unsubscribing first makes the handler run once per popup opened from here.
            CommonPopupsManager.OnHide -= PopupClosed;

            // For example, false at open and true at close pays the reward once; reopening the
            // popup for an already received achievement leaves both true and pays nothing.
            if (_cachedAchievementState != _achievementData.IsRecived)
            {
				// Passes this part's transform and the transform of the object tagged CurrencyVeiw
				// along with the reward amount.
				SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(_achievementData.RewardOnComplete, transform, GameObject.FindGameObjectWithTag("CurrencyVeiw").transform);
                RefreshState();
                PartUnlockedEvent();
            }
        }

		// ==========================
	}	
}
