/*
 * Holds the level-up share images in an array indexed directly by player level, which the Facebook
 * controller reads when it shares a level-up.
 */
using UnityEngine;

public class LevelUpImageURLDatabase : ScriptableObject {
	/// <summary>
	/// There are 48 entries, covering indices 0 to 47, and a level beyond 47 has no entry, so the
	/// lookup throws. Index 0 is the literal text null rather than a URI, so a level of 0 fails the
	/// well-formed check and nothing is shared. Later entries cycle through a short set of images,
	/// so many levels share the same picture. To add a level, append an entry at its index, because
	/// position rather than content selects the image.
	/// </summary>
	public string[] imageUrls = new string[]
	{	"null",
		"https://imgoat.com/uploads/2b32a1f754/56453.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56453.jpg", "https://imgoat.com/uploads/2b32a1f754/56454.jpg", "https://imgoat.com/uploads/2b32a1f754/56455.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56456.jpg", "https://imgoat.com/uploads/2b32a1f754/56457.jpg", "https://imgoat.com/uploads/2b32a1f754/56458.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56459.jpg", 
		"https://imgoat.com/uploads/2b32a1f754/56453.jpg", "https://imgoat.com/uploads/2b32a1f754/56454.jpg", "https://imgoat.com/uploads/2b32a1f754/56455.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56456.jpg", "https://imgoat.com/uploads/2b32a1f754/56457.jpg", "https://imgoat.com/uploads/2b32a1f754/56458.jpg", "https://imgoat.com/uploads/2b32a1f754/56459.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56453.jpg", "https://imgoat.com/uploads/2b32a1f754/56454.jpg", "https://imgoat.com/uploads/2b32a1f754/56455.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56456.jpg", "https://imgoat.com/uploads/2b32a1f754/56457.jpg", "https://imgoat.com/uploads/2b32a1f754/56458.jpg", "https://imgoat.com/uploads/2b32a1f754/56459.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56453.jpg", "https://imgoat.com/uploads/2b32a1f754/56454.jpg", "https://imgoat.com/uploads/2b32a1f754/56455.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56456.jpg", "https://imgoat.com/uploads/2b32a1f754/56457.jpg", "https://imgoat.com/uploads/2b32a1f754/56458.jpg", "https://imgoat.com/uploads/2b32a1f754/56459.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56453.jpg", "https://imgoat.com/uploads/2b32a1f754/56454.jpg", "https://imgoat.com/uploads/2b32a1f754/56455.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56456.jpg", "https://imgoat.com/uploads/2b32a1f754/56457.jpg", "https://imgoat.com/uploads/2b32a1f754/56458.jpg", "https://imgoat.com/uploads/2b32a1f754/56459.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56453.jpg", "https://imgoat.com/uploads/2b32a1f754/56454.jpg", "https://imgoat.com/uploads/2b32a1f754/56455.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56456.jpg", "https://imgoat.com/uploads/2b32a1f754/56457.jpg", "https://imgoat.com/uploads/2b32a1f754/56458.jpg", "https://imgoat.com/uploads/2b32a1f754/56459.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56456.jpg", "https://imgoat.com/uploads/2b32a1f754/56457.jpg",
		"https://imgoat.com/uploads/2b32a1f754/56458.jpg", "https://imgoat.com/uploads/2b32a1f754/56459.jpg",

	};
}
