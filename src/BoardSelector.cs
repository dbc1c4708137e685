/*
 * Represents one selectable board. It caches its localized name and description, hides its lock
 * image when unlocked, and forwards its button's mouse events to BoardSelection. Setting selected
 * swaps the highlighted and plain images, and setting it to true also records the board in
 * GameInfo.currentBoard.
 */
using System;
using UnityEngine;

public class BoardSelector : MonoBehaviour {
    public GameInfo.Boards board;
    public GuiTexture selectedBoardImg;
    public GuiTexture notSelectedboardImg;
    public GuiTexture lockImg;
	
	public GuiButton button;
	
	public StringConsts name;
	public StringConsts description;
	
	[HideInInspector]
	public GuiGroup guiGroup;
	[HideInInspector]
	public string descriptionString;
	[HideInInspector]
	public string nameString;

    public int[] Stats;
    public StringConsts lockTip;
	
	bool _selected;
    // Use this for initialization
    void Awake() {
		button.MouseEvent += MouseHandler;		
		guiGroup = GetComponent<GuiGroup>();
		
		// Names are resolved once here, and BoardSelection reads these strings rather than the
		// StringConsts.
		nameString = Strings.Get(name);
		descriptionString = Strings.Get(description);
		
    }
	
	void Start(){
		if(GameInfo.unlock[(int)GameInfo.Unlock.Board1 + (int)board]){
			lockImg.visible = false;
		}
	}

	public bool selected{
		set{_selected = value;
			if(_selected){
				selectedBoardImg.visible = true;
				notSelectedboardImg.visible = false;
				GameInfo.currentBoard = board;
			}else{
				selectedBoardImg.visible = false;
				notSelectedboardImg.visible = true;
			}
		}
		get{return _selected;}
	}
	
	void MouseHandler(System.Object sender, MouseEventArgs e){
		if(e.Type == MouseInteraction.MouseOver){
			// Hovering a locked board shows its lock tip, and leaving any board hides the shared
			// tips label.
			if(!GameInfo.unlock[(int)GameInfo.Unlock.Board1 + (int)(board)]){
				BoardSelection.instance.tipsLabel.SetText(Strings.Get(lockTip));
				BoardSelection.instance.tipsLabel.visible = true;
			}
		}else if(e.Type == MouseInteraction.MouseOut){
			BoardSelection.instance.tipsLabel.visible = false;	
		}
		
		if(e.Type == MouseInteraction.MouseDown){
			// Locked boards ignore clicks, so only unlocked boards can become
			// GameInfo.currentBoard.
			if(GameInfo.unlock[(int)GameInfo.Unlock.Board1 + (int)(board)]){	
				BoardSelection.instance.SetSelection(this);
			}
		}
	}
}
