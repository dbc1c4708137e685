/*
 * Controls a pause menu shown through a GuiGroup. It listens to Options' GamePaused and
 * GameResumed to show the menu and hide the HUD, or the reverse. Its buttons act on mouse-down
 * only. Resume and restart go through Options.state so the time scale and events follow. Help
 * switches to Help, main menu swaps to a quit popup, and sound toggles audio while keeping the
 * menu up. Start subscribes through Options.instance, which must already be set.
 */
using System;
using UnityEngine;

public class PauseManager : MonoBehaviour
{
	public GuiButton resume;
	public GuiButton restart;
	public GuiButton mainMenu;
	public GuiButton help;
	public GuiButton sound;

    public GuiGroup quitPopup;
	private GuiGroup gg;

    private void Start()
    {
        Options.instance.GamePaused += OnPause;
        Options.instance.GameResumed += OnResume;
        resume.MouseEvent += OnResumeButton;
        restart.MouseEvent += OnRestart;
        mainMenu.MouseEvent += OnMainMenu;
        help.MouseEvent += OnHelp;
        sound.MouseEvent += OnSound;
        gg = (GuiGroup)gameObject.GetComponent(typeof(GuiGroup));
        // Hidden at start; only GamePaused or the sound button makes it visible.
        gg.visible = false;
    }
	
	private void OnPause(System.Object sender)
	{
        gg.visible = true;
        Hud.instance.gameObject.SetActiveRecursively(false);
	}
	
	private void OnResume(System.Object sender)
    {
        Debug.Log("on resume");
        gg.visible = false;
        Hud.instance.gameObject.SetActiveRecursively(true);
	}

    private void OnSound(System.Object sender, MouseEventArgs args)
    {
        if (args.Type == MouseInteraction.MouseDown)
        {
            gg.visible = true;

            Hud.instance.gameObject.SetActiveRecursively(false);
            // Passes the opposite of the current soundDisabled flag, so each press flips sound on
            // or off.
            SoundButton.instance.ToggleSound2(null, !SoundButton.soundDisabled);
        }
    }
	
	private void OnResumeButton(System.Object sender, MouseEventArgs args)
    {
        if (args.Type == MouseInteraction.MouseDown)
        {
            // Leaving Pause raises GameResumed, so OnResume also runs; the next two lines apply
            // the same visibility.
            Options.state = Options.State.Game;

            gg.visible = false;
            Hud.instance.gameObject.SetActiveRecursively(true);
        }
	}
	
	private void OnRestart(System.Object sender, MouseEventArgs args)
    {
        if (args.Type == MouseInteraction.MouseDown)
        {
            // The time scale and the static Options state outlive the level load, so they are
            // reset to Game first; otherwise the loaded level would start with time at 0.
            Options.state = Options.State.Game;
            
            // load level
            Application.LoadLevel((int)Levels.BASE_LEVEL);
        }
    }
	
	private void OnMainMenu(System.Object sender, MouseEventArgs args)
    {
        if (args.Type == MouseInteraction.MouseDown)
        {
            quitPopup.visible = true;
            // This is the same GuiGroup held in gg; the menu is hidden while the quit popup is up.
            GetComponent<GuiGroup>().visible = false;
        }
	}
		
	private void OnHelp(System.Object sender, MouseEventArgs args)
    {
        if (args.Type == MouseInteraction.MouseDown)
        {
            // From Pause this raises GameResumed, which hides this menu and reshows the HUD, then
            // ShowHelp; time stays stopped.
            Options.state = Options.State.Help;
            return;
        }
    }
}
