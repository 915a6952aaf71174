/*
 * Drives the guide character through an inspector-ordered sequence of quest objects, treating the
 * first incomplete one as current. Completing an object triggers praise, then the next riddle,
 * after a 4 s pause if praise was shown. A finished scene load sets Instance and may show the
 * current riddle at once. Each phrase pairs localized text, a background sized to it and the guide
 * sprite with a sound, and the sound's end callback hides them again. In light difficulty that
 * callback may chain the tip as a second phrase after 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Level3;
using Com.Game.Serialization;
using SmartLocalization;
using UnityEngine;

namespace Com.Game
{
	public class QuestGuidManager : AbstractGuid
	{
		private const float TextBackgroundAlpha = .5f;
		private const float MinShowTime         = 1f;

		private const float GuidTextMeshShadowAlpha = .5f;

		public const float HideGuidTime = .1f;
		public const float ShowGuidTime = .2f;

		[SerializeField]
		private tk2dSlicedSprite _guidTextMeshBG;

		[SerializeField]
		private Transform _dedus;
		[SerializeField]
		private List<tk2dSprite> _dedusSprites;
		[SerializeField]
		private Transform _dedusShowEffectWp;
		[SerializeField]
		private GameObject _dedusShowEffectPrefab;

		[SerializeField]
		private List<AbstractQuestObject> _guidSequence = new List<AbstractQuestObject>();

		public AbstractQuestObject CurrentGuidObject;

		public static QuestGuidManager Instance;

		/// <summary>
		/// The last key shown and the pending chained key; ShowPhrase compares against them to skip
		/// repeats and to cancel chained phrases that have been replaced.
		/// </summary>
		private string _cachedKey     = "key";
		private string _cachedNextKey = "key";

		private void OnEnable()
		{
			AbstractQuestObject.OnComplete += OnCompleteQuestObject;
			GameSceneSerializationController.OnLoadEnd += OnLoad;
		}

		private void OnDisable()
		{
			AbstractQuestObject.OnComplete -= OnCompleteQuestObject;
			GameSceneSerializationController.OnLoadEnd -= OnLoad;

			Instance = null;
		}

		private void OnDestroy()
		{
			// Released at destroy, not on disable, so a re-enabled guide keeps its sequence.
			_guidSequence.Clear();
		}

		private void OnLoad()
		{
			// Instance is set only when a scene load ends and is cleared on disable, so it stays
			// null until the first load finishes.
			Instance = this;

			GetCurrentGuidObject();

			if (CurrentGuidObject != null)
			{
				if (CurrentGuidObject.IsRiddleOnLoadShow) ShowGuidPhrase(CurrentGuidObject);
			}
		}

		private void GetCurrentGuidObject()
		{
			// Null when every object in the sequence is complete or the sequence is empty.
			CurrentGuidObject = _guidSequence.FirstOrDefault(a => a.State != QuestObjectState.Complete);
		}

		private void OnCompleteQuestObject(AbstractQuestObject questObject)
		{
			if (CurrentGuidObject != null)
			{
				var nextGuideAfterPraise = ShowPraise(questObject);

				// Only completing the current object advances the guide; other completions can
				// only earn praise.
				if (questObject == CurrentGuidObject)
				{
					GetCurrentGuidObject();

					StartCoroutine(NextGuidObject(nextGuideAfterPraise));
				}
			}
		}

		private IEnumerator NextGuidObject(bool isPraise)
		{
			if (isPraise)
			{
				yield return new WaitForSeconds(4);
			}

			if (CurrentGuidObject != null && !CurrentGuidObject.IsManualRiddleShow)
			{
				ShowGuidPhrase(CurrentGuidObject);
			}
		}

		/// <summary>
		/// Praise for the current object ignores whether the guide is speaking; praise for any
		/// other object needs the guide to be silent. Returns true when a non-empty phrase key was
		/// passed on, even if ShowPhrase later skips it.
		/// </summary>
		public bool ShowPraise(AbstractQuestObject questObject)
		{
			string phrase = string.Empty;

			if (questObject.IsPraiseShow)
			{
				if (CurrentGuidObject == questObject)
				{
					if (questObject is GameLevel3BoltQuestObject)
					{
						phrase = QuestGuidCommonPhrases.GetGameLevel3Bolts();
					}
					else if (questObject is PickUpObject)
					{
						phrase = QuestGuidCommonPhrases.GetPraisePickUpWithGuide();
					}
					else
					{
						phrase = QuestGuidCommonPhrases.GetPraise();
					}
				}
				else if (!_isShowed)
				{
					if (questObject is GameLevel3BoltQuestObject)
					{
						phrase = QuestGuidCommonPhrases.GetGameLevel3Bolts();
					}
					else if (questObject is PickUpObject)
					{
						phrase = QuestGuidCommonPhrases.GetPraisePickUp();
					}
					else
					{
						phrase = QuestGuidCommonPhrases.GetPraise();
					}
				}
			}

			if (string.IsNullOrEmpty(phrase)) return false;
			
			ShowGuidPhrase(phrase);

			return true;
		}

		public void ShowRiddle()
		{
			if (CurrentGuidObject != null && !_isShowed)
			{
				// Clearing the cached key lets the player replay the riddle that was shown last,
				// since ShowPhrase skips a key equal to _cachedKey.
				_cachedKey = string.Empty;

				if (BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.normal)
				{
					if (!string.IsNullOrEmpty(CurrentGuidObject.RiddleKey))
					{
						ShowGuidPhrase(CurrentGuidObject.RiddleKey);
					}
					else
					{
						ShowGuidPhrase(QuestGuidCommonPhrases.GetCommonRiddle());
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(CurrentGuidObject.TipKey))
					{
						ShowGuidPhrase(CurrentGuidObject.TipKey);
					}
					else
					{
						ShowGuidPhrase(CurrentGuidObject.RiddleKey);
					}
				}
			}
		}

		public override void ShowGuidPhrase(string key)
		{
			if (!string.IsNullOrEmpty(key))
			{
				StartCoroutine(ShowPhrase(key, null));
			}
		}

		public void ShowGuidPhrase(AbstractQuestObject questObject)
		{
			if (questObject != null)
			{
				if (BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.normal)
				{
					StartCoroutine(ShowPhrase(questObject.RiddleKey, questObject.DedusWp));
				}
				else
				{
					// Outside normal difficulty: with both flags the riddle plays and the tip is
					// chained after it; with one flag only that key plays; with neither flag
					// nothing plays, though OnShowRiddle is still called.
					if (questObject.LigthShowRiddle && questObject.LigthShowTip)
					{
						StartCoroutine(ShowPhrase(questObject.RiddleKey, questObject.DedusWp, false, questObject.TipKey));
					}
					else if (questObject.LigthShowRiddle && !questObject.LigthShowTip)
					{
						StartCoroutine(ShowPhrase(questObject.RiddleKey, questObject.DedusWp));
					}
					else if (!questObject.LigthShowRiddle && questObject.LigthShowTip)
					{
						StartCoroutine(ShowPhrase(questObject.TipKey, questObject.DedusWp));
					}
				}
				questObject.OnShowRiddle();
			}
		}

		private IEnumerator ShowPhrase(string key, Transform dedusWp, bool isSecondPhrase = false, string nextKey = "")
		{
			if (isSecondPhrase)
			{
				yield return new WaitForSeconds(3);

				// A chained phrase runs only if no later phrase has replaced _cachedNextKey during
				// the 3 s wait.
				if (key != _cachedNextKey) yield break;
			}
			else
			{
				if (key == _cachedKey) yield break;
			}

			// Only keys with a registered sound item are shown, because the sound's end callback
			// is what hides the text again.
			if (!string.IsNullOrEmpty(key) && SoundItemManager.IsExistsSoundItem(key))
			{
				_cachedKey = key;

				// If a phrase is already up, its sound is stopped and its text fades for
				// HideGuidTime (0.1 s) before the new one appears.
				if(_isShowed)
				{
					SoundItemManager.StopSound(SoundItemManager.SoundStopType.tag, "guide");
					ClearGuidPhrase();

					yield return new WaitForSeconds(HideGuidTime);
				}

				_isShowed = true;

				var giudText = LanguageManager.Instance.GetTextValue(key);

				SetGuidText(giudText);

				// A short wait gives the text mesh time to update its bounds before the background
				// is sized to it.
				yield return new WaitForSeconds(.02f);

				// The background size in sprite texels is the text size plus padding: text 2 units
				// wide with a texel width of 0.01 gives 200 + 130 = 330.
				_guidTextMeshBG.dimensions = new Vector2((_guidTextMesh.GetComponent<Renderer>().bounds.size.x / _guidTextMeshBG.CurrentSprite.texelSize.x) + 130
														, (_guidTextMesh.GetComponent<Renderer>().bounds.size.y / _guidTextMeshBG.CurrentSprite.texelSize.y) + 55);

				_guidTextMesh.ShowFromAlpha(ShowGuidTime);
				_guidTextMeshBG.ChangeAlpha(ShowGuidTime, 0, TextBackgroundAlpha);

				if (dedusWp != null)
				{
					_dedus.position = new Vector3(dedusWp.position.x, dedusWp.position.y, _dedus.position.z);
					// The guide faces the way of the waypoint's x scale: -1 turns it around.
					_dedus.localScale = new Vector3(Mathf.Abs(_dedus.localScale.x) * dedusWp.localScale.x, _dedus.localScale.y, _dedus.localScale.z);

					_dedusSprites.ForEach(a =>
					{
						a.ShowFromAlpha(.5f);
					});

					var go = Instantiate(_dedusShowEffectPrefab);
					go.transform.position = _dedusShowEffectWp.position;
				}

				// Set before playing, so a chained phrase started by the end callback can confirm
				// it is still wanted.
				_cachedNextKey = nextKey;

				SoundItemManager.PlaySound(key, tagToStop: "guide", callback: () =>
				{
					CheckNextPhrase(nextKey);
				});
			}
			else if (BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.ligth &&
					 !string.IsNullOrEmpty(nextKey) && SoundItemManager.IsExistsSoundItem(nextKey))
			{
				// When the main key has no sound, light difficulty shows the next key at once,
				// without the 3 s wait.
				StartCoroutine(ShowPhrase(nextKey, null));
			}
		}

		/// <summary>
		/// Runs when a phrase's sound ends: it marks the guide free, hides it, and in light
		/// difficulty starts the chained key as a second phrase.
		/// </summary>
		private void CheckNextPhrase(string key)
		{
			_isShowed = false;

			ClearGuidPhrase();
			if (BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.ligth && !string.IsNullOrEmpty(key) && SoundItemManager.IsExistsSoundItem(key))
			{
				StartCoroutine(ShowPhrase(key, null, true));
			}
		}

		public override void ClearGuidPhrase()
		{
			// The guide sprites fade and the effect spawns only if the first sprite is visible, so
			// the list needs at least one sprite; the text and background fade in every case.
			if (_dedusSprites[0].color.a != 0)
			{
				_dedusSprites.ForEach(a =>
				{
					a.HideToAlpha(HideGuidTime);
				});

				var go = Instantiate(_dedusShowEffectPrefab);
				go.transform.position = _dedus.position;
			}

			_guidTextMesh.HideToAlpha(HideGuidTime);
			_guidTextMeshBG.ChangeAlpha(HideGuidTime, TextBackgroundAlpha, 0);
		}
		/// <summary>
		/// Returns the current object even when its tip key is empty and nothing is shown.
		/// </summary>
		public AbstractQuestObject ShowTip()
		{
			if (CurrentGuidObject != null)
			{
				ShowGuidPhrase(CurrentGuidObject.TipKey);

				return CurrentGuidObject;
			}

			return null;
		}

		public void ShowFaultActionMessage(string key)
		{
			// Fault messages never interrupt a phrase in progress.
			if (!_isShowed) StartCoroutine(ShowPhrase(key, null));
		}
	}
}
