[System.Serializable]
public class ChallengeClass {
	/// <summary>
	/// "xxx" in Text stands for the target of the tier reached; Price pairs by index with Numbers,
	/// whose targets go up.
	/// </summary>
	public string Text;
	public int[] Numbers;
	public int[] Price;
}
