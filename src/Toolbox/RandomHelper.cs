/*
 * Picks a random boolean, or a random element from an array or list, through UnityEngine.Random.
 * Every element overload narrows to the start-and-count form.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Toolbox
{
  public static class RandomHelper
  {
    public static bool RandomBool()
    {
      return UnityEngine.Random.value < 0.5f;
    }
    public static T RandomValue<T>(params T[] p)
    {
      return RandomElement(p);
    }
    public static T RandomElement<T>(T[] p)
    {
      return RandomElement<T>(p, p.Length);
    }
    public static T RandomElement<T>(T[] p, int count)
    {
      return RandomElement<T>(p, 0, count);
    }
    public static T RandomElement<T>(T[] p, int start, int count)
    {
      // The integer Range excludes its upper bound, so start 2 and count 3 yield index 2, 3 or 4.
      // Count must be at least 1, and start + count must stay within the collection.
      int index = UnityEngine.Random.Range(start, start + count);
      return p[index];
    }
    public static T RandomElement<T>(List<T> list)
    {
      return RandomElement<T>(list, list.Count);
    }
    public static T RandomElement<T>(List<T> list, int count)
    {
      return RandomElement<T>(list, 0, count);
    }
    public static T RandomElement<T>(List<T> list, int start, int count)
    {
      int index = UnityEngine.Random.Range(start, start + count);
      return list[index];
    }
  }
}
