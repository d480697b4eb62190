// The scenes, built as the Unity scenes hold them: the objects the scripts look up by name, the
// fields the inspector sets, and the DF buttons bound to their handlers.
using System;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
    }
}
