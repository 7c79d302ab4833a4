/*
 * Keeps an ordered stack of popup root objects, with the most recently added one on top. Removing
 * the top entry reopens the entry beneath it by sending it the "Show" message. rootObjs has to be
 * assigned before any call, which UIRoot.Start and UIRoot.ClearNavigations do.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NavigationSequence
{
    public List<GameObject> rootObjs;
    string lastObjectRemoved = string.Empty;

    public void Add(GameObject obj)
    {
        rootObjs.Add(obj);
       
    }

    /// <summary>
    /// Top of the stack, or null when the list is empty.
    /// </summary>
    public GameObject LastRoot
    {
        get
        {
            if (rootObjs.Count > 0)
            {
                return rootObjs[rootObjs.Count - 1];
                
            }
            return null;
        }
    }

    /// <summary>
    /// Scans from the oldest entry, so the first active entry is returned rather than the top one.
    /// Returns null if no entry is active.
    /// </summary>
    public GameObject getActiveRoots()
    {
        for(int i=0; i<rootObjs.Count; i++)
        {
            if (rootObjs[i].activeSelf == true)
            {
                return rootObjs[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Pops the top entry and records its name. It then reads LastRoot again, so the entry beneath
    /// the popped one is the one that gets reopened; an empty stack is left unchanged.
    /// </summary>
    public void RemoveThisAndOpenLastPopUp()
    {
        lastObjectRemoved = string.Empty;
        if (LastRoot != null)
        {
            lastObjectRemoved = LastRoot.name;
            rootObjs.Remove(LastRoot);
        }

        if (LastRoot != null)
        {
            SendMessageToRoot(LastRoot);
           
        }
    }

    void SendMessageToRoot(GameObject lastObj)
    {
       
        // Uses the default SendMessage options, so a root with no Show receiver makes Unity log an
        // error.
        LastRoot.SendMessage("Show"); //this will open current last element which was added before the opening current element.
    }
}
