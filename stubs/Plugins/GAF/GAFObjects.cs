// Stand-in for the GAF Unity runtime's object types that the game's GAF/Objects files name; nothing is drawn.
using UnityEngine;

namespace GAF.Data
{
	public class GAFObjectStateData { }
}

namespace GAF.Objects
{
	public interface IGAFObjectProperties { }
	public interface IGAFObjectSerializedProperties { }
	public class GAFRenderProcessor { }
	public class GAFObjectsManager : MonoBehaviour { }

	public class GAFObjectData
	{
		public ObjectType type;
	}

	public class GAFObjectImpl
	{
		public GAFObjectImpl(GameObject _Object, GAFObjectData _Data, Renderer _Renderer, MeshFilter _Filter) { }
	}

	public class GAFMaskedObjectImpl : GAFObjectImpl
	{
		public GAFMaskedObjectImpl(GameObject _Object, GAFObjectData _Data, Renderer _Renderer, MeshFilter _Filter) : base(_Object, _Data, _Renderer, _Filter) { }
	}

	public class GAFMaskObjectImpl : GAFObjectImpl
	{
		public GAFMaskObjectImpl(GameObject _Object, GAFObjectData _Data, Renderer _Renderer, MeshFilter _Filter) : base(_Object, _Data, _Renderer, _Filter) { }
	}

	public class GAFFilteredObjectImpl_Pro : GAFObjectImpl
	{
		public GAFFilteredObjectImpl_Pro(GameObject _Object, GAFObjectData _Data, Renderer _Renderer, MeshFilter _Filter) : base(_Object, _Data, _Renderer, _Filter) { }
	}

	public class GAFComplexObjectImpl_Pro : GAFObjectImpl
	{
		public GAFComplexObjectImpl_Pro(GameObject _Object, GAFObjectData _Data, Renderer _Renderer, MeshFilter _Filter) : base(_Object, _Data, _Renderer, _Filter) { }
	}
}
