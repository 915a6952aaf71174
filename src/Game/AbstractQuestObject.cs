/*
 * Base quest step that holds a QuestObjectState, saves it through GameSceneSerializationController
 * on every change and restores it after loading. A state change runs RefreshPartState, which wires
 * or unwires the scene object's OnAction event to Action, plays start or complete sounds, runs the
 * EnterState or ExitState coroutines and, on completion, raises OnComplete and calls
 * CompleteObject on each linked object. Loading takes a quieter path: OnLoadState reads the saved
 * state, then after OnLoadEnd LoadState sets the tap wiring and calls LoadUnactive, LoadActive or
 * LoadComplete without events, sounds or reports. Subclasses react to taps by overriding OnAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Serialization;
using UnityEngine;

namespace Com.Game
{
    /// <summary>
    /// Serializable pairing of an inventory object type with a resource path string.
    /// </summary>
    [Serializable]
    public class InventoryPanelPartData {
	    public InventoryObjectType InventoryObject;
	    public string PanelPartResourcesPath;
    }
	
	
    public abstract class AbstractQuestObject : MonoBehaviour {

	    public static event Action<AbstractQuestObject> OnComplete;

	    public string Index;
        
	    [SerializeField]
        private bool _isTutorObject = false;
	    [SerializeField]
        private Transform _dedusWp;
	    public Transform DedusWp {get {return _dedusWp;}}
	
        [SerializeField]
	    public bool IsRiddleOnLoadShow = true;

		[SerializeField]
		public bool IsPraiseShow = true;

	    [SerializeField]
	    protected string _riddleKey;		
		public string RiddleKey{get{return _riddleKey;}}
		[SerializeField]
		public bool LigthShowRiddle = true;
		
	    [SerializeField]
	    protected string _tipKey;
		public string TipKey{get{return _tipKey;}}

		[SerializeField]
		public bool LigthShowTip = true;
		[SerializeField]
		public bool IsManualRiddleShow = false;
	   
		[SerializeField]
		private List<QuestObjectSound> _sounds;
        private List<QuestObjectSound> _defaultSounds;
        /// <summary>
        /// Built once on first use from the GetDefaultSounds override and then cached.
        /// </summary>
        private List<QuestObjectSound> DefaultSounds {
            get {
		            if(_defaultSounds == null){
			            _defaultSounds = GetDefaultSounds();
		            }
		            return _defaultSounds;
            }
        }
		protected virtual List<QuestObjectSound> GetDefaultSounds(){
			return new List<QuestObjectSound>();
		}
		
	    [SerializeField]
        protected QuestObjectState _state;
	    [SerializeField]
        protected AbstractSceneObject _sceneObject;
        public AbstractSceneObject SceneObject{
            get {return _sceneObject;}
        }
	
        public bool IsAvailibale{
            get {return _isAvailibale;}
            // The handler is subscribed or unsubscribed only when the value actually changes while
            // the object is Active, so no duplicate subscriptions are added and only Active objects
            // get taps.
            set {
			if(_isAvailibale!=value && _state == QuestObjectState.Active)
			{				
				SetStateSceneObject(value);
			}
			 _isAvailibale = value; 
			}
        }
        private bool _isAvailibale = true;

	
        public QuestObjectState State{
            get {return _state;}	
            set {
			// Only a real change does anything; the refresh runs before the save, so events,
			// sounds and reports to other objects happen before the new state is stored.
			if(_state != value)
			{
				_state = value;
				RefreshPartState();
				SavePartState();
            }}
        }
		
	    public QuestObjectState GetState (){
		    return _state;
	    }

	    protected Vector3 _startPos;
	
	    /// <summary>
	    /// Each object here gets CompleteObject(this) when this one completes; composite objects
	    /// use this to track their children.
	    /// </summary>
	    [SerializeField]
	    private List<AbstractQuestObject> _objectsToReportComplete = new List<AbstractQuestObject>();
	
	    /// <summary>
	    /// True only when the current difficulty is ligth.
	    /// </summary>
	    protected bool _isLigthDifficulty{
		    get{
			    return BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.ligth;
		    }
	    }
		
	    private void Awake () {
		    GameSceneSerializationController.Instance.SubscriptionQuestObject(this);
	    }
	
	    protected virtual void OnEnable () {
		    GameSceneSerializationController.OnLoadEnd += OnLoadComplite;
	    }
	
	    protected virtual void OnDisable () {
		    GameSceneSerializationController.OnLoadEnd -= OnLoadComplite;
		    if(_sceneObject!=null){
				_sceneObject.OnAction -= Action;
		    }
	    }
		
	    public void OnLoadState () {
		    var data = GameSceneSerializationController.Instance.GetQuestObjectSavedData(Index);
		    // When no saved data exists for Index, the exception is logged and the inspector state
		    // is kept; OnLoaded runs in both cases.
		    if(data != null){
			    _state = GameSceneSerializationController.Instance.GetQuestObjectSavedData(Index).State;
		    }else{
				Debug.LogException(new Exception("Missing saved data for "+ gameObject.name));
			}
            OnLoaded();
            
            
	    }
		
	    public void OnLoadComplite(){
		    // Unsubscribes first so the load path runs only once per subscription, even if
		    // OnLoadEnd fires again.
		    GameSceneSerializationController.OnLoadEnd -= OnLoadComplite;
		    LoadObjectState();
	    }
		
	    protected virtual void LoadObjectState(){
		    if(_sceneObject!=null){
				_startPos = _sceneObject.transform.position;
			}
		    LoadState();
	    }
		
	    private void SavePartState(){
		    GameSceneSerializationController.Instance.SaveQuestObjectData(this);
	    }

	    /// <summary>
	    /// Unactive detaches taps; Active attaches them only while available and starts entry with
	    /// its sound and EnterState; Complete raises OnComplete, detaches taps, runs exit, then
	    /// notifies every report target, which may in turn complete or activate other objects.
	    /// </summary>
	    private void RefreshPartState(){
		
		switch (_state) {
		case QuestObjectState.Unactive:
			SetStateSceneObject(false);
			break;
		case QuestObjectState.Active:
				if(_isAvailibale){
					SetStateSceneObject(true);
				}
				OnEnterState();
			break;
		case QuestObjectState.Complete:
			if(OnComplete != null){
				OnComplete(this);
			}						
			SetStateSceneObject(false);
			OnExitState();
				
			_objectsToReportComplete.ForEach(a=>a.CompleteObject(this));	
			break;
		}

	}

	/// <summary>
	/// Mirrors RefreshPartState for a restored state but calls the Load hooks instead of raising
	/// OnComplete, playing sounds or notifying report targets.
	/// </summary>
	private void LoadState(){
		switch (_state) {
		case QuestObjectState.Unactive:
			SetStateSceneObject(false);	
				LoadUnactive();
			break;
		case QuestObjectState.Active:
				if(_isAvailibale){
					SetStateSceneObject(true);
				}
				LoadActive();
			break;
		case QuestObjectState.Complete:
			SetStateSceneObject(false);	
				LoadComplete();
			break;
		}
	}

		public void Action(){
			OnAction();
		}
		
	    /// <summary>
	    /// Adds or removes Action on the scene object's OnAction event; an object without a scene
	    /// object ignores the call.
	    /// </summary>
	    protected virtual void SetStateSceneObject(bool state){
		    if(_sceneObject != null){
                if(state){
	                _sceneObject.OnAction += Action;
                }else{
                    _sceneObject.OnAction -= Action;
                }
		    }
		
	    }

	    protected void ShowRiddle(){
		    BaseQuestManager.ShowGiudPhrase(this);
	    }
	
	    /// <summary>
	    /// Tutor objects point the tutor hand at their scene object's waypoint; all others pass
	    /// null.
	    /// </summary>
	    public void OnShowRiddle(){
		    if(_isTutorObject){
			    BaseQuestManager.ShowTutorHand(_sceneObject.TutorHandWp);
		    }else{
				BaseQuestManager.ShowTutorHand(null);
			}
	    }
		
	    private void OnEnterState(){
            
            PlaySound(QuestObjectSoundType.onStart);
            StartCoroutine(EnterState());
	    }
		
	    private void OnExitState(){
		    PlaySound(QuestObjectSoundType.onComplete);
		    StartCoroutine(ExitState());
	    }
		/// <summary>
		/// The default coroutines wait zero seconds; subclasses override them for timed entry or
		/// exit work.
		/// </summary>
		protected virtual IEnumerator EnterState () {
			yield return new WaitForSeconds(0);
		}
		protected virtual IEnumerator ExitState () {
			yield return new WaitForSeconds(0);
		}
		
		
		
		

	    protected virtual void OnLoaded(){

	    }

	    protected virtual void OnAction(){

	    }

	    public virtual void CompleteObject(AbstractQuestObject questObject){
	    }
		
	    protected virtual void LoadUnactive(){
		
	    }

	    protected virtual void LoadActive(){
		
	    }

	    protected virtual void LoadComplete(){
		
	    }
		

	    /// <summary>
	    /// The object's own list wins, the type's defaults fill in, and a null result means
	    /// PlaySound(QuestObjectSoundType) plays nothing.
	    /// </summary>
	    private QuestObjectSound GetSound(QuestObjectSoundType soundType){
            var currSound = _sounds.FirstOrDefault(a=>a.SoundType==soundType);
            if(currSound==null){
                currSound = DefaultSounds.FirstOrDefault(a=>a.SoundType==soundType);
            }
		    return currSound;
	    }
		/// <summary>
		/// Indexes _sounds directly by position, bypassing both the type lookup and the defaults.
		/// </summary>
		protected void PlaySound(int soundId){
			SoundItemManager.PlaySound(_sounds[soundId].SoundName);
		}
		
		protected void PlaySound(QuestObjectSoundType soundType){
			var sound = GetSound(soundType);
			if(sound != null){
				SoundItemManager.PlaySound(sound.SoundName);
			}
		}
	
	
    }

    [Serializable]
    public class QuestObjectSound {
	    public QuestObjectSoundType SoundType;
	    public string SoundName;
	
	    public QuestObjectSound(QuestObjectSoundType soundType, string soundName){
            SoundType = soundType;
		    SoundName = soundName;
	    }
    }
}
