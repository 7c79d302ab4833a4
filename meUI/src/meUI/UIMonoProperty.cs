/*
 * Abstract MonoBehaviour implementing IProperty: Show and Hide activate or deactivate its root
 * object.
 */
using UnityEngine;

namespace meUI
{
    public abstract class UIMonoProperty : MonoBehaviour, IProperty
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
