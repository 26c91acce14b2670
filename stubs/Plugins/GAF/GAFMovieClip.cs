// Stand-in for the GAF Unity runtime's movie clip, with the game's own additions (end delegates, tint).
using System;
using GAF.Assets;
using GAF.Data;
using UnityEngine;

namespace GAF.Core
{
	public class GAFBaseMovieClip : MonoBehaviour { }

	[Serializable]
	public class GAFMovieClipSettings
	{
		public uint targetFPS = 30;
		public GAFWrapMode wrapMode;
		public float zLayerScale;
	}

	/// <summary>
	/// Plays its asset's sequences: the current one steps a frame every 1/targetFPS seconds of game
	/// time. Past its last frame a Once clip stops and calls delegateOnceEnd, a Loop clip starts the
	/// sequence over and calls delegateOneLoopEnd, each with the sequence's name. Nothing is drawn.
	/// </summary>
	public class GAFMovieClip : GAFBaseMovieClip
	{
		public GAFMovieClipSettings settings = new GAFMovieClipSettings();
		public bool useCustomDelegate;
		public Func<string, GAFTexturesResource> customGetResourceDelegate;
		public Action<string> delegateOnceEnd;
		public Action<string> delegateOneLoopEnd;

		// What a prefab saves of the clip, so that Instantiate keeps it.
		[SerializeField] GAFAnimationAsset _asset;
		[SerializeField] GAFSequenceData _sequence;
		[SerializeField] uint _frame;
		[SerializeField] bool _playing;
		float _elapsed;

		public GAFSequenceData currentSequence { get { return _sequence; } private set { _sequence = value; } }
		/// <summary>The tint SetColor and SetRedColor give the clip.</summary>
		public Color color { get; private set; } = Color.white;

		/// <summary>Starts the asset's first sequence playing, as GAF plays a clip automatically.</summary>
		public void initialize(GAFAnimationAsset _Asset, int _TimelineID, bool _BakeObjects)
		{
			_asset = _Asset;
			if (_asset.sequences.Count > 0) setSequence(_asset.sequences[0].name, true);
		}

		/// <summary>Fetches the textures through the custom delegate when one is used.</summary>
		public void reload()
		{
			if (useCustomDelegate && customGetResourceDelegate != null) customGetResourceDelegate(_asset.name);
		}

		/// <summary>A name the asset lacks leaves the clip as it is.</summary>
		public void setSequence(string _SequenceName, bool _PlayImmediately = false)
		{
			GAFSequenceData sequence = _asset == null ? null : _asset.sequences.Find(s => s.name == _SequenceName);
			if (sequence == null) return;
			currentSequence = sequence;
			_frame = sequence.startFrame;
			_elapsed = 0;
			_playing = _PlayImmediately;
		}

		public void setAnimationWrapMode(GAFWrapMode _Mode) { settings.wrapMode = _Mode; }

		/// <summary>Plays on from the given frame, kept within the current sequence.</summary>
		public void gotoAndPlay(uint _FrameNumber)
		{
			if (currentSequence == null) return;
			_frame = Math.Min(Math.Max(_FrameNumber, currentSequence.startFrame), currentSequence.endFrame);
			_playing = true;
		}

		public void play() { _playing = true; }
		public void pause() { _playing = false; }

		public void stop()
		{
			_playing = false;
			if (currentSequence != null) _frame = currentSequence.startFrame;
		}

		public void SetRedColor(bool _Red) { color = _Red ? Color.red : Color.white; }
		public void SetColor(Color _Color) { color = _Color; }

		/// <summary>Steps the frames due; past the last one, at most one end per Update.</summary>
		void Update()
		{
			if (!_playing || currentSequence == null || settings.targetFPS == 0) return;
			_elapsed += Time.deltaTime;
			float step = 1f / settings.targetFPS;
			if (_elapsed < step) return;
			long frames = (long)(_elapsed / step);
			_elapsed -= frames * step;
			GAFSequenceData sequence = currentSequence;
			if (_frame + frames <= sequence.endFrame)
			{
				_frame += (uint)frames;
			}
			else if (settings.wrapMode == GAFWrapMode.Once)
			{
				_frame = sequence.endFrame;
				_playing = false;
				if (delegateOnceEnd != null) delegateOnceEnd(sequence.name);
			}
			else
			{
				_frame = sequence.startFrame + (uint)((_frame + frames - sequence.endFrame - 1) % (sequence.endFrame - sequence.startFrame + 1));
				if (delegateOneLoopEnd != null) delegateOneLoopEnd(sequence.name);
			}
		}
	}
}
