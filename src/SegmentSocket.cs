using UnityEngine;

public class SegmentSocket : MonoBehaviour {

	public SegmentSocketType type;
}
