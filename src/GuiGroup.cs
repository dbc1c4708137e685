/*
 * A GuiObjectContainer with no members of its own.
 */
using UnityEngine;

public class GuiGroup : GuiObjectContainer {
	
}
