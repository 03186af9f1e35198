/// <summary>
/// Groups one gender's face, haircut, clothing-place and accessory entries into serializable
/// arrays.
/// </summary>
[System.Serializable]
public class AppeareanceGenderClass {
	public string Gender;
	public FaceClass[] Face;
	public HairCutClass[] HairCut;
	public ClothesPlaceClass[] ClothesPlaces;
	public ClothesKindClass[] AccessoriesPlaces;
	
	public AppeareanceGenderClass(){
		// The constructor fixes each array's starting length, but every element stays null until
		// something assigns it.
		Face = new FaceClass[2];
		HairCut = new HairCutClass[2];
		ClothesPlaces = new ClothesPlaceClass[4];
		AccessoriesPlaces = new ClothesKindClass[5];
	}
}
