using System;

// Delegate Def.
public delegate void MouseEventHandler(object sender, MouseEventArgs e);
