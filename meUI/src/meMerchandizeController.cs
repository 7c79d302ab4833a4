/*
 * Exposes a static handle to the scene's merchandise controller. Awake sets the handle, and Init
 * sets it again from a scene search, logging an error when none is found.
 */
using System.Collections.Generic;
using UnityEngine;

public class meMerchandizeController : MonoBehaviour
{
    public static meMerchandizeController instance;

    public List<meMerchandize> MerchandizeID;

    private void Awake()
    {
        instance = this;
    }

    public static void Init()
    {
        instance = FindObjectOfType<meMerchandizeController>();
        if (instance == null)
            Debug.LogError("There is no Cuisine Controller in the Game!");
    }

    void Start()
    {

    }
}
