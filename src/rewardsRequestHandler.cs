using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Signature for a method that takes a WWW request and returns an IEnumerator, like a Unity
/// coroutine.
/// </summary>
public delegate IEnumerator rewardsRequestHandler(WWW www);
