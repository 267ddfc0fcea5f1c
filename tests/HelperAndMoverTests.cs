/*
 * Tests animator helpers, object helpers and movers. Each one is built in a fresh engine, then
 * frames are stepped and animator flags, enabled and active states, rotations and positions are
 * checked. Random delays are tested only by windows of frames in which a change must or must not
 * have happened, with the randomness seeded by GameTest.
 */
using System;
using UnityEngine;
using Xunit;

public class HelperAndMoverTests : GameTest {
	[Fact]
	public void AnimatorHelpers() {
		Animator switching = Make<SwitchingAnimation>(s => {
			s.animationBool = "Lit"; s.stableValue = true;
			s.switchDelayMin = 0.05f; s.switchDelayMax = 0.1f; s.stableDelayMin = 0.5f; s.stableDelayMax = 0.6f;
		}, typeof(Animator)).GetComponent<Animator>();
		Animator two = Make<TwoStateAnimation>(t => { t.animationName = "Open"; t.defaultState = true; }).GetComponent<Animator>();
		Assert.True(two.GetBool("Open"));
		two.GetComponent<TwoStateAnimation>().InverseState();
		Assert.False(two.GetBool("Open"));
		two.gameObject.SetActive(false);
		two.gameObject.SetActive(true);
		// Reactivating the object restores the default state after InverseState cleared it.
		Assert.True(two.GetBool("Open"));

		Animator delay = Make<DelayAnimation>(d => d.minDelay = 0.5f).GetComponent<Animator>();
		Animator delayed = Make<DelayedAnimation>(d => d.delay = 0.5f).GetComponent<Animator>();
		RandomTriggerAnimation random = Make<RandomTriggerAnimation>(r => {
			r.animator = r.gameObject.AddComponent<Animator>(); r.triggerName = "Jump"; r.minRandom = 1; r.maxRandom = 2;
		});
		Engine.Frames(2);
		Assert.False(delay.enabled || delayed.enabled);
		Engine.Frames(25);
		// Both animators stay disabled through 27 frames and are enabled by frame 37, which
		// brackets the 0.5 second delay.
		Assert.False(delay.enabled || delayed.enabled);
		Engine.Frames(10);
		Assert.True(delay.enabled && delayed.enabled);
		Assert.False(random.animator.GetBool("Jump"));
		Engine.Frames(90);
		// The trigger is due between 1 and 2 seconds. It has not fired by frame 37 but has by
		// frame 127, and ManualTrigger sets it again at once.
		Assert.True(random.animator.GetBool("Jump"));
		random.animator.SetBool(Animator.StringToHash("Jump"), false);
		random.ManualTrigger();
		Assert.True(random.animator.GetBool("Jump"));

		int changes = 0, since = 0, longest = 0;
		for (int i = 0; i < 300; i++) {
			bool last = switching.GetBool("Lit");
			Engine.Frame();
			// since counts the frames the Lit flag has stayed unchanged and drops to 0 on each
			// flip, which is when changes grows. longest is the longest steady run: at least 30
			// frames and more than 5 flips are expected in 300.
			since = switching.GetBool("Lit") == last ? since + 1 : 0;
			changes += since == 0 ? 1 : 0;
			longest = Math.Max(longest, since);
		}
		Assert.True(changes > 5 && longest >= 30, changes + " " + longest);

		int called = 0;
		Make<AnimationEvent>(e => e.action.AddListener(() => called++)).SendMessage("CallAnimationEvent");
		Assert.Equal(1, called);
	}

	[Fact]
	public void ObjectHelpers() {
		Animator window = Make<Reset>(null, typeof(WindowOpener)).GetComponent<Animator>();
		window.SetBool(Animator.StringToHash("Opened"), false);
		GameObject[] objects = { Inactive("a"), Inactive("b"), Inactive("c") };
		Make<SlowEnable>(s => { s.gameObjects = objects; s.pauseFrameLength = 2; });
		Make<Camera>(c => { c.tag = "MainCamera"; c.transform.localPosition = new Vector3(0, 0, -10); c.transform.rotation = Quaternion.Euler(0, 30, 0); });
		FacingUI facing = Make<FacingUI>();
		RotateToMouse pointer = Make<RotateToMouse>(p => p.transform.localPosition = new Vector3(-1, 1));
		Engine.MoveMouse(new Vector3(1068, 432));
		int[] counts = new int[6];
		for (int i = 0; i < counts.Length; i++) {
			Engine.Frame();
			counts[i] = Array.FindAll(objects, o => o.activeSelf).Length;
		}
		Assert.True(window.GetBool("Opened") && window.gameObject.activeSelf);
		// SlowEnable is expected to turn on one more object every second frame, starting on the
		// first frame.
		Assert.Equal(new[] { 1, 1, 2, 2, 3, 3 }, counts);
		// FacingUI is expected to take the main camera's 30 degree yaw.
		Assert.Equal(30, facing.transform.rotation.eulerAngles.y, 0.01f);
		Assert.Equal(360 - 45 - 55, pointer.transform.rotation.eulerAngles.z, 0.01f);

		int clicks = 0, spriteClicks = 0;
		ClickableSprite clickable = Make<ClickableSprite>(c => c.action.AddListener(() => clicks++));
		SpriteClick sprite = Make<SpriteClick>(s => s.onClick.AddListener(() => spriteClicks++));
		clickable.SendMessage("OnMouseUpAsButton");
		clickable.enabled = sprite.enabled = false;
		clickable.SendMessage("OnMouseUpAsButton");
		sprite.SendMessage("OnMouseUpAsButton");
		// The second message to the disabled ClickableSprite is ignored, while the disabled
		// SpriteClick still counts its message.
		Assert.Equal(1, clicks);
		Assert.Equal(1, spriteClicks);
	}

	[Fact]
	public void Movers() {
		Traversing walker = Make<Traversing>(t => { t.minPosition = new Vector2(-1, 0); t.maxPosition = new Vector2(1, 0); t.speed = 2; t.rotateWithDirection = true; });
		TraversingRotation swing = Make<TraversingRotation>(t => { t.minAngle = 10; t.maxAngle = 80; t.speed = 90; t.transform.rotation = Quaternion.Euler(0, 0, 45); });
		float x = 0, lo = 0, hi = 0, least = 45, most = 45;
		for (int i = 0; i < 300; i++) {
			Engine.Frame();
			float next = walker.transform.position.x, angle = swing.transform.rotation.eulerAngles.z;
			// With rotateWithDirection, the sign of localScale.x is the opposite of the direction
			// of each frame's step.
			Assert.Equal(Math.Sign(next - x), -Math.Sign(walker.transform.localScale.x));
			x = next; lo = Math.Min(lo, x); hi = Math.Max(hi, x);
			least = Math.Min(least, angle); most = Math.Max(most, angle);
		}
		Assert.InRange(lo, -1, -0.8f);
		Assert.InRange(hi, 0.8f, 1);
		// The walker must come within 0.2 of each end without passing it. The swing must reach
		// each angle limit, passing it by at most 1.6 degrees.
		Assert.InRange(least, 10 - 1.6f, 10);
		Assert.InRange(most, 80, 80 + 1.6f);

		SideRunning runner = Make<SideRunning>(r => { r.minPosition = new Vector2(-5, 0); r.maxPosition = new Vector2(5, 0); });
		Engine.Frames(30);
		Engine.PressKey(KeyCode.LeftArrow);
		Engine.Frames(60);
		// A single press of LeftArrow, with no release, is expected to leave the runner at x =
		// -0.5 after 60 more frames.
		Assert.Equal(-0.5f, runner.transform.position.x, 0.01f);
	}
}
