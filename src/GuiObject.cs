/*
 * Positions, colors and hit-tests one immediate-mode GUI element inside a tree of containers. On
 * each GUI pass, GuiPreDraw turns the authored x, y, width and height into finalRect. It applies
 * the shared scale factors, the parent's already computed rect, color and rotation, and the chosen
 * alignment. CheckMouseInput then tests the mouse against finalRect and drives a hover/press state
 * machine held in GuiParameters statics that every element shares. GuiDraw applies rotation and
 * color, and GuiPostDraw draws editor overlays and restores the GUI matrix. A parent must be
 * pre-drawn before its children, and parent links are kept current by OnEnable, OnDisable and
 * GuiPreDraw.
 */
using UnityEngine;
using System;

/// <summary>
/// Lets the lifecycle methods run outside play mode, which is the only time GuiPostDraw shows its
/// pivot and guide overlays.
/// </summary>
[ExecuteInEditMode()]
public class GuiObject : MonoBehaviour
{

	public enum HorizontalPosition
	{
		Left,
		Center,
		Right,
	}

	public enum VerticalPosition
	{
		Top,
		Middle,
		Bottom,
	}

	/// <summary>
	/// Selects how GuiPreDraw scales x and y: Horizontal scales x by scaleFactorX, Vertical scales
	/// y by scaleFactorY, and Both does each. The aspect-ratio variants scale both coordinates by
	/// the single named factor.
	/// </summary>
	public enum ProportionalPos
	{
		Disabled,
		Horizontal,
		Vertical,
		Horizontal_Mantaining_Aspect_Ratio,
		Vertical_Mantaining_Aspect_Ratio,
		Both,
	}

	/// <summary>
	/// Same scheme for width and height, plus stretch modes that add the parent's final width or
	/// height to this element's own size after any scaling.
	/// </summary>
	public enum ProportionalSca
	{
		Disabled,
		Horizontal,
		Vertical,
		Horizontal_Mantaining_Aspect_Ratio,
		Vertical_Mantaining_Aspect_Ratio,
		Both,
		StretchHorizontal,
		StretchVertical,
		StretchBoth,
	}

	public HorizontalPosition HorizontalPositioning;
	public VerticalPosition VerticalPositioning;

	/// <summary>
	/// When true and GuiParameters is initialized, OnEnable replaces it with
	/// ProportionalPosition.Both and resets it to false.
	/// </summary>
	[HideInInspector]
	public bool ProportionalPositioning;

	/// <summary>
	/// Converted the same way, into ProportionalScale.Both.
	/// </summary>
	[HideInInspector]
	public bool ProportionalScaling;

	public ProportionalPos ProportionalPosition;
	public ProportionalSca ProportionalScale;

	public Vector2 pivot;
	public Vector2 scale;

	public int x;
	public int y;
	public int width;
	public int height;
	public float rotation;
	public int depth;
	public Color color;

	public bool MouseEnabled;
	public bool guide;
	public bool ShowPivot;
	public bool visible;

	/// <summary>
	/// Screen-space rect rebuilt on every pass by GuiPreDraw; children add it to their own offsets,
	/// and mouse hit-tests read it.
	/// </summary>
	[HideInInspector]
	public Rect finalRect;

	[HideInInspector]
	public Color finalColor;

	[HideInInspector]
	public float finalRotation;

	/// <summary>
	/// Copied from depth in GuiPreDraw, and only when a parent exists; the container compares the
	/// two to decide whether to re-sort.
	/// </summary>
	[HideInInspector]
	public float finalDepth;

	[HideInInspector]
	public Vector2 finalPivot;

	/// <summary>
	/// Authored values captured once in Start; GuiTexture rewrites base_width and base_height when
	/// it resizes.
	/// </summary>
	[HideInInspector]
	public int base_x;

	[HideInInspector]
	public int base_y;

	[HideInInspector]
	public int base_width;

	[HideInInspector]
	public int base_height;

	[HideInInspector]
	public Vector2 base_pivot;

	/// <summary>
	/// Transform parent seen last; GuiPreDraw compares it with transform.parent to detect
	/// re-parenting.
	/// </summary>
	private Transform parentTransform;

	private GuiObjectContainer parent;

	/// <summary>
	/// GUI.matrix captured before any rotation, so GuiPostDraw can put it back.
	/// </summary>
	protected Matrix4x4 guiMatrix;

	/// <summary>
	/// Shared by every instance; it is loaded by the first Start that finds it null and painted
	/// full-screen by the root's fade.
	/// </summary>
	public static Texture2D s_GuiFadeTexture;

	/// <summary>
	/// Requests one UpdateSize call on the next Update, after which it is cleared.
	/// </summary>
	public bool Adjust;

	public event MouseEventHandler MouseEvent;

    protected virtual void Start()
	{
		// Start also calls OnEnable after Unity's own call, and RegisterObject skips a child that
		// is already listed, so the repeat adds nothing.
		base_x = x;
		base_y = y;
		base_width = width;
		base_height = height;
		base_pivot.x = pivot.x;
		base_pivot.y = pivot.y;
		if (s_GuiFadeTexture == null)
		{
			s_GuiFadeTexture = (Texture2D)Resources.Load("PixelNegro");
		}
		OnEnable();
	}


	/// <summary>
	/// Order matters: scaling is applied to the authored values first, then stretch, then the
	/// parent offset, then alignment, and the pivot last, so the pivot follows the final position.
	/// </summary>
	public void GuiPreDraw()
	{
		guiMatrix = GUI.matrix;
		finalRect.width = width;
		finalRect.height = height;
		finalRect.x = x;
		finalRect.y = y;

		// Example with scaleFactorX 2 and scaleFactorY 1.5: width 100 and height 40 become 200 and
		// 60 under Both, and 200 and 80 under Horizontal_Mantaining_Aspect_Ratio.
		if (ProportionalScale == ProportionalSca.Horizontal || ProportionalScale == ProportionalSca.Both)
		{
			finalRect.width *= GuiParameters.scaleFactorX;
		}

		if (ProportionalScale == ProportionalSca.Vertical || ProportionalScale == ProportionalSca.Both)
		{
			finalRect.height *= GuiParameters.scaleFactorY;
		}

		if (ProportionalScale == ProportionalSca.Horizontal_Mantaining_Aspect_Ratio)
		{
			finalRect.width *= GuiParameters.scaleFactorX;
			finalRect.height *= GuiParameters.scaleFactorX;
		}

		if (ProportionalScale == ProportionalSca.Vertical_Mantaining_Aspect_Ratio)
		{
			finalRect.width *= GuiParameters.scaleFactorY;
			finalRect.height *= GuiParameters.scaleFactorY;
		}

		if (ProportionalPosition == ProportionalPos.Horizontal || ProportionalPosition == ProportionalPos.Both)
		{
			finalRect.x *= GuiParameters.scaleFactorX;
		}

		if (ProportionalPosition == ProportionalPos.Vertical || ProportionalPosition == ProportionalPos.Both)
		{
			finalRect.y *= GuiParameters.scaleFactorY;
		}

		if (ProportionalPosition == ProportionalPos.Horizontal_Mantaining_Aspect_Ratio)
		{
			finalRect.x *= GuiParameters.scaleFactorX;
			finalRect.y *= GuiParameters.scaleFactorX;
		}

		if (ProportionalPosition == ProportionalPos.Vertical_Mantaining_Aspect_Ratio)
		{
			finalRect.x *= GuiParameters.scaleFactorY;
			finalRect.y *= GuiParameters.scaleFactorY;
		}

		// These modes read the parent's finalRect, so they depend on the element sitting under a
		// GuiObjectContainer. A width of -10 under StretchHorizontal ends 10 pixels narrower than
		// the parent.
		if (ProportionalScale == ProportionalSca.StretchHorizontal || ProportionalScale == ProportionalSca.StretchBoth)
		{
			finalRect.width += parent.finalRect.width;
		}

		if (ProportionalScale == ProportionalSca.StretchVertical || ProportionalScale == ProportionalSca.StretchBoth)
		{
			finalRect.height += parent.finalRect.height;
		}


		// On re-parenting, the element leaves the old container and looks for a GuiObjectContainer
		// on the new parent, which is null when there is none. It then joins that container and
		// tells subclasses through OnParentChange.
		if (parentTransform != transform.parent)
		{
			if (parent != null)
			{
				parent.UnregisterObject(this);
			}
			parentTransform = transform.parent;
			parent = transform.parent ? (GuiObjectContainer)transform.parent.GetComponent(typeof(GuiObjectContainer)) : null;
			if (parent)
			{
				parent.RegisterObject(this);
			}
			OnParentChange();
		}

		// With a container parent, x and y become offsets from the parent's final rect, and
		// rotation and color compound with the parent's values.
		if (parent && parentTransform)
		{
			if (finalDepth != depth)
			{
				finalDepth = depth;
			}
			finalRotation = parent.finalRotation + rotation;
			finalRect.x += parent.finalRect.x;
			finalRect.y += parent.finalRect.y;
			finalColor = parent.finalColor * color;
			finalPivot = parent.finalPivot + finalPivot;


			// Center example: a parent at x 50 with width 400, and a child of width 100 with x 10.
			// The child's x is 60 after the offset, so 200 - 50 + 60 gives 210.
			switch (HorizontalPositioning)
			{
				case HorizontalPosition.Center:
					finalRect.x = (parent.finalRect.width / 2) - (finalRect.width / 2) + finalRect.x;
					break;

				case HorizontalPosition.Right:
					finalRect.x = (parent.finalRect.width) - (finalRect.width) + finalRect.x;
					break;
			}

			switch (VerticalPositioning)
			{
				case VerticalPosition.Middle:
					finalRect.y = (parent.finalRect.height / 2) - (finalRect.height / 2) + finalRect.y;
					break;

				case VerticalPosition.Bottom:
					finalRect.y = (parent.finalRect.height) - (finalRect.height) + finalRect.y;
					break;
			}
		}
		else
		{
			// Without a container parent, the element aligns against the whole screen, keeps its
			// own color, and leaves finalRotation as it was.
			finalColor = color;
			switch (HorizontalPositioning)
			{
				case HorizontalPosition.Center:
					// Screen.width / 2 is integer division, so an odd width rounds down, for
					// example 1001 gives 500.
					finalRect.x = (Screen.width / 2) - (finalRect.width / 2) + finalRect.x;
					break;

				case HorizontalPosition.Right:
					finalRect.x = Screen.width - finalRect.width + finalRect.x;
					break;
			}

			switch (VerticalPositioning)
			{
				case VerticalPosition.Middle:
					finalRect.y = (Screen.height / 2) - (finalRect.height / 2) + finalRect.y;
					break;

				case VerticalPosition.Bottom:
					finalRect.y = Screen.height - finalRect.height + finalRect.y;
					break;
			}
		}


		// The pivot is an offset from the final top-left corner: finalRect at (210, 30) with pivot
		// (50, 20) rotates around (260, 50).
		finalPivot.x = finalRect.x + pivot.x;
		finalPivot.y = finalRect.y + pivot.y;

	}

	/// <summary>
	/// Subclasses call this first. The rotation stays in GUI.matrix for everything drawn until
	/// GuiPostDraw, so a container's children are drawn inside their parent's rotation.
	/// </summary>
	public virtual void GuiDraw()
	{
		if (!Mathf.Approximately(rotation, 0f))
		{
			GUIUtility.RotateAroundPivot(rotation, finalPivot);
		}
		GUI.color = finalColor;
	}

	public void GuiPostDraw()
	{
		// The overlays appear only outside play mode. The matrix is restored under the same
		// rotation test that GuiDraw used.
		if (!Application.isPlaying)
		{
			if (ShowPivot)
			{
				Rect pivotr = new Rect(finalPivot.x, finalPivot.y, 1, 1);
				GUI.Box(pivotr, "Pivot");
			}

			if (guide)
			{
				GUI.color = Color.white;
				GUI.Box(finalRect, "");
				Rect r = new Rect(finalRect.x, finalRect.y, 300, 30);
				GUI.Label(r, name);
			}
		}

		if (!Mathf.Approximately(rotation, 0f))
		{
			GUI.matrix = guiMatrix;
		}
	}



	public void Update()
	{
		if (Adjust)
		{
			UpdateSize();
			Adjust = false;
		}
	}
	public virtual void UpdateSize()
	{
	}

	// EVENT HANDLERS

	private void MouseOver()
	{
		// Setting mouseTriggered claims the mouse for this pass: every later CheckMouseInput
		// returns at once. This element also becomes the current target.
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseOver;
		GuiParameters.previousMouseObject = this;
		if (MouseEvent != null)
		{
			MouseEvent(this, new MouseEventArgs(MouseInteraction.MouseOver));
		}
		OnMouseOver();
	}

	private void MouseOut()
	{
		// Leaving neither claims the pass nor changes the target; the caller clears
		// previousMouseObject where needed.
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseOut;
		if (MouseEvent != null)
		{
			MouseEvent(this, new MouseEventArgs(MouseInteraction.MouseOut));
		}
		OnMouseOut();
	}

	private void MouseUp()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseUp;
		GuiParameters.previousMouseObject = this;
		if (MouseEvent != null)
		{
			MouseEvent(this, new MouseEventArgs(MouseInteraction.MouseUp));
		}
		OnMouseUp();
	}

	private void MouseDown()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.MouseDown;
		GuiParameters.previousMouseObject = this;
		if (MouseEvent != null)
		{
			MouseEvent(this, new MouseEventArgs(MouseInteraction.MouseDown));
		}
		OnMouseDown();
	}

	private void MouseDragOver()
	{
		GuiParameters.mouseTriggered = true;
		GuiParameters.previousMouseInteraction = MouseInteraction.DragOver;
		GuiParameters.previousMouseObject = this;
		if (MouseEvent != null)
		{
			MouseEvent(this, new MouseEventArgs(MouseInteraction.DragOver));
		}
		OnMouseDragOver();
	}

	private void MouseDragOut()
	{
		GuiParameters.previousMouseInteraction = MouseInteraction.DragOut;
		if (MouseEvent != null)
		{
			MouseEvent(this, new MouseEventArgs(MouseInteraction.DragOut));
		}
		OnMouseDragOut();
	}

	/// <summary>
	/// The On* hooks run after the MouseEvent subscribers have been told.
	/// </summary>
	public virtual void OnMouseOver()
	{
	}

	public virtual void OnMouseOut()
	{
	}

	public virtual void OnMouseUp()
	{
	}

	public virtual void OnMouseDown()
	{
	}

	public virtual void OnMouseDragOver()
	{
	}

	public virtual void OnMouseDragOut()
	{
	}

	public virtual void OnParentChange()
	{
	}

	public virtual void OnEnable()
	{
		// Acts only once GuiParameters is enabled; GuiParameters.OnEnable calls this again on
		// every descendant, so elements enabled earlier still register.
		if (GuiParameters.IsInitialized)
		{
			//Fix Objects Using old position system
			if (ProportionalPositioning)
			{
				ProportionalPositioning = false;
				ProportionalPosition = ProportionalPos.Both;
			}
			if (ProportionalScaling)
			{
				ProportionalScaling = false;
				ProportionalScale = ProportionalSca.Both;
			}

			// If the parent has no container, parent stays null while parentTransform is set.
			// GuiPreDraw then sees no change and keeps treating the element as top-level.
			if (gameObject.transform.parent)
			{
				parent = (GuiObjectContainer)(gameObject.transform.parent.GetComponent(typeof(GuiObjectContainer)));
				parentTransform = gameObject.transform.parent;
				if (parent != null)
				{
					parent.RegisterObject(this);
				}
			}
		}
	}

	public virtual void OnDisable()
	{
		if (GuiParameters.IsInitialized)
		{
			if (parent)
			{
				parent.UnregisterObject(this);
			}
		}
	}

	// CHECK INPUT

	public virtual void CheckMouseInput()
	{
		// Only the first element to react in a pass handles the mouse.
		if (GuiParameters.mouseTriggered)
		{
			return;
		}

		if (MouseEnabled)
		{
			Matrix4x4 invMat = GUI.matrix * GUI.matrix.inverse;
			Vector3 mousePoint = new Vector3(Event.current.mousePosition.x, Event.current.mousePosition.y);
			Vector3 invMousePoint = invMat.MultiplyPoint3x4(mousePoint);
			if (finalRect.Contains(invMousePoint))
			{
				// When nothing is the target yet, entering with the left button held counts as a
				// drag, and otherwise as a hover.
				if (GuiParameters.previousMouseObject == null)
				{
					if (Input.GetMouseButton(0))
					{
						MouseDragOver();
					}
					else
					{
						MouseOver();
					}
				}
				else if (GuiParameters.previousMouseObject == this)
				{
					// For the current target, state advances: MouseOver with the button held
					// becomes MouseDown, and a release then gives MouseUp. Cases with no change
					// just claim the pass.
					switch (GuiParameters.previousMouseInteraction)
					{
						case MouseInteraction.MouseOver:
							if (Input.GetMouseButton(0))
							{
								MouseDown();
							}
							else
							{
								GuiParameters.mouseTriggered = true;
							}
							break;

						case MouseInteraction.MouseDown:
						case MouseInteraction.DragOver:
							if (!Input.GetMouseButton(0))
							{
								MouseUp();
							}
							else
							{
								GuiParameters.mouseTriggered = true;
							}
							break;

						case MouseInteraction.MouseUp:
							if (Input.GetMouseButton(0))
							{
								MouseDown();
							}
							else
							{
								GuiParameters.mouseTriggered = true;
							}
							break;
					}
				}
				else if (GuiParameters.previousMouseObject != this && GuiParameters.previousMouseObject != null)
				{
					// Another element was the target, so it gets DragOut or MouseOut and this
					// element takes over. With the button up, only a prior MouseDown counts as a
					// drag.
					if (Input.GetMouseButton(0))
					{
						if (GuiParameters.previousMouseInteraction == MouseInteraction.MouseDown || GuiParameters.previousMouseInteraction == MouseInteraction.DragOver)
						{
							GuiParameters.previousMouseObject.MouseDragOut();
						}
						else
						{
							GuiParameters.previousMouseObject.MouseOut();
						}
						MouseDragOver();
					}
					else
					{
						if (GuiParameters.previousMouseInteraction == MouseInteraction.MouseDown)
						{
							GuiParameters.previousMouseObject.MouseDragOut();
						}
						else
						{
							GuiParameters.previousMouseObject.MouseOut();
						}
						MouseOver();
					}
				}
			}
			else
			{
				// Outside the rect while still the target, the target is released. A held button
				// reports DragOut, and a target already in MouseOut is cleared without firing
				// again.
				if (GuiParameters.previousMouseObject == this)
				{
					if (Input.GetMouseButton(0))
					{
						MouseDragOut();
						GuiParameters.previousMouseObject = null;
					}
					else
					{
						if (GuiParameters.previousMouseInteraction == MouseInteraction.MouseOut)
						{
							GuiParameters.previousMouseInteraction = MouseInteraction.Nothing;
							GuiParameters.previousMouseObject = null;
						}
						else
						{
							MouseOut();
							GuiParameters.previousMouseObject = null;
						}
					}
				}
			}
		}
        }

        /// <summary>
        /// Container this element is registered with; it is null when the element is top-level.
        /// </summary>
        public GuiObjectContainer Parent
        {
            get { return parent; }
        }
    }
