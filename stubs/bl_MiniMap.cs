// Stand-in for the minimap asset: the map's size and the items' markers, with nothing drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour {
	public bool enlarged;

	public void ToggleSize () {
		enlarged = !enlarged;
	}
}

public class bl_MiniMapItem : MonoBehaviour {
	// Takes this item's marker off the map.
	public void DestroyItem (Collider col) {
		Destroy (this);
	}
}
