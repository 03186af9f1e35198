using System;
using UnityEngine;

/// <summary>
/// On "SKATE-Parent" in S.K.A.T.E. mode: the spots the rider is put on, in order.
/// </summary>
[Serializable]
public class SkateParentScript : MonoBehaviour
{

	public Transform[] SkateSpots;
}
