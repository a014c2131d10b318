/*
 * Lights the first count star icons and dims the rest, keeping count in Number; a count above the
 * icon count lights all of them, and zero or less lights none.
 */
using UnityEngine;

public class UIGuardStar : MonoBehaviour
{
    public tk2dSprite[] Icon;

    private int number;

    public int Number
    {
        get { return number; }
        set { number = value; }
    }

    public void ShowStar(int count)
    {
        number = count;
        for (int i = 0; i < Icon.Length; i++)
        {
            if (i < count)
            {
                Icon[i].SetSprite("star_on");
            }
            else
            {
                Icon[i].SetSprite("star_off");
            }
        }
    }
}
