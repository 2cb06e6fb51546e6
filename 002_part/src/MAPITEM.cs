using UnityEngine;

/// <summary>
/// The level's prefabs, set in the inspector; MapCreate copies them into its static fields.
/// </summary>
public class MAPITEM : MonoBehaviour
{
    public GameObject[] road;
    public GameObject[] Troad;
    public GameObject[] crossRoad;
    public GameObject[] prop;
    public GameObject[] obstacle;
    public GameObject[] terrain;
    public GameObject distination;
    public GameObject coin;
    public GameObject emptyObject;
}
