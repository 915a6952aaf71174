/*
 * Represents a repairable scene item. While its breaking is broken, it shows a tap marker, and
 * tapping opens an info bubble. A dropped panel part is checked with ComparePanelPart and then
 * applied with Action. Each completed step pays currency and reopens the bubble, and the last step
 * pays a bonus and repairs the item. Subclasses react through the virtual load, animation and
 * repair hooks.
 */
using System.Collections.Generic;
using System.Linq;
using SmartLocalization;
using UnityEngine;

namespace Com.GameWFF
{
    public class BrokenWFFItem : BaseAnimatedObject
    {
        public const string BrokenItemDrytsTytsPath = "Game/WFF/DrytsTyts";
        public const string BrokenItemInfoBublePath = "Game/WFF/BrokenItemInfoBuble";

        [SerializeField] public WorkForFixikBreakingId BreakingId;
        [SerializeField] private List<BrokenItemState> _itemStates;

        private WorkForFixikBreaking _breaking;
        private GameObject _drytsTytsGo;
        private bool _isInfoBubleActive;

        /// <summary>
        /// OnCloseBuble is static, so it would keep calling this disabled item unless removed here.
        /// </summary>
        private void OnDisable()
        {
            BrokenItemInfoBuble.OnCloseBuble -= SwitchOnDrytsTyts;
        }

        public static event System.Action OnCompleteStep;

        public void Init(WorkForFixikBreaking breaking)
        {
            _breaking = breaking;

            if (_breaking.IsBroken)
            {
                var boxCollider = GetComponent<BoxCollider>();
                if (boxCollider != null)
                {
                    // The collider grows by 2 in x and y, which widens the tap area, and its depth
                    // is forced to 1.
                    boxCollider.size = new Vector3(boxCollider.size.x + 2, boxCollider.size.y + 2, 1);
                }

                SetDrytsTytsPrefab(true);

                // _itemStates is indexed by CurrentInnerBreakingId, so it needs an entry for every
                // id the breaking can report.
                _itemStates[_breaking.CurrentInnerBreakingId].Init();
                LoadBrokenState();
            }
            else
            {
                LoadNotBrokenState();
            }
        }

        void SetDrytsTytsPrefab(bool state)
        {
            // The marker is instantiated only once and later calls only toggle it.
            if (_drytsTytsGo == null)
            {
                _drytsTytsGo = Instantiate(Resources.Load(BrokenItemDrytsTytsPath)) as GameObject;

                _drytsTytsGo.transform.parent = transform;
                _drytsTytsGo.transform.localPosition = new Vector3(0, 0, -10);
                _drytsTytsGo.GetComponent<DrytsTytsSceneObject>().Init(OnClick);
            }

            _drytsTytsGo.SetActive(state);
        }

        protected override void OnClick()
        {
            if (_breaking.IsBroken)
            {
                // _isInfoBubleActive stops a second bubble while one is open. SwitchOnDrytsTyts
                // clears it.
                if (!_isInfoBubleActive)
                {
                    CreateInfoBuble();
                    SetDrytsTytsPrefab(false);
                }
            }
            else
            {
                StartAnimation();
            }
        }

        void CreateInfoBuble()
        {
            var infoBubleGo = Instantiate(Resources.Load(BrokenItemInfoBublePath)) as GameObject;

            infoBubleGo.transform.parent = transform;
            infoBubleGo.transform.localPosition = new Vector3(0, 0, -10);
            infoBubleGo.GetComponent<BrokenItemInfoBuble>().Init(_breaking);

            // Because the event is static, any bubble closing notifies every item subscribed at
            // that moment.
            BrokenItemInfoBuble.OnCloseBuble += SwitchOnDrytsTyts;

            _isInfoBubleActive = true;
        }

        void SwitchOnDrytsTyts()
        {
            BrokenItemInfoBuble.OnCloseBuble -= SwitchOnDrytsTyts;
            _isInfoBubleActive = false;

            if (_breaking.IsBroken)
            {
                SetDrytsTytsPrefab(true);
            }
        }

        protected virtual void StartAnimation()
        {
            StartAnimator();
        }

        /// <summary>
        /// This returns true only while the item is broken and some incomplete step has this usage
        /// id. Action relies on that being true for the same id.
        /// </summary>
        public bool ComparePanelPart(int usageId)
        {
            return _breaking.IsBroken && _breaking.CurrentInnerBreaking.BreakingInnerSteps.FirstOrDefault(a => a.UsageId == usageId && !a.IsComplete) != null;
        }

        public void Action(int usageId)
        {
            SoundItemManager.PlaySound("DefaultTap");

            // Only the first matching incomplete step is marked, so duplicate usage ids complete
            // one per call.
            _breaking.CurrentInnerBreaking.BreakingInnerSteps.FirstOrDefault(a => a.UsageId == usageId && !a.IsComplete).IsComplete = true;
            // Each step pays 1, and the final step adds 3. For example, a three-step breaking pays
            // 1+1+1+3 = 6.
            SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(1, this.transform, GameObject.FindGameObjectWithTag("CurrencyVeiw").transform);


            if (_breaking.CurrentInnerBreaking.BreakingInnerSteps.Where(a => !a.IsComplete).Count() == 0)
            {
                SceneManager<DedusCongratulations>.Instance.ShowDedus();
                SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(3, this.transform, GameObject.FindGameObjectWithTag("CurrencyVeiw").transform);
                SetDrytsTytsPrefab(false);

                CompleteRepair();
            }
            else
            {
                // With steps left, the bubble reopens so the new check mark shows.
                CreateInfoBuble();
                SetDrytsTytsPrefab(false);
            }

            // This is raised after both branches, including after a full repair.
            if (OnCompleteStep != null) OnCompleteStep();
        }

        private void CompleteRepair()
        {
            StartAnimation();
            _breaking.Repair(); 
            // The index is read after _breaking.Repair(), so it reflects whatever state Repair
            // leaves.
            _itemStates[_breaking.CurrentInnerBreakingId].Repair();

            AchievementDictionary.AchiveAction(AchievementId.FixikRank1);
            AchievementDictionary.AchiveAction(AchievementId.FixikRank2);
            AchievementDictionary.AchiveAction(AchievementId.FixikRank3);
            AchievementDictionary.AchiveAction(AchievementId.FixikRank4);

            OnCompleteRepair();
        }

        /// <summary>
        /// Empty hooks for subclasses. The first two are called from Init depending on IsBroken,
        /// and the last at the end of CompleteRepair.
        /// </summary>
        protected virtual void LoadBrokenState()
        {
        }

        protected virtual void LoadNotBrokenState()
        {
        }

        protected virtual void OnCompleteRepair()
        {
        }
    }
}
