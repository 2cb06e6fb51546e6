/*
 * Keeps a static count per item type and applies each pickup's effect through FingerEvent or
 * MapGuide as the item is collected.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour
{
    private int itemCount;  //总共有多少道具

    public static int[] inventory; //存储并记录全部道具

    private FingerEvent player;
    // Use this for initialization
    void Start()
    { 
        itemCount = 7;
        // Seven slots indexed by casting ITEMTYPE to int; a type value of 7 or more throws
        // IndexOutOfRangeException.
        inventory = new int[itemCount];

        for (int i = 0; i < itemCount; i++)
        {
            inventory[i] = 0;
        }

        player = GetComponent<FingerEvent>();
    }

    public void getItem(ITEMTYPE item, int count)
    {
        // The count is added before the effect for every type, harmful ones included.
        inventory[(int)item] += count;

        switch (item)
        {
            case ITEMTYPE.BAMBOOCOPTER:
                if (!FingerEvent.isFly)
                {
                    player.StartAutoFly();
                }
                break;
            case ITEMTYPE.MEDICINE:
                    player.startGod();
                break;
            case ITEMTYPE.POSTPONE:
                    MapGuide.increaseTime(5);
                break;
            case ITEMTYPE.MUSHROOM:
                // Invulnerability blocks the mushroom's poison and the fountain's task failure,
                // though both items are still counted.
                if (!player.isGod)
                {
                    player.startPoisong();
                }
                break;
            case ITEMTYPE.FOUNTAIN:
                if (!player.isGod)
                {
                    MapGuide.NowTaskFail();
                }
                break;
        }
    }

    public void loseItem(ITEMTYPE item, int count)
    {
        // Never drops below zero: removing 5 from 3 leaves 0.
        if (count >= inventory[(int)item])
        {
            inventory[(int)item] = 0;
        }
        else
        {
            inventory[(int)item] -= count;
        }
    }

    public int showItemCount(ITEMTYPE item)
    {
        return inventory[(int)item];
    }
}
