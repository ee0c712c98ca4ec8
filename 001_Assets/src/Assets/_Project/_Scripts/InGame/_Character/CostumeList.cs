using System.Collections.Generic;

// One costume: the props (CostumeClass, in AnimationFunk.cs) put on a character together.
[System.Serializable]
public class CostumeList
{
	public List<CostumeClass> myList;
}
