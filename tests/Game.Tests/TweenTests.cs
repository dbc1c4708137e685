/*
 * Drives the GUI tween and timer components through Host frames and checks the results in widget
 * fields or in Host.Drawn. Each test gets a reset host that throws on errors and a fresh GUI root,
 * and the Widget helper places every widget under that root. Frame counts are set against the
 * durations: with 0.5 s tweens, 15 frames land near half time and 30 or more reach the end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TweenTests
	{
		GameObject root;

		public TweenTests()
		{
			Host.Reset();
			Host.ThrowErrors = true;
			root = GuiScene.Root("GUI");
		}

		/// <summary>
		/// Creates a T at x, y with size w by h, parented to this test's root.
		/// </summary>
		T Widget<T>(string name, int x, int y, int w, int h) where T : GuiObject
			=> GuiScene.Widget<T>(name, x, y, w, h, root.transform);

		[Fact]
		public void SizeAnimationGrowsFromOutToInScaleWithItsEasingAndFinishesOnce()
		{
			GuiBox box = Widget<GuiBox>("Panel", 100, 50, 200, 100);
			// The pivot is an offset inside the box, here its centre, so scaling keeps x 200
			// fixed: a width of 150 puts x at 200 - 75 = 125.
			box.pivot = new Vector2(100, 50);
			AnimSizeFromTo anim = box.gameObject.AddComponent<AnimSizeFromTo>();
			anim.OutScale = new Vector2(0, 0); anim.InScale = new Vector2(1, 1);
			anim.InDuration = 0.5f; anim.InEasing = Tweenable.easings.regularEaseOut;
			int finished = 0;
			anim.MotionFinishedEvent += delegate { finished++; };
			Host.Frame();
			anim.In();
			Host.Frame();
			Rect r = Host.Drawn.Single(d => d.kind == "Box").rect;
			// One frame in, the box starts near OutScale 0 about the centre, so it is narrow and
			// sits close to x 200.
			Assert.True(r.width < 20 && r.x > 180, r.ToString());
			Host.Frames(14);
			// Regular ease out is three quarters of the way at half time, about the pivot.
			Assert.InRange(box.width, 148, 151);
			Assert.InRange(box.x, 124, 126);
			// Thirty more frames run well past 0.5 s, so the rect is back to exactly where it was
			// placed, and the finished event has fired only once.
			Host.Frames(30);
			Assert.Equal(new Rect(100, 50, 200, 100), Host.Drawn.Single(d => d.kind == "Box").rect);
			Assert.Equal(1, finished);
			Assert.True(anim.HasFinished());
		}

		[Fact]
		public void EachEasingStartsAtBeginPassesItsMiddleAndEndsAtFinish()
		{
			Tweenable tw = Widget<GuiBox>("Box", 0, 0, 1, 1).gameObject.AddComponent<AnimScreenLights>();
			// These are the expected values at half time for each easing index, with begin 0,
			// change 10 and duration 1; the array length sets how many indices are tested.
			float[] middles = { 5, 5, 5, 5, 2.5f, 7.5f, 5, 10 / 32f, 310 / 32f, 5 };
			for (int e = 0; e < middles.Length; e++)
			{
				easing f = tw.getEasingFunction(e);
				// The third argument is precision in decimal places, so every easing must hit
				// begin and finish to four places.
				Assert.Equal(0, f(0, 0, 10, 1), 4);
				Assert.Equal(middles[e], f(0.5f, 0, 10, 1), 4);
				Assert.Equal(10, f(1, 0, 10, 1), 4);
			}
		}

		[Fact]
		public void ScreenLightsYoyoBetweenItsColoursOnLinearTime()
		{
			GuiBox box = Widget<GuiBox>("Lights", 0, 0, 10, 10);
			AnimScreenLights lights = box.gameObject.AddComponent<AnimScreenLights>();
			lights.maxColor = Color.white; lights.minColor = Color.black;
			lights.animDuration = 0.5f;
			lights.StartIn();
			Host.Frames(15);
			// Linear time from white: 15 frames is halfway down, 31 frames reaches black, and the
			// same counts then bring it back up to white.
			Assert.InRange(box.color.r, 0.45f, 0.55f);
			Host.Frames(16);
			Assert.InRange(box.color.r, 0f, 0.1f);
			Host.Frames(15);
			Assert.InRange(box.color.r, 0.4f, 0.6f);
			Host.Frames(16);
			Assert.InRange(box.color.r, 0.9f, 1f);
		}

		[Fact]
		public void ColourAutoOutRestartsOnceFromTheFinishAndSetColorFromJumpsBack()
		{
			GuiBox box = Widget<GuiBox>("Fade", 0, 0, 10, 10);
			AnimColorFromTo fade = box.gameObject.AddComponent<AnimColorFromTo>();
			fade.colorFrom = Color.black; fade.colorTo = Color.white;
			fade.AutoOut = true;
			int started = 0, finished = 0;
			fade.MotionStartedEvent += delegate { started++; };
			fade.MotionFinishedEvent += delegate { finished++; };
			fade.StartIn();
			// With AutoOut on, the fade runs to white and then back out to black by itself, so
			// both started and finished count two.
			Host.Frames(31);
			Assert.InRange(box.color.r, 0.9f, 1f);
			Host.Frames(15);
			Assert.InRange(box.color.r, 0.4f, 0.6f);
			Host.Frames(60);
			Assert.Equal(Color.black, box.color);
			Assert.Equal(2, started);
			Assert.Equal(2, finished);
			fade.AutoOut = false;
			// Naming the object jumps it to colorTo on the next frame, and setColorFrom jumps it
			// back.
			fade.setColorTo("Fade");
			Host.Frame();
			Assert.Equal(Color.white, box.color);
			fade.setColorFrom("Fade");
			Host.Frame();
			Assert.Equal(Color.black, box.color);
			AnimColorFromToChild child = Widget<GuiBox>("Child", 0, 0, 10, 10).gameObject.AddComponent<AnimColorFromToChild>();
			child.colorFrom = Color.black;
			child.setColorFrom("Child");
			Host.Frame();
			Assert.Equal(Color.black, child.GetComponent<GuiBox>().color);
		}

		[Fact]
		public void PositionAnimationRestsWherePlacedThenMovesToPositionTo()
		{
			GuiBox box = Widget<GuiBox>("Mover", 10, 20, 10, 10);
			AnimPositionFromTo move = box.gameObject.AddComponent<AnimPositionFromTo>();
			move.positionFrom = new Vector3(10, 20, 0); move.positionTo = new Vector3(110, 70, 0);
			move.positionToDuration = 0.5f;
			// positionFrom matches where the box was placed, so a frame before StartIn leaves x at
			// 10.
			Host.Frame();
			Assert.Equal(10, box.x);
			move.StartIn();
			Host.Frames(40);
			Assert.Equal(110, box.x);
			Assert.Equal(70, box.y);
		}

		[Fact]
		public void ScaleGrowsFromMinHeightToMaxHeightThenHides()
		{
			GuiTexture bar = Widget<GuiTexture>("Bar", 0, 0, 10, 1);
			AnimScaleFromTo scale = bar.gameObject.AddComponent<AnimScaleFromTo>();
			scale.minHeight = 5; scale.maxHeight = 7; scale.speed = 1;
			Host.Frame();
			Assert.False(bar.visible);
			scale.StartScale();
			// StartScale shows the bar at minHeight straight away; with speed 1 the height grows
			// by one per frame, to 6, and two frames later it is past maxHeight 7 and hidden.
			Assert.True(bar.visible && bar.height == 5);
			Host.Frame();
			Assert.Equal(6, bar.height);
			Host.Frames(2);
			Assert.False(bar.visible);
		}

		[Fact]
		public void TimersFireAndTypingIsNotStoppedByAnotherComponentsClear()
		{
			// The Interval object has to exist before any Interval.SetInterval call.
			new GameObject("Timers").AddComponent<Interval>();
			GuiLabel label = Widget<GuiLabel>("Title", 0, 0, 100, 20);
			label.text = "Hi!";
			AnimLabelTextType typer = label.gameObject.AddComponent<AnimLabelTextType>();
			AnimIntermitence idle = Widget<GuiBox>("Blink", 0, 0, 1, 1).gameObject.AddComponent<AnimIntermitence>();
			Host.Frame();
			typer.StartIn();
			int once = 0;
			// The test expects this callback to have run exactly once by the end of the frames
			// below.
			Interval.SetInterval(0.1f, delegate { once++; });
			Host.Frame();
			// One frame after StartIn, only the first character of "Hi!" is shown.
			Assert.Equal("H", Host.Drawn.Single(d => d.kind == "Label").text);
			// A blinker that never set a timer is disabled: it must not clear the typing timer.
			idle.gameObject.active = false;
			Host.Frames(30);
			Assert.Equal("Hi!", Host.Drawn.Single(d => d.kind == "Label").text);
			Assert.Equal(1, once);
			// Typing again starts from a blank label, and a restart midway leaves one timer typing.
			typer.StartIn();
			Host.Frame(0.05f);
			Assert.Equal("Hi", Host.Drawn.Single(d => d.kind == "Label").text);
			typer.StartIn();
			Host.Frame(0.05f);
			Assert.Equal("Hi", Host.Drawn.Single(d => d.kind == "Label").text);
			// The thread timer's repeat interval is in seconds too.
			int fired = 0;
			// A repeat of 1.5 s cannot fire again within the 100 ms sleep, so fired stays at 1; a
			// repeat read as milliseconds would push it higher.
			int id = IntervalEx.SetInterval(0, delegate { System.Threading.Interlocked.Increment(ref fired); }, null, 1.5f);
			System.Threading.SpinWait.SpinUntil(() => fired > 0, 5000);
			System.Threading.Thread.Sleep(100);
			IntervalEx.ClearInterval(id);
			Assert.Equal(1, fired);
		}

		[Fact]
		public void BlinkerStartedTwiceEndsHiddenAfterStartOut()
		{
			new GameObject("Timers").AddComponent<Interval>();
			GuiBox box = Widget<GuiBox>("Blink", 0, 0, 10, 10);
			AnimIntermitence blink = box.gameObject.AddComponent<AnimIntermitence>();
			blink.playOnStart = true; blink.playFPS = 10;
			Host.Frame();
			// Calling StartIn and StartOut twice each checks that repeated calls still leave the
			// box hidden for all 30 frames.
			blink.StartIn(); blink.StartIn();
			Host.Frames(60);
			blink.StartOut(); blink.StartOut();
			Host.Frames(60);
			int shown = 0;
			for (int i = 0; i < 30; i++) { Host.Frame(); if (box.visible) shown++; }
			Assert.Equal(0, shown);
		}
	}
}
