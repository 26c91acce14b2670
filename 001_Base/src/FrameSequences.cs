/*
 * A serialized asset holding named frame sequences, each an ordered array of TextureRegion frames.
 * Lookup by name is a linear scan that returns the first match, or null or -1 when there is none.
 * Lookup by index reads the array directly.
 */
using UnityEngine;

public class FrameSequences : ScriptableObject {


	[SerializeField]
	public int defaultSequenceIndex;

	[SerializeField]
	Sequence[] _sequenceList = new Sequence[0];

	public Sequence this[string key]{
		get{
			for(int i = 0; i < _sequenceList.Length; ++i)
			{
				if(_sequenceList[i].name == key)
				{
					return _sequenceList[i];
				}
			}

			return null;
		}
	}

	public bool isEmpty{
		get{
			return count == 0;
		}
	}

	public int IndexOf(string key)
	{
		for(int i = 0; i < _sequenceList.Length; ++i)
		{
			if(_sequenceList[i].name == key)
			{
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// There is no bounds check, so an index outside 0..count-1 throws.
	/// </summary>
	public Sequence this[int index]{
		get{
			return _sequenceList[index];
		}
	}

	public int count{
		get{
			return _sequenceList.Length;
		}
	}

	[System.Serializable]
	public class Sequence{

		[SerializeField]
		string _name = string.Empty;
		[SerializeField]
		TextureRegion[] frames = new TextureRegion[0];


		public int frameCount{
			get{
				return frames.Length;
			}
		}

		public string name{
			get{
				return _name;
			}
			set{
				_name = value;
			}
		}

		/// <summary>
		/// Reads the frames array directly, so an out-of-range index throws.
		/// </summary>
		public TextureRegion this[int index]{
			get{
				return frames[index];
			}
		}
	}


}
