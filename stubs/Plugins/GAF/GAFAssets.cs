// Stand-in for the GAF Unity runtime's assets: an animation asset holds its sequences; no art.
using System.Collections.Generic;
using GAF.Data;
using UnityEngine;

namespace GAF.Data
{
	/// <summary>A named run of frames, first and last included (GAF numbers frames from 1).</summary>
	[System.Serializable]
	public class GAFSequenceData
	{
		public string name;
		public uint startFrame;
		public uint endFrame;
	}
}

namespace GAF.Assets
{
	public class GAFAnimationAsset : ScriptableObject
	{
		public List<GAFSequenceData> sequences = new List<GAFSequenceData>();
	}

	public class GAFTexturesResource : ScriptableObject { }
}
