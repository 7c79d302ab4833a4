/*
 * Extension method that shuffles any IList in place with a Fisher–Yates swap driven by Unity's
 * Random.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class ListOperation
{
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            // Random.Range with ints excludes its maximum, so k falls in 0..n and an element may
            // stay where it is.
            int k = Random.Range(0, n + 1);
            T temp = list[k];
            list[k] = list[n];
            list[n] = temp;
        }
    }
}
