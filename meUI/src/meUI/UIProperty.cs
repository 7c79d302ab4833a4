/*
 * Plain-class version of UIMonoProperty; it implements IProperty, and Show and Hide toggle root.
 */
using UnityEngine;

namespace meUI
{
    public abstract class UIProperty : IProperty
    {
        public GameObject root;

        public virtual void Show()
        {
            root.SetActive(true);
        }

        public virtual void Hide()
        {
            root.SetActive(false);
        }
    }
}
