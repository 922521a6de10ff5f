/*
 * Checks the layout, conversion and control helpers that the scenes rest on, with each fact
 * driving public calls and asserting on their results. Parsers read comma-separated text, and a
 * "*" size component resolves to 768 or 1280. The controls are built from semicolon-separated
 * descriptors, advanced with Host.Frame, and judged by what their render calls add to Host.drawn.
 */
using System;
using System.Globalization;
using System.Linq;
using BabilonTower;
using UnityEngine;
using Xunit;
using static Helpers;

// The public calls the game's scenes and controls rest on.
public class UtilityTests : EngineTest
{
	[Fact]
	public void PositionsSizesAndFramesFromLayoutStrings()
	{
		// The scale multiplies each component, so "10,20" at 2 gives (20,40). A third component
		// makes position and size parsing throw.
		Assert.Equal(new Vector2(20, 40), kCommon.convertPosition("10,20", 2f));
		Assert.Throws<ArgumentException>(() => kCommon.convertPosition("10,20,30"));
		kSize size = kCommon.convertSize("100,50", 2f);
		Assert.Equal((200f, 100f), (size.width, size.height));
		size = kCommon.convertSize("*,junk");
		Assert.Equal((768f, 1280f), (size.width, size.height));
		Assert.Throws<ArgumentException>(() => kCommon.convertSize("100"));
		// The offset moves only the origin: 10*2+5=25 and 20*2+6=46, while the size is just
		// doubled to 60 by 80.
		Assert.Equal(new Rect(25, 46, 60, 80), kCommon.convertFrame("10,20,30,40", 2f, new Vector2(5, 6)));
		Assert.Equal(new Rect(1, 2, 768, 1280), kCommon.convertFrame("1,2,*,*"));
		// Unlike position and size, a frame with too few parts yields an empty rect instead of
		// throwing.
		Assert.Equal(new Rect(0, 0, 0, 0), kCommon.convertFrame("1,2,3"));
	}

	[Fact]
	public void ScreenColourGuiPositionTimeAndUtf8()
	{
		// The offset shifts the origin and grows the size by twice its magnitude, so 768+20=788
		// and 1280+40=1320.
		Assert.Equal(new Rect(-10, -20, 788, 1320), kCommon.fullScreen(new Vector2(-10, -20)));
		Assert.Equal(new Color(1, 0.5f, 0, 1), kCommon.convertColor("1,0.5,0,1"));
		// Consistent with x as 384/768=0.5 and y flipped as 1-320/1280=0.75.
		Assert.Equal(new Vector3(0.5f, 0.75f, 0), kCommon.convertGUIPosition(384, 320));
		Assert.Equal("01:02:05", kCommon.ConvertIntToTime(3725));
		// Hours are not wrapped at 24 and may run past two digits: 360061 is 100 hours, 1 minute
		// and 1 second.
		Assert.Equal("100:01:01", kCommon.ConvertIntToTime(360061));
		// Each UTF-8 byte is packed into its own char, and DecodeFromUtf8 must reassemble the
		// multi-byte letters.
		string raw = new string(System.Text.Encoding.UTF8.GetBytes("été 日本").Select(b => (char)b).ToArray());
		Assert.Equal("été 日本", kCommon.DecodeFromUtf8(raw));
	}

	[Fact]
	public void HighlightIsADarkerCopyWithAlphaKept()
	{
		Texture2D image = new Texture2D(1, 2) { name = "image" };
		image.SetPixels(new[] { new Color(1, 0.5f, 0.2f, 0.7f), new Color(0.4f, 0.3f, 0.9f, 1) }, 0);
		Texture2D highlight = kCommon.createHighlight(image);
		Color[] dark = highlight.GetPixels(0);
		Color[] light = image.GetPixels(0);
		for (int i = 0; i < 2; i++)
		{
			// Each colour channel drops by 50/255, checked to five decimal places, while alpha
			// stays the same.
			Assert.Equal(light[i].r - 50f / 255f, dark[i].r, 5);
			Assert.Equal(light[i].g - 50f / 255f, dark[i].g, 5);
			Assert.Equal(light[i].b - 50f / 255f, dark[i].b, 5);
			Assert.Equal(light[i].a, dark[i].a);
		}
		// The source pixel is unchanged, so the highlight is a separate texture.
		Assert.Equal(1f, light[0].r);
	}

	[Fact]
	public void Vector3RoundTripsThroughText()
	{
		Vector3 v = new Vector3(1.5f, -2f, 3.25f);
		Assert.Equal(v, kSupport.StringToVector3(kSupport.Vector3ToString(v)));
		// Components after the third are ignored.
		Assert.Equal(new Vector3(1, 2, 3), kSupport.StringToVector3("1,2,3,4"));
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German formatting uses a decimal comma, so this round trip must not depend on the
		// current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Assert.Equal(v, kSupport.StringToVector3(kSupport.Vector3ToString(v)));
		CultureInfo.CurrentCulture = culture;
	}

	[Fact]
	public void NineScreenPositionsWithAnOffset()
	{
		Add<Camera>(null, "MainCamera").transform.position = new Vector3(0, 0, -10);
		GameObject target = new GameObject("target");
		float[] xs = { -2.5f, 0.5f, 2.5f }, ys = { 4f, -1f, -4f };
		for (int i = 0; i < 9; i++)
		{
			// Index i takes column i%3 from xs and row i/3 from ys.
			target.ScreenPlacement((ScreenPosition)i, new Vector2(64, 128));
			Assert.Equal(xs[i % 3], target.transform.position.x, 4);
			Assert.Equal(ys[i / 3], target.transform.position.y, 4);
			Assert.Equal(0f, target.transform.position.z, 4);
		}
	}

	[Fact]
	public void ViewTreeProtocolAndSceneControlLists()
	{
		kView root = new kView(), a = new kView(), b = new kView(new Rect(0, 0, 5, 5));
		Assert.False(root.hitTest(Vector2.zero));
		root.addSubview(a);
		root.insertView(b, 0);
		// An index past the end is ignored, so viewAtIndex(2) is null below.
		root.insertView(new kView(), 5);
		Assert.Equal((b, a, -1), (root.viewAtIndex(0), root.viewAtIndex(1), root.indexOfView(root)));
		Assert.Null(root.viewAtIndex(2));
		Assert.True(root.hitTest(Vector2.zero));
		// The right edge of the 5-wide rect is excluded from hits.
		Assert.False(root.hitTest(new Vector2(5, 0)));
		root.removeView(b);
		root.removeViewAtIndex(0);
		Assert.Empty(root.subviews);

		kScene scene = new kContinueScene("768,1280");
		Assert.True(scene.respondsToSelector("btnContinueSkip_Click"));
		Assert.False(scene.respondsToSelector("btnPause_Click"));
		kControl first = new kControl(), second = new kControl();
		scene.addControl(first);
		scene.insertView(second, 0);
		scene.insertView(new kControl(), 2);
		Assert.Equal((second, first, 1), (scene.viewAtIndex(0), scene.viewAtIndex(1), scene.indexOfView(first)));
		Assert.Null(scene.viewAtIndex(-1));
		scene.removeViewAtIndex(0);
		scene.removeView(first);
		Assert.Equal(-1, scene.indexOfView(first));
		Assert.Throws<ArgumentException>(() => new kScene());
	}

	static string Last() { return Host.drawn.Last().what.Replace("Basecode/image_bs/", ""); }

	[Fact]
	public void AnimationCyclesItsFramesAndWraps()
	{
		kAnimationImageControl control = new kAnimationImageControl("Basecode/image_bs/gem,Basecode/image_bs/paused,Basecode/image_bs/warning;0,0,10,10;0.1", 1f, Vector2.zero);
		Host.Frame(0.1f);
		// Host.Frame advanced one 0.1 interval, so the renders start on the second image and wrap
		// after the last.
		string[] shown = Enumerable.Range(0, 4).Select(i => { control.render(); return Last(); }).ToArray();
		Assert.Equal(new[] { "paused", "warning", "gem", "paused" }, shown);
		control.hidden = true;
		control.render();
		// A hidden control adds nothing to the draws.
		Assert.Equal(4, Host.drawn.Count);
	}

	[Fact]
	public void HighlightImageBlinksThenHidesAfterItsCount()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// Built under de-DE, so the "0.1" interval must parse the same in any culture.
		kHightlightImageControl control = new kHightlightImageControl("Basecode/image_bs/warning;0,0,10,10;0.1;4", 1f, Vector2.zero);
		CultureInfo.CurrentCulture = culture;
		Host.Frame(0.1f);
		for (int i = 0; i < 5; i++) control.render();
		// Five renders draw twice, then the count of 4 hides the control.
		Assert.Equal(2, Host.drawn.Count);
		Assert.True(control.hidden);
		control.Reset();
		control.render();
		control.render();
		Assert.Equal(3, Host.drawn.Count);
	}

	[Fact]
	public void SelectionShowsTheChosenTexture()
	{
		kSelectionImageControl control = new kSelectionImageControl("Basecode/image_bs/gem,Basecode/image_bs/paused;1,2,3,4", 1f, Vector2.zero);
		control.render();
		// Nothing is drawn before an index is set.
		Assert.Empty(Host.drawn);
		control.setIndex(1);
		control.render();
		Assert.Equal("paused", Last());
		Assert.Equal(new Rect(1, 2, 3, 4), Host.drawn[0].rect);
		control.hidden = true;
		control.render();
		Assert.Single(Host.drawn);
	}
}
