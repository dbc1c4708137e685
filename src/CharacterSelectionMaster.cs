/*
 * Runs the two-rider choice screen. Clicking either button makes that rider
 * GameInfo.currentMainCharacter, swaps which selection frame and over/out image each side shows,
 * and points the style title and text labels at that rider's strings. Start subscribes both
 * handlers and lays out the player 2 state.
 */
using UnityEngine;
using System;

public class CharacterSelectionMaster : MonoBehaviour {
	
	public GuiTexture p1Selection;
	public GuiTexture p2Selection;
	
	public GuiButton p1Button;
	public GuiButton p2Button;
	
	public GuiTexture[] p1OverAndOut;
	public GuiTexture[] p2OverAndOut;
	
	public StringConsts player1Name;
	public StringConsts player2Name;
	
	public StringConsts player1BioData;
	public StringConsts player2BioData;
	
	public StringConsts player1StyleTitle;
	public StringConsts player2StyleTitle;
	
	public StringConsts player1StyleData;
	public StringConsts player2StyleData;
	
	public StringSetOnTalrovikGUI styleTitle;
	
	public StringSetOnTalrovikGUI styleData;


	// Use this for initialization
	void Start () {
		p1Button.MouseEvent += p1MouseAction;
		p2Button.MouseEvent += p2MouseAction;
		
		
		// The screen opens on player 2, matching the SwapStrings(false) call below, and so does the
		// choice kept in GameInfo, which may still hold the rider of the last race.
		p2Selection.visible = true;
		// Index 0 of each OverAndOut array is the image for the chosen rider and index 1 is for
		// the other, so each array needs two entries.
		p2OverAndOut[0].visible = true;
		p2OverAndOut[1].visible = false;
		
		p1Selection.visible = false;
		p1OverAndOut[0].visible = false;
		p1OverAndOut[1].visible = true;
		
		SwapStrings(false);
		GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter02;
	}
	
	
	void p1MouseAction(System.Object sender, MouseEventArgs action){
		if(action.Type == MouseInteraction.MouseDown){
			SoundEngine.Play(SoundEngine.SoundID.SFX_BUTTON_DOWN);
			
			p1Selection.visible = true;
			p2Selection.visible = false;
			
			p2OverAndOut[0].visible = false;
			p2OverAndOut[1].visible = true;
			
			p1OverAndOut[0].visible = true;
			p1OverAndOut[1].visible = false;
			
			// Clicking the rider already chosen repeats the same assignments and sound, and the
			// state does not change.
			GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter01;
			
			SwapStrings(true);
		}
	}
	
	void p2MouseAction(System.Object sender, MouseEventArgs action){
		if(action.Type == MouseInteraction.MouseDown){
			SoundEngine.Play(SoundEngine.SoundID.SFX_BUTTON_DOWN);
			
			p2Selection.visible = true;
			p1Selection.visible = false;
			
			p1OverAndOut[0].visible = false;
			p1OverAndOut[1].visible = true;
			
			p2OverAndOut[0].visible = true;
			p2OverAndOut[1].visible = false;
			
			GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter02;
			
			SwapStrings(false);
		}
	}
	
	/// <summary>
	/// Both branches assign the title and text ids and then clear m_IsStringSet on both labels.
	/// Assigning StringToUse alone leaves that flag untouched.
	/// </summary>
	void SwapStrings(bool isPlayerOne){
		if(isPlayerOne){
			styleTitle.StringToUse = player1StyleTitle;
			styleData.StringToUse = player1StyleData;
		}else{
			styleTitle.StringToUse = player2StyleTitle;			
			styleData.StringToUse = player2StyleData;
		}
		
		styleTitle.m_IsStringSet = false;
		styleData.m_IsStringSet = false;
	}
}
