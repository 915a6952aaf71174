/*
 * Runs the difficulty popup as a set of blocks, with block 0 shown first and others swapped in by
 * scale tweens. A light choice either finishes at once or, when IsCheckDifficulty is set, moves to
 * block 1; a normal choice first asks a random sum in block 2, and a correct answer then follows
 * the same route as light. Finishing raises OnChooseDifficulty with the cached difficulty and then
 * closes the popup, while the No button closes without raising it. ChooseDifficultyPopupBlock
 * pairs a block's root object with the elements that are scaled out and in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Serialization;
using SmartLocalization;
using UnityEngine;

namespace Com
{
    [Serializable]
    public class ChooseDifficultyPopupBlock
    {
        #region Variables&properties

        public GameObject Block;
        public List<GameObject> BlockElements = new List<GameObject>();

        #endregion

    }

    public class ChooseDifficultyPopupManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so it applies to every instance of the popup until it is changed.
        /// </summary>
        public static bool IsCheckDifficulty = false;
        public static GameLevelsDifficulty CurrentDifficulty;

        #region Variables&properties

        [SerializeField] 
        private tk2dTextMesh _questionLabel;

        [SerializeField] 
        private List<ChooseDifficultyPopupBlock> _blocks = new List<ChooseDifficultyPopupBlock>();

        [SerializeField] 
        private List<ChooseDifficultyAgeControlButton> _ageContolsButtons = new List<ChooseDifficultyAgeControlButton>();

        /// <summary>
        /// Starts as block 0 from Start; ShowBlock compares against it to skip a block that is
        /// already shown.
        /// </summary>
        private ChooseDifficultyPopupBlock _aciveBlock;

        private ChooseDifficultyAgeControlButton _answerButton;
        /// <summary>
        /// Kept because the Yes button and a correct answer finish later without knowing which
        /// difficulty was picked.
        /// </summary>
        private GameLevelsDifficulty _cachedDifficulty;
            
        #endregion
        
        #region Unity methods

        private IEnumerator Start()
        {
            _aciveBlock = _blocks[0];
            yield return new WaitForSeconds(1f);
            SoundItemManager.PlaySound("Com.ChooseDifficulty", string.Empty, null);
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Raised just before the popup closes, with the cached difficulty; a handler that is
        /// already subscribed is called before CommonPopupsManager.Close.
        /// </summary>
        public static event Action<GameLevelsDifficulty> OnChooseDifficulty;

        #endregion

        #region Private methods

        private void CompleteChooseDifficulty()
        {
            if (OnChooseDifficulty != null)
            {
                OnChooseDifficulty(_cachedDifficulty);
            }
            CommonPopupsManager.Close();
        }

        #endregion

        #region Public methods

        public void ChooseDifficulty(GameLevelsDifficulty difficulty)
        {
            _cachedDifficulty = difficulty;
            // Any other difficulty value is cached but does nothing more.
            switch (difficulty)
            {
                case GameLevelsDifficulty.ligth:
                    ChooseLigthDifficulty();
                    break;
                case GameLevelsDifficulty.normal:
                    ChooseNormalDifficulty();
                    break;
            }
        }

        private void ChooseLigthDifficulty()
        {
            if (IsCheckDifficulty)
            {
                StartCoroutine(ShowBlock(1));
            }
            else
            {
                CompleteChooseDifficulty();
            }
        }

        private void ChooseNormalDifficulty()
        {
            GetNewQestion();
            StartCoroutine(ShowBlock(2));
        }

        /// <summary>
        /// Ids outside _blocks, and the block already shown, are ignored. Otherwise the old
        /// elements shrink to zero over 0.2 s, the old root is deactivated, and the new root is
        /// activated with its elements growing back to one.
        /// </summary>
        private IEnumerator ShowBlock(int id)
        {
            if (id >= _blocks.Count || _aciveBlock == _blocks[id])
            {
                yield break;
            }

            // Switched before the wait, so a second tap meanwhile sees the new block.
            var hiddenBlock = _aciveBlock;
            _aciveBlock = _blocks[id];
            hiddenBlock.BlockElements.ForEach(a =>
            {
                LeanTween.scale(a, Vector3.zero, 0.2f);
            });

            yield return new WaitForSeconds(0.2f);
            hiddenBlock.Block.SetActive(false);

            _aciveBlock.Block.SetActive(true);

            _aciveBlock.BlockElements.ForEach(a =>
            {
                LeanTween.scale(a, Vector3.one, 0.2f);
            });
        }

        public void DialogResultYes()
        {
            CompleteChooseDifficulty();
        }

        public void DialogResultNo()
        {
            CommonPopupsManager.Close();
        }

        private void GetNewQestion()
        {
            List<int> answers = new List<int>();
            // Int Random.Range excludes its max, so numFirst is 0 to 8. For example numFirst = 3
            // gives numSecond from 1 to 5, so the correct sum is 4 to 8.
            int numFirst = UnityEngine.Random.Range(0, 9);
            int numSecond = UnityEngine.Random.Range(1, 9 - numFirst);

            // Buttons are drawn out of this copy, so _ageContolsButtons keeps all of them for the
            // next question.
            var buttons = new List<ChooseDifficultyAgeControlButton>(_ageContolsButtons);
            _answerButton = buttons.RemoveRandomItem();
            _answerButton.Label.text = (numFirst + numSecond).ToString();
            answers.Add(numFirst + numSecond);

            // Each remaining button gets a number from 0 to 8 that is redrawn until it differs
            // from the sum and from every number already placed, so no two buttons show the same
            // value.
            do
            {
                int randomNumber;
                do
                {
                    randomNumber = UnityEngine.Random.Range(0, 9);
                }
                while (answers.FindIndex(a => a == randomNumber) >= 0);
                answers.Add(randomNumber);
                buttons.RemoveRandomItem().Label.text = randomNumber.ToString();
            }
                while (buttons.Count > 0);

            _questionLabel.text = string.Format(LanguageManager.Instance.GetTextValue("CommonPopups.ChooseDifficulty.AgeControl"), 
                numFirst.ToString(), numSecond.ToString());
        }

        /// <summary>
        /// A wrong button does not end the check; it deals a fresh question with new numbers on
        /// every button.
        /// </summary>
        public void CompareAnswer(ChooseDifficultyAgeControlButton button)
        {
            if (_answerButton == button)
            {
                if (IsCheckDifficulty)
                {
                    StartCoroutine(ShowBlock(1));
                }
                else
                {
                    CompleteChooseDifficulty();
                }
            }
            else
            {
                GetNewQestion();
            }
        }

        #endregion

    }
}
