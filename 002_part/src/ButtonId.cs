/*
 * Holds a string id; Scenes.MainMenu sets one on each menu button.
 */
using UnityEngine;

public class ButtonId : MonoBehaviour
{
    public string id;
}
