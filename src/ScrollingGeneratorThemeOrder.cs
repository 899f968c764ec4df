/*
 * Builds a shared static list of twelve theme numbers laid out as six pairs: each even slot holds
 * an even number, and the slot after it holds that number plus one. Initialise picks a seed. Each
 * full CreateThemeOrder adds 10 to the seed and reseeds Unity's random generator, so each order
 * depends only on the seed at that point.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollingGeneratorThemeOrder : MonoBehaviour
{
    private static int[] themeOrder;
    private static int themeAmmount;
    private static int seed;

    public static void Initialise()
    {
        seed = Random.Range(0, 1000);
    }

    public static void CreateThemeOrder()
    {
        seed += 10;

        Random.InitState(seed);

        themeOrder = new int[12];
        // Slot 0 is fixed at 0, so the first pool leaves 0 out. The numbers 2, 4 and 6 are drawn
        // without repeats, and then the pool refills with all four. For example, draws of 4, 2 and
        // 6 give 0,1,4,5,2,3,6,7 before the refill.
        List<int> nextNumbers = new List<int> { 2,4,6 };

        themeOrder[0] = 0;

        for(int i = 1; i < themeOrder.Length; i++)
        {
            if(i % 2 == 0)
            {
                int j = Random.Range(0, nextNumbers.Count);
                themeOrder[i] = nextNumbers[j];
                nextNumbers.RemoveAt(j);

                if(nextNumbers.Count == 0)
                {
                    nextNumbers = new List<int> { 0,2,4,6 };
                }
            }
            else
            {
                themeOrder[i] = themeOrder[i-1] + 1;
            }
        }
    }

    public static void CreateThemeOrder(int currentIndex)
    {
        // Make sure we're about to start a new row
        if(themeOrder[currentIndex] % 2 != 0)
        {
            currentIndex++;
        }

        // IF we're on the last iteration, start completely from the beginning
        if(currentIndex == themeOrder.Length)
        {
            CreateThemeOrder();
            return;
        }

        List<int> nextNumbers = new List<int> { 0, 2, 4, 6 };

        themeOrder[0] = 0;
        themeOrder[1] = 1;


        for (int i = currentIndex; i < themeOrder.Length; i++)
        {
            if (i % 2 == 0)
            {
                int j = Random.Range(0, nextNumbers.Count);
                themeOrder[i] = nextNumbers[j];
                nextNumbers.RemoveAt(j);

                if (nextNumbers.Count == 0)
                {
                    nextNumbers = new List<int> { 0, 2, 4, 6 };
                }
            }
            else
            {
                themeOrder[i] = themeOrder[i - 1] + 1;
            }
        }
    }

    public static int[] GetThemes()
    {
        return themeOrder;
    }
}
