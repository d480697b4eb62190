using System;
using UnityEngine;

public class MenuController : MonoBehaviour
{
    public static DateTime getCurrentTime()
    {
        return DateTime.Now;
    }
}
