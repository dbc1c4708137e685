using UnityEngine;

public class HelpHandler : PageHandler 
{
	/// <summary>
	/// This is static, so the help opens by itself only once per session and not on every race
	/// reload.
	/// </summary>
	private static bool helpShown = false;

	protected override void Start()
	{
		base.Start();
		Options.instance.ShowHelp += base.Show;
		Options.instance.HideHelp += Hide;
		GetComponent<GuiGroup>().visible = false;

		//Evito que se muestre siempre el help
		if(!helpShown) Options.state = Options.State.Help;
		else 
		{
			// Going through Stoped before Game forces a real state change, even when the state is
			// already Game.
			Options.state = Options.State.Stoped;
			Options.state = Options.State.Game;
			//Un hackííííí!
			Options.instance.Hack();
		}

		helpShown = true;

	}

	public override void Hide(object sender)
	{
		//Bloque para que se muestre siempre la primera página
		currentPage = 0;
		// Resetting to the first page and to the next-only arrows means the help always reopens on
		// page one.
		pages[currentPage].gameObject.SetActiveRecursively(true);
		for(int i = 1; i < pages.Length; i++)
		{
			pages[i].gameObject.SetActiveRecursively(false);
		}
		
		nextLabel.visible = true;	
		next.visible = true;   
		prevLabel.visible = false; 
		prev.visible = false;


		//Fin bloque para que se muestre siempre la primera página
		base.Hide(null);
	}
}
