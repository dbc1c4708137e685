using System;

// Delegate Def.
public delegate void TweenEventHandler(object sender);
