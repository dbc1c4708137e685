// Delegate for external event listeners
public delegate void ExternalEventListener(string p_evt, string p_data);
