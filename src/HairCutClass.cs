/*
 * Haircut entry holding a name, a price and two transforms, Obj and ObjWithHat.
 */
using UnityEngine;
[System.Serializable]
public class HairCutClass {
	public string Name;
	public int Price;
	public Transform Obj;
	public Transform ObjWithHat;
}
