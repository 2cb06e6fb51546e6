/*
 * A component whose constructor, Start and Update are all empty, so it does nothing.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{

    public GameMenu()
    {

    }

    void Start()
    {
    }

    void Update()
    {
    }
}
