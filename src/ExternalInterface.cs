using UnityEngine;
using System;

/// <summary>
/// Sends/Receive call from the browser
/// </summary>
public class ExternalInterface : MonoBehaviour
{
    /// <summary>
    /// These are JavaScript functions on the hosting page, called through Application.ExternalCall.
    /// </summary>
    private const string CALLFLASHFUNCTION = "$.u3dobject.callFlashFunction";
    private const string CALLCOMPLETED = "$.u3dobject.callCompleted";
    private const string CALLLOADPROGRESS = "$.u3dobject.callLoadProgress";
    private static GameObject container;

    public static string flashID;

    private static event ExternalEventListener eventListener;

    /**
     * Adds a new listener for external events
     * 
     * @param	p_listener		EventListener
     **/
    public static void AddListener(ExternalEventListener p_listener)
    {
        // The first listener is assigned and later ones are combined, so one event reaches every
        // registered listener.
        if (eventListener == null)
            eventListener = p_listener;
        else
        {
            eventListener += p_listener;
        }
    }

    /**
     * Removes an existing event listener
     * 
     * @param	p_listener		The listener to remove
     **/
    public static void RemoveListener(ExternalEventListener p_listener)
    {
        // With no listeners there is nothing to remove.
        if (eventListener == null)
            return;

        eventListener -= p_listener;
    }

    /// <summary>
    /// Dispatches a flash event
    /// </summary>
    public static void DispatchFlashEvent(string p_flashID, string p_evt, params object[] p_params)
    {
        // This builds "event(json)". For example, "score" with params "1" and "2" gives
        // score(["1","2"]), and null params give "score()".
        string l_params = "";
        l_params += p_evt + "(";
        if(p_params != null)
            l_params += LitJson.JsonMapper.ToJson(p_params);
        l_params += ")";

        Application.ExternalCall(CALLFLASHFUNCTION, p_flashID, l_params);
    }

    /// <summary>
    /// Dispatches a flash event using the flash id stored in the class
    /// </summary>
    public static void DispatchFlashEvent(string p_evt, params object[] p_params)
    {
        // Without a stored id nothing is sent, and only a warning is logged.
        if (string.IsNullOrEmpty(ExternalInterface.flashID))
        {
            Debug.LogWarning("ExternalInterface: LoadProgress(float p_progress) - You have not initialized the External Interface with a valid flash identifier. Call LoadComplete(string p_flashId) instead.");
            return;
        }

        DispatchFlashEvent(flashID, p_evt, p_params);
    }

    /// <summary>
    /// Notifies the load progress to flash
    /// </summary>
    /// <param name="p_progress"> Value in realtion 0 to 1</param>
    public static void LoadProgress(string p_flashID, float p_progress)
    {
        // Progress is clamped to 0..1. A comma is replaced because a culture with a decimal comma
        // prints 0.5 as "0,5" and the page gets "0.5".
        p_progress = Mathf.Clamp(p_progress, 0f, 1f);
        Application.ExternalCall(CALLLOADPROGRESS, p_flashID, p_progress.ToString().Replace(',', '.'));
    }

    /// <summary>
    /// If a flash id was setup using the Initialize method, the LoadProgress signal will be dispatched into the flash contenxt
    /// </summary>
    public static void LoadProgress(float p_progress)
    {
        if (string.IsNullOrEmpty(ExternalInterface.flashID))
        {
            Debug.LogWarning("ExternalInterface: LoadProgress(float p_progress) - You have not initialized the External Interface with a valid flash identifier. Call LoadComplete(string p_flashId) instead.");
            return;
        }

        LoadProgress(flashID, p_progress);
    }

    /// <summary>
    /// Notifies a load complete
    /// </summary>
    public static void LoadComplete(string p_flashID)
    {
        Application.ExternalCall(CALLCOMPLETED, p_flashID);
    }

    /// <summary>
    /// If a flash id was setup using the Initialize method, the LoadComplete signal will be dispatched into the flash contenxt
    /// </summary>
    public static void LoadComplete()
    {
        if (string.IsNullOrEmpty(ExternalInterface.flashID))
        {
            Debug.LogWarning("ExternalInterface: LoadComplete() - You have not initialized the External Interface with a valid flash identifier. Call LoadComplete(string p_flashId) instead.");
            return;
        }

        LoadComplete(flashID);
    }

    /// <summary>
    /// Creates a generic object to handle the external interface comunnication
    /// </summary>
    public static void Initialize()
    {
        // Only one container is ever created, so repeated calls do nothing and keep existing
        // listeners.
        if (ExternalInterface.container != null)
            return;

        eventListener = null;
        // The page reaches OnExternalEvent by sending a message to a GameObject of this name.
        ExternalInterface.container = new GameObject("ExternalInterface");
        ExternalInterface.container.AddComponent("ExternalInterface");

        // This keeps the receiver alive across scene loads so page calls still arrive.
        GameObject.DontDestroyOnLoad(ExternalInterface.container);
    }

    /// <summary>
    /// Creates a generic object to handle the external interface comunnication
    /// </summary>
    public static void Initialize(string p_flashID)
    {
        // An empty id is rejected, so flashID keeps its previous value and no container is
        // created.
        if (string.IsNullOrEmpty(p_flashID))
        {
            Debug.LogWarning("ExternalInterface: Initialize(string p_flashID) - Invalid flash id!");
            return;
        }

        ExternalInterface.flashID = p_flashID;
        ExternalInterface.Initialize();
    }

    private void OnLevelWasLoaded(int p_levelNumber)
    {
        // Listeners are dropped on every scene load, so scene scripts must register again after
        // loading.
        ExternalInterface.eventListener = null;
    }

    /// <summary>
    /// Handles external events invoked by the flash context
    /// </summary>
    public void OnExternalEvent(string p_param)
    {
        if (ExternalInterface.eventListener == null)
        {
            Debug.LogWarning("ExternalInterface: ExternalEvent() - You don't have any listener associated to this interface.");
            return;
        }

        string l_evt = null;
        string l_params = null;
        // Input has the form "event(params)", using the first "(" and the first ")". "jump(3)"
        // gives "jump" and "3", and "jump()" passes null.
        int l_paramsStartPos = p_param.IndexOf("(");
        int l_paramsEndPos = p_param.IndexOf(")");
        if (l_paramsStartPos != -1 && l_paramsEndPos != -1)
        {
            l_evt = p_param.Substring(0, l_paramsStartPos);
            l_params = p_param.Substring(l_paramsStartPos + 1, l_paramsEndPos - l_paramsStartPos - 1);

            if (string.IsNullOrEmpty(l_params))
                ExternalInterface.eventListener(l_evt, null);
            else
                ExternalInterface.eventListener(l_evt, l_params);

            return;
        }

        // Text without both parentheses reaches no listener.
        Debug.LogWarning("ExternalInterface: ExternalEvent() - Invalid syntax! " + p_param);
    }


}
