/*
 * Lays out the board choices and keeps at most one unlocked board selected. Start spaces the
 * BoardSelector entries and selects the first one. Each board's click calls SetSelection through
 * the static instance, which updates the arrow, name, description and stat display.
 */
using UnityEngine;

public class BoardSelection : MonoBehaviour {
    public static BoardSelection instance;
    public BoardSelector[] boards;
	public GuiTexture selectionArrow;
	public StatPoints[] statView;
	public GuiLabel boardName;
	public GuiLabel boardDescription;
	public GuiLabel tipsLabel;
	
	BoardSelector selected;
	
	public int spaceX;
	public int spaceY;
	
	int _points;
    // Use this for initialization
    void Start() {
        for (int i = 0; i < boards.Length; i++)
        {
            // Positions step by index. For example, a spaceX of 200 gives x values of 0, 200 and
            // 400 for three boards.
            boards[i].guiGroup.x = i * spaceX;
            boards[i].guiGroup.y = i * spaceY;
        }
        SetSelection(boards[0]);
    }
	
	public void Awake(){
		if(instance == null)
			instance = this;
	}
	
	public void SetSelection(BoardSelector bs){
		for(int i = 0; i < boards.Length; i++){		
			BoardSelector board = boards[i];
			
			// Board i is checked against unlock slot Board1 + i, so the array order must match
			// GameInfo.Boards. Locked boards keep their current state.
			if(GameInfo.unlock[(int)GameInfo.Unlock.Board1 + i]){
				if(board == bs){
					board.guiGroup.depth = -2;		
					selected = bs;		
					board.selected = true;
					selectionArrow.x = board.guiGroup.x;
					
					boardName.SetText(bs.nameString);
					boardDescription.SetText(bs.descriptionString);
					
					for(int j = 0; j < board.Stats.Length; j++){
						
						statView[j].points = board.Stats[j];
					}
					
					
				}else{				
					board.guiGroup.depth = -1;
					board.selected = false;
				}		
			}
			
		}
	}
	
}
