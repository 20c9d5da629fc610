// Stand-in for the input asset's CFInput: a key is down in the frame whose Player.Frame call
// holds it.
using System;
using UnityEngine;

public static class CFInput
{
    public static bool GetKeyDown(KeyCode key)
    {
        return Array.IndexOf(Player.keysDown, key) >= 0;
    }
}
