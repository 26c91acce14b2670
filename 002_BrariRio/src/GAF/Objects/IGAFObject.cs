/*
 * Contract for objects in a GAF movie clip. initialize ties an object to its player, manager,
 * object ID and atlas element; reload takes a render processor; updateToState applies state data
 * with a colour. IComparable lets the objects be sorted.
 */
using System;
using GAF.Core;
using GAF.Data;
using UnityEngine;

namespace GAF.Objects
{
    public interface IGAFObject : IComparable
    {
        void initialize(string _Name, ObjectType _Type, GAFBaseMovieClip _Player, GAFObjectsManager _Manager, uint _ObjectID, uint _AtlasElementID);

        void reload(GAFRenderProcessor _Processor);

        void updateToState(GAFObjectStateData _State, bool Refresh, Color c);

        void onDestroy();

        IGAFObjectProperties properties { get; }

        IGAFObjectSerializedProperties serializedProperties { get; }
    }
}
