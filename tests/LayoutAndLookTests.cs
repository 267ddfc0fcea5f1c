/*
 * Checks the layout and appearance components by building each one with the harness, running
 * frames, and then reading back transforms, anchors, sprites and colors. Fields are set in the
 * Make callbacks, before any frame runs. TabletLayout builds the same three adjusters under two
 * display sizes through a local helper. LayoutHelpers and SpriteLooks set up several components at
 * once and then assert on each in turn.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;

public class LayoutAndLookTests : GameTest {
	[Fact]
	public void TabletLayout() {
		(CinemachineVirtualCamera, RectTransform, Transform) Adjusted(int width, int height) {
			Engine.SetDisplay(width, height);
			var cam = Make<AppleiPadCameraAdjust>(a => a.virtualCamera = a.GetComponent<CinemachineVirtualCamera>(),
				typeof(CinemachineVirtualCamera), typeof(CinemachineFramingTransposer));
			var rect = Make<AppleiPadRectAdjust>(a => {
				a.rectTransform = (RectTransform)a.transform;
				a.anchorMin = new Vector2(0.1f, 0.2f);
				a.anchorMax = new Vector2(0.9f, 0.8f);
			}, typeof(RectTransform));
			var move = Make<AppleiPadTransformAdjust>(a => a.transformPosition = new Vector3(1, 2, 3));
			Engine.Frame();
			return (cam.virtualCamera, rect.rectTransform, move.transform);
		}

		// 2048x1536 is a 4:3 display, where each configured value is expected to be applied:
		// orthographic size 10.5, screen X 0.2, the configured anchors with zero offsets, and
		// position (1, 2, 3).
		var (cam, rect, move) = Adjusted(2048, 1536);
		Assert.Equal(10.5f, cam.m_Lens.OrthographicSize);
		Assert.Equal(0.2f, cam.GetComponent<CinemachineFramingTransposer>().m_ScreenX);
		Assert.Equal((new Vector2(0.1f, 0.2f), new Vector2(0.9f, 0.8f)), (rect.anchorMin, rect.anchorMax));
		Assert.Equal((new Vector2(), new Vector2()), (rect.offsetMin, rect.offsetMax));
		Assert.Equal(new Vector3(1, 2, 3), move.localPosition);

		(cam, rect, move) = Adjusted(1920, 1080);
		// At 1920x1080 (16:9) none of the configured values appear: size 5, screen X 0.5, centered
		// anchors and a zero position.
		Assert.Equal(5, cam.m_Lens.OrthographicSize);
		Assert.Equal(0.5f, cam.GetComponent<CinemachineFramingTransposer>().m_ScreenX);
		Assert.Equal((new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f)), (rect.anchorMin, rect.anchorMax));
		Assert.Equal(new Vector2(-50, -50), rect.offsetMin);
		Assert.Equal(Vector3.zero, move.localPosition);
	}

	[Fact]
	public void LayoutHelpers() {
		Make<UserPrefs>().SetCoins(12345);
		// The two ranges are the same pair in opposite order. They give anchorMin.x values of 0.3
		// and 0.6 below, so the order of rangeMin and rangeMax matters.
		var corners = Array.ConvertAll(new[] { (0.2f, 0.7f), (0.7f, 0.2f) },
			r => Make<CornerRectScaler>(c => (c.rangeMin, c.rangeMax) = r, typeof(RectTransform)));
		var sizer = Make<ScreenSizer>(s => new GameObject("Camera", typeof(Camera)).tag = "MainCamera");
		var item = Make<SrollViewItemSizeKeeper>(i => ((RectTransform)i.transform).sizeDelta = new Vector2(100, 300));
		var shape = Make<SpriteShapeRectTransformLinker>(s => {
			s.pixelMarginWidth = 10; s.pixelMarginHeight = 5; s.pixelTranslateX = 3; s.pixelTranslateY = -2;
			((RectTransform)s.transform).sizeDelta = new Vector2(100, 50);
		});
		var button = Make<ButtonImageScaler>(b => { b.scalePercentage = 0.8f; b.moveDown = true; b.pixelDistanceToMove = 10; });
		var scroll = Make<SlowScroll>(s => {
			s.speed = 0.1f;
			s.scroll = s.GetComponent<ScrollRect>();
			s.scroll.horizontalScrollbar = s.GetComponent<Scrollbar>();
		}, typeof(ScrollRect), typeof(Scrollbar));
		Engine.Frames(2);

		RectTransform rect = (RectTransform)corners[0].transform;
		Assert.Equal(0.3f, rect.anchorMin.x, 4);
		Assert.Equal(new Vector2(), rect.offsetMin);
		Assert.Equal(0.6f, ((RectTransform)corners[1].transform).anchorMin.x, 4);
		// A height of 10 world units is twice the camera's default orthographic size of 5, and
		// 17.78 is that height times 16/9.
		Assert.Equal(17.78f, sizer.screenSizeInWorld.x, 2);
		Assert.Equal(10, sizer.screenSizeInWorld.y, 4);
		// The 100x300 size comes back as a 300x300 rect centered on the pivot, so the width
		// follows the height.
		Assert.Equal(new Rect(-150, -150, 300, 300), ((RectTransform)item.transform).rect);

		Spline spline = shape.GetComponent<SpriteShapeController>().spline;
		// Each corner is half the size plus the pixel margin, then shifted by the translation. For
		// x, ±(50 + 10) + 3 gives -57 and 63; for y, ±(25 + 5) − 2 gives 28 and -32. The points
		// are listed top-left, top-right, bottom-right, bottom-left.
		Assert.Equal(new[] { new Vector3(-57, 28), new Vector3(63, 28), new Vector3(63, -32), new Vector3(-57, -32) },
			Array.ConvertAll(new[] { 0, 1, 2, 3 }, spline.GetPosition));

		rect = (RectTransform)button.transform;
		button.SendMessage("OnButtonDown");
		Assert.Equal(new Vector3(0.8f, 0.8f, 1), rect.localScale);
		// Pressing scales to 0.8 and moves both offsets down by pixelDistanceToMove, so y values
		// of -50 and 50 become -60 and 40. Releasing restores a scale of one and the original
		// offsets.
		Assert.Equal((new Vector2(-50, -60), new Vector2(50, 40)), (rect.offsetMin, rect.offsetMax));
		button.SendMessage("OnButtonUp");
		Assert.Equal(Vector3.one, rect.localScale);
		Assert.Equal((new Vector2(-50, -50), new Vector2(50, 50)), (rect.offsetMin, rect.offsetMax));

		Scrollbar bar = scroll.scroll.horizontalScrollbar;
		// The bar is expected to stay at 0 for the first 100 frames and only then advance at speed
		// 0.1. Holding the mouse freezes it, and releasing lets it move on.
		Engine.Frames(100);
		Assert.Equal(0, bar.value);
		Assert.True(UserPrefs.instance.HasComix());
		Engine.Frames(60);
		float scrolled = bar.value;
		Assert.InRange(scrolled, 0.05f, 0.15f);
		Engine.PressMouse(0);
		Engine.Frames(60);
		Assert.Equal(scrolled, bar.value);
		Engine.ReleaseMouse(0);
		Engine.Frames(60);
		Assert.True(bar.value > scrolled);
	}

	/// <summary>
	/// Runs the given number of frames and collects each distinct value read after every frame.
	/// This lets a test check which states appeared without depending on exact timing.
	/// </summary>
	static HashSet<T> Seen<T>(Func<T> read, int frames = 300) {
		HashSet<T> seen = new HashSet<T>();
		for (int i = 0; i < frames; i++) {
			Engine.Frame();
			seen.Add(read());
		}
		return seen;
	}

	[Fact]
	public void SpriteLooks() {
		Sprite a = new Sprite(), b = new Sprite();
		var banner = Make<BlinkingBanner>(x => {
			x.GetComponent<SpriteRenderer>().sprite = a; x.swapSprite = b;
			x.blinkingDelayMin = x.stableDelayMin = 0.1f; x.blinkingDelayMax = x.stableDelayMax = 0.5f;
		});
		// With delays between 0.1 and 0.5, 300 frames cover several swaps, so both the original
		// sprite and the swap sprite must be seen.
		Assert.Equal(new HashSet<Sprite> { a, b }, Seen(() => banner.GetComponent<SpriteRenderer>().sprite));
		var image = Make<BlinkingImage>(x => {
			x.GetComponent<Image>().sprite = a; x.swapSprite = b; x.switchingSprites = x.switchingColors = true;
			x.originalColor = Color.red; x.swapColor = Color.blue; x.blinkingDelayMin = 0.1f; x.blinkingDelayMax = 0.5f;
		});
		Image shown = image.GetComponent<Image>();
		// Sprite and color are expected to switch together. The set holds only the two matched
		// pairs and never a mixed one.
		Assert.Equal(new HashSet<(Sprite, Color)> { (a, Color.red), (b, Color.blue) }, Seen(() => (shown.sprite, shown.color)));

		var bright = Make<BrightnessChanger>(x => {
			x.step = 10;
			x.sprites = x.GetComponentsInChildren<SpriteRenderer>();
			x.sprites[0].color = new Color32(250, 5, 100, 255);
		}, typeof(SpriteRenderer));
		bright.SendMessage("AddBrightness");
		// Adding step 10 to (250, 5, 100) clamps red at 255. Lowering twice then takes 20 from
		// each channel and clamps green from 15 to 0, giving (235, 0, 90).
		Assert.Equal(new Color32(255, 15, 110, 255), (Color32)bright.sprites[0].color);
		bright.SendMessage("LowerBrightness");
		bright.SendMessage("LowerBrightness");
		Assert.Equal(new Color32(235, 0, 90, 255), (Color32)bright.sprites[0].color);

		var colorizer = Make<Colorizer>(x => {
			x.color = new Color(0.2f, 0.4f, 0.6f, 0.5f);
			new GameObject("Child", typeof(SpriteRenderer)).transform.SetParent(x.transform);
		}, typeof(SpriteRenderer));
		colorizer.SendMessage("Colorize");
		Assert.All(colorizer.GetComponentsInChildren<SpriteRenderer>(), r => Assert.Equal(colorizer.color, r.color));
		// Colorize reaches the child renderer too; the count of two confirms the child is
		// included.
		Assert.Equal(2, colorizer.GetComponentsInChildren<SpriteRenderer>().Length);

		var hover = Make<OnHoverShow>(x => x.shadow = Inactive("Shadow"), typeof(Collider2D));
		hover.SendMessage("OnMouseEnter");
		Assert.True(hover.shadow.activeSelf);
		hover.SendMessage("OnMouseExit");
		Assert.False(hover.shadow.activeSelf);
		// None of the calls above is expected to write to the engine log.
		Assert.Empty(Engine.Log);
	}
}
