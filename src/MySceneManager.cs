/*
 * Offers one static event that hands a string to its subscribers.
 */
using System;

public static class MySceneManager
{
    public static event Action<string> acSceneChanged;
}
