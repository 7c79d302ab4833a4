/*
 * Base class for screens that toggle a root object. Show and ShowRoot activate the root and play
 * the popup-in clip through UIRoot's UI audio source; Hide and HideRoot only deactivate it.
 * UIRoot.root must already be set when Show or ShowRoot is called.
 */
using UnityEngine;

public class  UIBaseProperty : MonoBehaviour 
{
    public GameObject root;
    public GameObject animatorRoot;
    public Canvas canvasRoot;

    public virtual void Show()
    {
        root.SetActive(true);
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn, false);
    }

    public virtual void Hide()
    {
        root.SetActive(false);
    }
    public virtual void HideRoot()
    {
        root.SetActive(false);
    }
    public virtual void ShowRoot()
    {
        root.SetActive(true);
        UIRoot.root.PlayLocationAudio(UIRoot.root.UiAudioSource, UIRoot.root.uiAudio.uiPopupIn, false);
    }
}
