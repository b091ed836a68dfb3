/*
 * Reports whether the device is an iPhone X. The getter always returns false.
 */
using UnityEngine;

public class ThisPlatform
{
    public static bool IsIphoneX
    {
        get
        {
            return false;
            
        }
    }
}
