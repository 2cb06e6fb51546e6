/*
 * Plain holder pairing a transform with an item type and a record index.
 */
using UnityEngine; 

public class PropAndObs 
{
    public Transform transform;
    public ITEMTYPE type;
    public int recordIndex;

    public PropAndObs()
    {
        recordIndex = 0;
    }
}
