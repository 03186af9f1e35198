/*
 * One bike part type with two-slot arrays of transforms and integer prices.
 */
using UnityEngine;
[System.Serializable]
public class BikePartClass {
	public string TypeName;
	public Transform[] BikeObj;
	public int[] Prices;
	
	public BikePartClass(){
		BikeObj = new Transform[2];
		Prices = new int[2];
	}
}
