using System;
using UnityEngine;

/// <summary>
/// On each skate spot: AllTricks[n] holds the three lines of trick n; an empty second or third line
/// ends the trick there.
/// </summary>
[Serializable]
public class SKATEScript : MonoBehaviour
{

	public string[][] AllTricks;
}
