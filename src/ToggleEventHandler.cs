using System;

// Delegate Def.
public delegate void ToggleEventHandler(object sender, bool toggled);
