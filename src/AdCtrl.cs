/*
 * Declares a single static event, OnStartGame, with no other members.
 */
using System;

public static class AdCtrl
{
    public static event Action OnStartGame;
}
