/*
 * Chooses which object implementation class to build for a GAF animation object, based on the
 * object data's type and on whether Unity reports a Pro license. With Pro, the Filtered and
 * Complex types get their own "_Pro" implementations. Without Pro, Filtered falls back to the
 * plain implementation and Complex to the masked one. A type that no case matches yields null.
 */
using UnityEngine;


	
namespace GAF.Objects
{
	public static class GAFObjectImplsFactory
	{
		public static GAFObjectImpl getImpl( GameObject _Object, GAFObjectData _Data, Renderer _Renderer, MeshFilter _Filter)
		{
			GAFObjectImpl _Ret = null;
			// HasProLicense is checked on every call, so the same data can map to different
			// classes depending on the license active at run time.
			if( Application.HasProLicense())
			{
				switch( _Data.type)
				{
				case ObjectType.Simple :
					_Ret = new GAFObjectImpl( _Object, _Data, _Renderer, _Filter);
					break;
				case ObjectType.Masked :
					_Ret = new GAFMaskedObjectImpl( _Object, _Data, _Renderer, _Filter);
					break;
				case ObjectType.Mask: 
					_Ret = new GAFMaskObjectImpl( _Object, _Data, _Renderer, _Filter);
					break;
				case ObjectType.Filtered: 
					_Ret = new GAFFilteredObjectImpl_Pro( _Object, _Data, _Renderer, _Filter);
					break;
				case ObjectType.Complex:
					_Ret = new GAFComplexObjectImpl_Pro( _Object, _Data, _Renderer, _Filter);
					break;
				}
			}
			else
			{
				switch( _Data.type)
				{
				case ObjectType.Simple :
					_Ret = new GAFObjectImpl( _Object, _Data, _Renderer, _Filter);
					break;
				case ObjectType.Masked :
					_Ret = new GAFMaskedObjectImpl( _Object, _Data, _Renderer, _Filter);
					break;
				case ObjectType.Mask: 
					_Ret = new GAFMaskObjectImpl( _Object, _Data, _Renderer, _Filter);
					break;
				case ObjectType.Filtered: 
					// Without Pro, a Filtered object is built as a plain object.
					_Ret = new GAFObjectImpl( _Object, _Data, _Renderer, _Filter);
					break;
				case ObjectType.Complex:
					// Without Pro, a Complex object is built as a masked object.
					_Ret = new GAFMaskedObjectImpl( _Object, _Data, _Renderer, _Filter);
					break;
				}
			}
			// Null when _Data.type matches none of the five cases.
			return _Ret;
		}
	}
}
