using UnityEngine;

public class MenuScript : MonoBehaviour {
	// The car chosen in the menu; PlayManager spawns player_cars[CarIndex].
	public static int CarIndex;
}
