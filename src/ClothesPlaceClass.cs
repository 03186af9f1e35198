/// <summary>
/// Names one clothing place and holds two clothing kind slots, null at start.
/// </summary>
[System.Serializable]
public class ClothesPlaceClass {
	public string Name;
	public ClothesKindClass[] ClothesKinds;
	
	public ClothesPlaceClass(){
		ClothesKinds = new ClothesKindClass[2];
	}
}
