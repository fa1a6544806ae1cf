/*
 * Contract receiving key press and key release events as Unity key codes.
 */
using UnityEngine;

public interface IPlayerInputResponsible
{
    void OnKeyDown(KeyCode keycode);
    void OnKeyUp(KeyCode keycode);
}
