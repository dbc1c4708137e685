/*
 * Groups GuiObjects and draws them as one layer of the GUI tree. Children add and remove
 * themselves through RegisterObject and UnregisterObject, and the list is re-sorted with a
 * GuiComparer on each change. GuiDraw pre-draws the visible children and re-sorts if any depth
 * changed. It then hit-tests them in list order, draws them in reverse order, and on a GuiRoot
 * paints a full-screen fade. The fade state is static, so FadeIn and FadeOut affect whichever root
 * draws.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiObjectContainer : GuiObject
{
	private static GuiComparer comparer = new GuiComparer();

	protected List<GuiObject> guiObjects = new List<GuiObject>();

	/// <summary>
	/// True only for a GuiRoot in play mode; only that container advances and paints the fade.
	/// </summary>
	private bool m_CanDoFade;

	public enum FadeType
	{
		NONE,
		IN,
		OUT,
	}

	/// <summary>
	/// Shared by every container; s_FadeDir is -1 while fading in and +1 while fading out.
	/// </summary>
	private static FadeType s_FadeState;
	private static Color s_FadeColor;
	private static float s_FadeAlpha;
	private static float s_FadeSpeed;
	private static int s_FadeDir;

	private void Awake()
	{
		m_CanDoFade = false;
		if (gameObject.GetComponent(typeof(GuiRoot)) != null)
		{
			m_CanDoFade = true;
		}
		if (Application.isEditor && !Application.isPlaying)
		{
			m_CanDoFade = false;
		}
		if (m_CanDoFade)
			s_FadeState = FadeType.NONE;
	}


	public override void GuiDraw()
	{
		base.GuiDraw();
		int count = guiObjects.Count;

		// if any child has changed its depth, sort
		bool sort = false;
		// The depth check runs before GuiPreDraw copies depth into finalDepth, so each change is
		// seen on the pass it happens.
		for (int i = count - 1; i > -1; i--)
		{
			if (!guiObjects[i].visible || !guiObjects[i].enabled)
			{
				continue;
			}
			if (guiObjects[i].finalDepth != guiObjects[i].depth)
			{
				sort = true;
			}
			guiObjects[i].GuiPreDraw();
		}
		if (sort)
		{
			SortChildren();
		}
		/* VERY IMPORTANT!!!
		 * CheckingMouseInput needs to be done top to bottom, while GUI Draw needs to be done bottom to top
		 * So we needed the loop for both and so it's quite some overhead in performance... but nothing we can do
		 */
		// Recalculating count so if a new child has been added, we can add it to the list
		count = guiObjects.Count;
		for (int i = 0; i < count; i++)
		{
			// An exception from one child is caught, so the remaining children still get input and
			// drawing.
			try
			{
				if (!guiObjects[i].visible || !guiObjects[i].enabled)
				{
					continue;
				}
				guiObjects[i].CheckMouseInput();
			}
			catch
			{
			}
		}

		count = guiObjects.Count;
		for (int i = count - 1; i > -1; i--)
		{
			try
			{
				if (!guiObjects[i].visible || !guiObjects[i].enabled)
				{
					continue;
				}
				guiObjects[i].GuiDraw();
				guiObjects[i].GuiPostDraw();
			}
			catch
			{
			}
		}

		if (!m_CanDoFade)
		{
			return;
		}

		switch (s_FadeState)
		{
			case FadeType.IN:
			case FadeType.OUT:
				// With speed 2 and a deltaTime of 0.02, each call adds 0.04, so 25 calls take
				// alpha from 0 to 1. The state then returns to NONE, and alpha keeps its last
				// value.
				s_FadeAlpha += s_FadeDir * s_FadeSpeed * Time.deltaTime;
				s_FadeAlpha = Mathf.Clamp01(s_FadeAlpha);
				if ((s_FadeState == FadeType.IN && s_FadeAlpha <= 0f)
					|| (s_FadeState == FadeType.OUT && s_FadeAlpha >= 1f))
				{
					s_FadeState = FadeType.NONE;
				}
				s_FadeColor.a = s_FadeAlpha;
				break;

			case FadeType.NONE:
				break;
		}

		// Painted on every pass, including after the fade ends, at whatever alpha the fade color
		// holds.
		if (s_GuiFadeTexture != null)
		{
			GUI.color = s_FadeColor;
			Rect fr = new Rect(0, 0, Screen.width, Screen.height);
			GUI.DrawTexture(fr, s_GuiFadeTexture);
		}
	}

	/// <summary>
	/// Starts fully covered at alpha 1 and counts down to 0.
	/// </summary>
	public static void FadeIn(float speed)
	{
		s_FadeState = FadeType.IN;
		s_FadeDir = -1;
		s_FadeSpeed = speed;
		s_FadeAlpha = 1f;
	}

	public static void FadeOut(float speed)
	{
		s_FadeState = FadeType.OUT;
		s_FadeDir = 1;
		s_FadeSpeed = speed;
		s_FadeAlpha = 0f;
	}

	public static FadeType GetFadeStatus()
	{
		return s_FadeState;
	}

	public void RegisterObject(GuiObject child)
	{
		// Skips duplicates and the container itself, so the repeated OnEnable calls add a child
		// only once.
		if (guiObjects.IndexOf(child) == -1 && child != this)
		{
			guiObjects.Add(child);
			SortChildren();
		}
	}

	public void UnregisterObject(GuiObject child)
	{
		if (guiObjects.IndexOf(child) > -1 && child != this)
		{
			guiObjects.Remove(child);
			SortChildren();
		}
	}

	public void SortChildren()
	{
		guiObjects.Sort(comparer);
	}

	/// <summary>
	/// Returns a copy of the list, so callers cannot change the registered set.
	/// </summary>
	public GuiObject[] Children
	{
		get { return guiObjects.ToArray(); }
	}


	/// <summary>
	/// Compares id with this container's own GameObject name only; children are not searched.
	/// </summary>
	public void SetVisibleToTrue(string id)
	{
		if (name == id)
		{
			visible = true;
		}
	}

	public void SetVisibleToFalse(string id)
	{
		if (name == id)
		{
			visible = false;
		}
	}
}
