/*
 * Drives the whole GUI from one component. Update recomputes the static scale factors from the
 * screen size. OnGUI resets the per-pass mouse claim, runs the base container's pre-draw, input,
 * draw and post-draw in that order, and then reapplies keyboard focus. Its enabled state sets
 * IsInitialized, which elements check before registering.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class GuiParameters : MonoBehaviour
{
    public bool release;
	public bool printScreenSize;
    public static int nativeScreenWidth = 688;
    public static int nativeScreenHeight = 375;

	public static float scaleFactorX = 1f;
	public static float scaleFactorY = 1f;


	private static bool isInitialized = false;
	public static GuiObjectInteractive focusedControl;

	[HideInInspector]
	public GuiObjectContainer baseContainer;

	[HideInInspector]
	public static bool mouseTriggered = false;

	[HideInInspector]
	public static GuiObject previousMouseObject = null;

	[HideInInspector]
	public static MouseInteraction previousMouseInteraction;

	private void OnEnable()
	{
		baseContainer = (GuiObjectContainer)gameObject.GetComponent(typeof(GuiObjectContainer));
		isInitialized = true;
		// Elements enabled before this component skipped registration, so their OnEnable runs
		// again here.
		foreach (GuiObject guiObject in GetComponentsInChildren(typeof(GuiObject)))
		{
			if (guiObject.gameObject != this.gameObject)
			{
				guiObject.OnEnable();
			}
		}
	}

	private void Update()
	{
        if (printScreenSize)
            print(Screen.width + " x " + Screen.height);

        if (Screen.fullScreen || !release)
        {
            // For example, a 1376 × 750 screen gives factors of 2 and 2; in a windowed release
            // build both stay 1.
            scaleFactorX = (float)Screen.width / nativeScreenWidth;
            scaleFactorY = (float)Screen.height / nativeScreenHeight;
        }
        else
        {
            scaleFactorX = 1f;
            scaleFactorY = 1f;
        }
    }


    void OnApplicationQuit()
    {
        scaleFactorX = 1f;
        scaleFactorY = 1f;
    }

	private void OnGUI()
	{
		// Cleared on every pass so that one element can claim the mouse again.
		mouseTriggered = false;
		if (baseContainer != null && baseContainer.visible && baseContainer.enabled)
		{
			baseContainer.GuiPreDraw();
			baseContainer.CheckMouseInput();
			baseContainer.GuiDraw();
			baseContainer.GuiPostDraw();
		}
		if (focusedControl != null && focusedControl.enabled && focusedControl.visible)
		{
			GUI.FocusControl(focusedControl.name);
		}
	}

	public static bool IsInitialized
	{
		get	{ return isInitialized; }
	}

	private void OnDisable()
	{
		isInitialized = false;
	}

}
