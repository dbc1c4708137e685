/*
 * Makes the top container fill the native resolution, scaled on both axes, without running the
 * base OnEnable.
 */
using UnityEngine;

public class GuiRoot : GuiObjectContainer
{
    public override void OnEnable()
    {
		width = GuiParameters.nativeScreenWidth;
		height = GuiParameters.nativeScreenHeight;
		ProportionalPosition = ProportionalPos.Both;
		ProportionalScale = ProportionalSca.Both;
    }
}
