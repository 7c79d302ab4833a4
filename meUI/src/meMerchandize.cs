/*
 * Stores a merchandise id and name; Start and Update are empty.
 */
using System;
using UnityEngine;

public class meMerchandize : MonoBehaviour
{
    public int MerchandizeID;
    public String MerchandizeName;

    void Start()
    {

    }

    void Update()
    {

    }
}
