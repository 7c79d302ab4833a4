// Stand-in for the UniAndroidPermission plug-in (global namespace), a device that grants what is
// asked: every permission counts as granted, and a request is allowed on the next frame.
using System;
using UnityEngine;

public enum AndroidPermission
{
    ACCESS_COARSE_LOCATION,
    ACCESS_FINE_LOCATION,
    RECORD_AUDIO
}

public class UniAndroidPermission
{
    public static bool IsPermitted(AndroidPermission permission)
    {
        return true;
    }

    // The plug-in spells it "Premission".
    public static void RequestPremission(AndroidPermission permission, Action onAllow, Action onDeny)
    {
        Engine.Post(onAllow);
    }
}
