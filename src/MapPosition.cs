/*
 * Keeps the GameObject's name equal to level while gizmos draw.
 */
using UnityEngine;

public class MapPosition : MonoBehaviour {
	[Level]
    public string level;

	private void OnDrawGizmos() {
		if (name != level) {
			name = level;
		}
	}
}
