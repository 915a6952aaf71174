/*
 * Base for draggable panel items that keeps a list of its child tk2d sprites and fades them in or
 * out as a group. The list is rebuilt in Awake and OnEnable and cleared on disable, so fades only
 * reach sprites present at the last enable. ShowPanelObject and HidePanelObject finish by calling
 * the virtual SetDragState hook, and PanelPartDragEvent raises the static OnPanelPartDrag event
 * for outside listeners.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Com
{
    public class BasePanelObject : AbstractDragItem {
	    protected List<tk2dSprite> _sprites = new List<tk2dSprite>();// список всех спрайтов объекта
	    public static event Action<PanelPartState> OnPanelPartDrag;	//действие при драге панелевых деталей	
		
	    public override bool DragEnabled {
		    get {
			    return _isDragAvalibal;
		    }
		    set {
				_isDragAvalibal = false;			//разрешен ли драг
				GetComponent<Collider>().enabled = false;
			    _dragItem.enabled = false;
		    }
	    }
		
	    protected override void Awake() {
		    base.Awake();
		    // Sprites tagged CheckMark are left out, so the fades below never touch them.
		    _sprites = GetComponentsInChildren<tk2dSprite>().Where(a => a.tag != "CheckMark").ToList();
		    OnAwake();
	    }
	
	    protected virtual void OnAwake(){
		    DragEnabled = false;
	    }

	    protected virtual void OnEnable() {
		    _sprites = GetComponentsInChildren<tk2dSprite>().Where(a => a.tag != "CheckMark").ToList();
	    }

	    protected override void OnDisable() {
		    base.OnDisable();
		    // Emptied while disabled; OnEnable collects the sprites again.
		    _sprites.Clear();
	    }

	    /// <summary>
	    /// A time of zero or less sets full alpha at once instead of fading, and SetDragState(true)
	    /// runs either way.
	    /// </summary>
	    public void ShowPanelObject(float time){
		    if(time>0){
			    _sprites.ForEach(a=>a.ShowFromAlpha(time));
		    }else{
			    _sprites.ForEach(a=>a.SetAlpha(1));
		    }
		    SetDragState(true);
	    }

	    public void HidePanelObject(float time){
            // A part that is being dragged keeps its alpha, but SetDragState(false) still runs.
            if (!IsDrag)
            {
                if (time > 0)
                {
                    _sprites.ForEach(a => a.HideToAlpha(time));
                }
                else
                {
                    _sprites.ForEach(a => a.SetAlpha(0));
                }
            }
		    SetDragState(false);
	    }
	    protected virtual void SetDragState(bool state){
		
	    }

	    protected override void StartDrag () {
		
	    }

	    protected override void EndDrag(){

	    }

        protected void PanelPartDragEvent(PanelPartState state) { //событие разрешения акций над панелью
		    if(OnPanelPartDrag != null){
			    OnPanelPartDrag(state);
		    }
	    }
    }
}
