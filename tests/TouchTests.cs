/*
 * Checks touch handling by sending touch phases through Frames.Touch and comparing the ordered
 * strings that handlers append to a shared list. Target builds a 100 by 100 touchable whose down,
 * up and click handlers each record "name:phase". Each test starts with a new scene and a camera,
 * and steps the engine once before any touch.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Touches reach TouchableObjects through TouchManager.DispatchEvent, which Camera2D.LateUpdate calls.</summary>
	public class TouchTests
	{
		/// <summary>
		/// Builds a recorded target; the down handler returns consumeDown, which decides whether
		/// objects behind it also get the touch.
		/// </summary>
		static TouchableObject Target(string name, float z, List<string> events, bool consumeDown = true)
		{
			GameObject go = new GameObject(name);
			go.transform.position = new Vector3(0, 0, z);
			TouchableObject touchable = go.AddComponent<TouchableObject>();
			touchable.rectangle.Size = new Vector2(100, 100);
			touchable.SetDownEvent(() => { events.Add(name + ":down"); return consumeDown; });
			touchable.SetUpEvent(() => events.Add(name + ":up"));
			touchable.SetClickEvent(() => events.Add(name + ":click"));
			return touchable;
		}

		[Fact]
		public void TouchThatBeginsAndEndsInsideGetsDownUpAndClick()
		{
			Frames.NewScene();
			Frames.Camera();
			List<string> events = new List<string>();
			Target("button", 0, events);
			EngineHost.Step();

			// (10, -20) counts as inside the 100 by 100 rectangle at the origin, as the asserts
			// show; (300, 0) below counts as outside.
			Frames.Touch(TouchPhase.Began, 10, -20);
			Assert.Equal(new[] { "button:down" }, events);
			Frames.Touch(TouchPhase.Ended, 10, -20);
			// Ending inside adds up and then click, in that order.
			Assert.Equal(new[] { "button:down", "button:up", "button:click" }, events);

			// A touch that begins outside the bounds reaches nothing.
			events.Clear();
			Frames.Touch(TouchPhase.Began, 300, 0);
			Frames.Touch(TouchPhase.Ended, 300, 0);
			Assert.Empty(events);

			// A touch the system cancels lifts the button with no click, and the next touch
			// elsewhere reaches nothing.
			Frames.Touch(TouchPhase.Began, 10, -20);
			// Canceled adds only up; the later touch at (300, 0) adds nothing, so no pressed state
			// carries over.
			Frames.Touch(TouchPhase.Canceled, 10, -20);
			Frames.Touch(TouchPhase.Began, 300, 0);
			Frames.Touch(TouchPhase.Ended, 300, 0);
			Assert.Equal(new[] { "button:down", "button:up" }, events);
		}

		[Fact]
		public void TappedTextInputTakesWhatIsTypedOnTheKeyboardAndClosesOnDone()
		{
			Frames.NewScene();
			Frames.Camera();
			GameObject go = new GameObject("Input");
			// The object stays inactive while fields are set, so the components' Awake runs only
			// on SetActive(true), after defaultText and textSprite are assigned.
			go.SetActive(false);
			go.AddComponent<TouchableObject>().rectangle.Size = new Vector2(200, 40);
			UITextInput input = go.AddComponent<UITextInput>();
			input.defaultText = "Your name";
			input.textSprite = Frames.Part<NativeTextSprite>(go.transform, "Text");
			input.textSprite.font = new Font("Arial");
			go.SetActive(true);
			EngineHost.Step();
			Assert.Equal("Your name", input.textSprite.text);

			Frames.Touch(TouchPhase.Began, 0, 0);
			Frames.Touch(TouchPhase.Ended, 0, 0);
			Assert.True(input.active);
			// Text and closing are checked only after a further Step.
			EngineHost.TypeOnKeyboard("Zed");
			EngineHost.Step();
			Assert.Equal("Zed", input.text);
			Assert.Equal("Zed", input.textSprite.text);
			Assert.False(input.active);
		}

		[Fact]
		public void TextSpriteMeasuresItsLinesInAnInstantiatedFont()
		{
			Frames.NewScene();
			TextFont font = ScriptableObject.CreateInstance<TextFont>();
			Rect[] rects = { new Rect(0, 0, 10, 20), new Rect(10, 0, 8, 20), new Rect(18, 0, 12, 20), new Rect(30, 0, 14, 20) };
			// Glyphs '0' to '3' get widths 10, 8, 12 and 14.
			font.Apply("0123".ToCharArray(), rects, new[] { new Material(Shader.Find("Sprite")) }, 128, 32);
			TextSprite sprite = new GameObject("Text").AddComponent<TextSprite>();
			// The sprite uses a copy made by Object.Instantiate, not the created asset.
			sprite.font = Object.Instantiate(font);

			sprite.text = "301\n2";
			// The widest line is 14 + 10 + 8; two lines of the default lineHeight 30.
			Assert.Equal(new Vector2(32, 60), sprite.textMesh.LocalSize);
			// Four visible glyphs, "3", "0", "1" and "2", at four vertices each give 16; the
			// newline adds none.
			Assert.Equal(16, sprite.textMesh.mesh.vertices.Length);
		}

		[Fact]
		public void TouchThatMovesOutGetsUpAndNoClick()
		{
			Frames.NewScene();
			Frames.Camera();
			List<string> events = new List<string>();
			Target("button", 0, events);
			EngineHost.Step();

			Frames.Touch(TouchPhase.Began, 0, 0);
			// Moving out to (200, 0) lifts the button at once, so the later Ended adds no click.
			Frames.Touch(TouchPhase.Moved, 200, 0);
			Assert.Equal(new[] { "button:down", "button:up" }, events);
			Frames.Touch(TouchPhase.Ended, 200, 0);
			Assert.Equal(new[] { "button:down", "button:up" }, events);
		}

		[Fact]
		public void DownHandlerReturningTrueKeepsTheTouchFromTheObjectBehind()
		{
			Frames.NewScene();
			Frames.Camera();
			List<string> events = new List<string>();
			Target("behind", 0, events);
			// z of -1 puts this target in front of the one at z 0.
			Target("front", -1, events);
			EngineHost.Step();

			Frames.Touch(TouchPhase.Began, 0, 0);
			Frames.Touch(TouchPhase.Ended, 0, 0);
			Assert.Equal(new[] { "front:down", "front:up", "front:click" }, events);

			// A front handler that returns false lets the touch through to the object behind.
			Frames.NewScene();
			Frames.Camera();
			events.Clear();
			Target("behind", 0, events);
			// With front returning false, both targets click; only membership is checked, not
			// order.
			Target("front", -1, events, consumeDown: false);
			EngineHost.Step();
			Frames.Touch(TouchPhase.Began, 0, 0);
			Frames.Touch(TouchPhase.Ended, 0, 0);
			Assert.Contains("behind:click", events);
			Assert.Contains("front:click", events);
		}
	}
}
