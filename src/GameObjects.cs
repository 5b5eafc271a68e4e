using System.Text;
using UnityEngine;

public static class ComponentExtensions
{
  /// <summary>
  /// Clones a component with a given parent and localPosition.
  /// </summary>
  /// <returns>The clone.</returns>
  /// <param name="comp">Comp.</param>
  /// <param name="parent">Parent.</param>
  /// <param name="localPosition">Local position.</param>
  /// <typeparam name="T">Component type.</typeparam>
  public static T Clone<T>(this T comp, Transform parent, Vector3 localPosition) where T: Component
  {
    // Instantiate copies the whole game object of the component; the parent is set afterwards, so
    // localPosition is measured in the new parent's space.
    T clone = Object.Instantiate(comp) as T;
    clone.transform.parent = parent;
    clone.transform.localPosition = localPosition;
    return clone;
  }
  /// <summary>
  /// Clones a component with a given parent.
  /// </summary>
  /// <returns>The clone.</returns>
  /// <param name="comp">Comp.</param>
  /// <param name="parent">Parent.</param>
  /// <typeparam name="T">Component type.</typeparam>
  public static T Clone<T>(this T comp, Transform parent) where T: Component
  {
    return Clone(comp, parent, Vector3.zero);
  }
  /// <summary>
  /// Clones a component.
  /// </summary>
  /// <returns>The clone.</returns>
  /// <param name="comp">Comp.</param>
  /// <typeparam name="T">Component type.</typeparam>
  public static T Clone<T>(this T comp) where T: Component
  {
    return Clone(comp, null);
  }
  /// <summary>
  /// Adds a component of type T to the game object of this component.
  /// </summary>
  /// <returns>The added component.</returns>
  /// <param name="comp">This component</param>
  public static T AddComponent<T>(this Component comp) where T: Component
  {
    // Typed version for callers that hold a component rather than its game object.
    return comp.gameObject.AddComponent(typeof(T)) as T;
  }
  /// <summary>
  /// Returns the first component of type T above this component in the game object hierarchy.
  /// </summary>
  /// <returns>Component found in hierarchy</returns>
  /// <param name="comp">This component</param>
  public static T GetComponentAbove<T>(this Component comp) where T : Component
  {
    T other = null;
    // The search starts at the parent, so a component on this object itself is never returned.
    for (Transform p = comp.transform.parent; p != null && other == null; p = p.parent)
    {
      other = p.GetComponent<T>();
    }
    return other;
  }
  /// <summary>
  /// Returns all the components of type T above this component in the hierarchy until you get to
  /// the first _null_ entry in the collection.
  /// </summary>
  /// <returns>Component found in hierarchy</returns>
  /// <param name="comp">This component</param>
  public static T[] GetComponentsAbove<T>(this Component comp) where T: Component
  {
    // Room for 8 results to begin with, doubled when full; slots that are not filled stay null at
    // the end.
    T[] others = new T[8];
    int count = 0;
    for (Transform p = comp.transform.parent; p != null; p = p.parent)
    {
      T other = p.GetComponent<T>();
      if (null != other)
      {
        if (count == others.Length)
        {
          System.Array.Resize(ref others, count * 2);
        }
        others[count++] = other;
      }
    }
    return others;
  }
}

public static class GameObjectExtensions
{
  /// <summary>
  /// Clones a game object with a given parent and local position.
  /// </summary>
  /// <returns>The clone.</returns>
  /// <param name="go">Game object.</param>
  /// <param name="parent">Parent.</param>
  /// <param name="localPosition">Local position.</param>
  public static GameObject Clone(this GameObject go, Transform parent, Vector3 localPosition)
  {
    GameObject clone = Object.Instantiate(go) as GameObject;
    clone.transform.parent = parent;
    clone.transform.localPosition = localPosition;
    return clone;
  }
  /// <summary>
  /// Clones a game object with a given parent.
  /// </summary>
  /// <returns>The clone.</returns>
  /// <param name="go">Game object.</param>
  /// <param name="parent">Parent.</param>
  public static GameObject Clone(this GameObject go, Transform parent)
  {
    return Clone(go, parent, Vector3.zero);
  }
  /// <summary>
  /// Clones a game object.
  /// </summary>
  /// <returns>The clone.</returns>
  /// <param name="go">Game object.</param>
  public static GameObject Clone(this GameObject go)
  {
    return Clone(go, null);
  }
  /// <summary>
  /// Sets the layer of every child component on this object to the given layer.
  /// </summary>
  /// <param name="gameObject">Game object.</param>
  /// <param name="layer">Layer.</param>
  public static void SetLayerRecursively(this GameObject gameObject, int layer)
  {
    // Inactive children are included.
    Transform[] ts = gameObject.GetComponentsInChildren<Transform>(true);
    foreach (Transform t in ts) 
    {
      t.gameObject.layer = layer;
    }
  }
  /// <summary>
  /// Gets the object hierarchy path.
  /// </summary>
  /// <returns>The path.</returns>
  /// <param name="gameObject">Game object.</param>
  public static string GetPath(this GameObject gameObject)
  {
    // Keeps at most 16 names, nearest first; a deeper path starts with "...|" and loses its top
    // ancestors.
    int maxPath = 16;
    string[] path = new string[maxPath];
    Transform transform = gameObject.transform;
    int count = 0;
    for (; transform != null && count < maxPath; transform = transform.parent)
    {
      path[count++] = transform.name;
    }
    StringBuilder b = new StringBuilder();
    if (transform != null) 
    {
      b.Append("...|");
    }
    // Walks back through the names so the root comes first, for example Root|Arm|Hand.
    for (int i = count-1; i >= 0; --i) 
    {
      b.Append(path[i]);
      if (i > 0) {
        b.Append("|");
      }
    }
    return b.ToString();
  }
  /// <summary>
  /// Creates a GameObject under this GameObject and adds a component to it.
  /// </summary>
  /// <returns>The child and add component.</returns>
  /// <param name="gameObject">Game object.</param>
  /// <param name="name">Name.</param>
  public static T CreateChildAndAddComponent<T>(this GameObject gameObject, string name = null) where T: Component
  {
    if (name == null)
    {
      // The default name is the type name in brackets, for example [UnityEngine.Camera].
      name = string.Format("[{0}]", typeof(T).ToString());
    }
    GameObject go = new GameObject(name)
    {
      transform = {parent = gameObject.transform}
    };
    return go.AddComponent<T>();
  }
}
