/*
 * Serializable bike data holding two part slots plus brake and peg transforms.
 */
using UnityEngine;
[System.Serializable]
public class BikeClass {
	public BikePartClass[] BikeParts;
	public Transform BikeBrakes;
	public Transform BikePegs;
	
	public BikeClass(){
		BikeParts = new BikePartClass[2];
	}
}
