/*
 * Reports whether the device is an iPad, always answering false.
 */
using UnityEngine;

public class iOS
{
    public static bool IsiPad()
    {
        return false;
    }
}
