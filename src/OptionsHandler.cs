using System;

// Delegate Def.
public delegate void OptionsHandler(object sender);
