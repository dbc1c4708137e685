/*
 * Pages through the Page children one at a time. Start hooks the prev and next buttons, shows the
 * group and deactivates every page except the first. OnPrev and OnNext play a sound on events
 * other than a press, act only on release, wrap currentPage around the ends, adjust button
 * visibility, and then call the PrevPage or NextPage hook for subclasses.
 */
using UnityEngine;

public class PageHandler : MonoBehaviour 
{

	public GuiButton next;
	public GuiButton prev;
	public GuiLabel nextLabel;
	public GuiLabel prevLabel;
	public bool circular = false;
	public Page[] pages;
	/// <summary>
	/// Start leaves only page 0 active, whatever value this holds.
	/// </summary>
	public int currentPage = 0;
	GuiGroup gg;
	// Use this for initialization
	protected virtual void Start () 
	{
			prev.MouseEvent += OnPrev;
			next.MouseEvent += OnNext;
			gg = base.gameObject.GetComponent(typeof(GuiGroup)) as GuiGroup;	
			gg.visible = true;
		
		if(!circular) 
		{
			prevLabel.visible = false;
			prev.visible = false;
		}
		
		if(!circular && pages.Length <= 1) 
		{
			nextLabel.visible = false;
			next.visible = false;
		}
		
		
		for (int i = 1; i < pages.Length; i++){
			pages[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void Show(object sender)
	{
		gg.visible = true;
	}
	
	public virtual void Hide(object sender)
	{
		gg.visible = false;
	}

	protected void OnPrev(object sender, MouseEventArgs me)
	{
		if(me.Type != MouseInteraction.MouseDown) SoundEngine.Play(SoundEngine.SoundID.SFX_BUTTON_OVER);
		if(me.Type != MouseInteraction.MouseUp) {return;}
		
		pages[currentPage].gameObject.SetActiveRecursively(false);
		// Going back from 0 wraps to the last page, so with 3 pages it lands on 2. When circular
		// is false, Prev is hidden on page 0, so the wrap happens only in circular mode.
		if(--currentPage < 0){currentPage = pages.Length-1; }
		pages[currentPage].gameObject.SetActiveRecursively(true);
		 
		if (!circular && currentPage == 0) 
		{
			prevLabel.visible = false;		
			prev.visible = false;
		}
		
		nextLabel.visible = true;	
		next.visible = true;
		PrevPage();
	}
	
	protected void OnNext(object sender, MouseEventArgs me)
	{
		if(me.Type != MouseInteraction.MouseDown) SoundEngine.Play(SoundEngine.SoundID.SFX_BUTTON_OVER);
		if(me.Type != MouseInteraction.MouseUp) {return;}
		
		pages[currentPage].gameObject.SetActiveRecursively(false);
		if(++currentPage == pages.Length){currentPage = 0;}
			pages[currentPage].gameObject.SetActiveRecursively(true);
		
		// When circular is false, Next is hidden on the last page, so the wrap to 0 above happens
		// only in circular mode.
		if (!circular && currentPage == pages.Length-1) 
		{
			nextLabel.visible = false;		
			next.visible = false;
		}
		prevLabel.visible = true;	
		prev.visible = true;
		NextPage();
	}

	protected virtual void PrevPage(){}
	protected virtual void NextPage(){}
}
