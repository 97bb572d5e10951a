// Stand-in for the bl_MiniMap plug-in: the map's target and the icons of map items; nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
	public void DestroyItem (bool inmediate) { Destroy (this); }
}
