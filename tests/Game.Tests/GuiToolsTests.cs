/*
 * Exercises the GUI framework (layout against the screen and parent, draw and mouse order by
 * depth, mouse and drag events, fades and messages) and the authoring helpers (action list files,
 * collider generators, Quad, terrain alignment, curves and waypoints). The constructor resets Host
 * and builds a visible GUI root through GuiScene. Widget puts new widgets under that root unless
 * given a parent. Mouse spends one frame per call with the button's state, so a click takes three
 * calls: over, down, up. Tests that touch the disk work in a TempDir and restore Resources.Folder
 * or the working directory in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 15 (GUI framework) and 18 (authoring tools and helpers).
public class GuiToolsTests
{
	GameObject root;

	public GuiToolsTests()
	{
		Host.Reset();
		Host.ThrowErrors = true;
		root = GuiScene.Root("GuiRoot");
	}

	/// <summary>
	/// A null parent means the test's GUI root.
	/// </summary>
	T Widget<T>(string name, int x, int y, int w, int h, Transform parent = null) where T : GuiObject
		=> GuiScene.Widget<T>(name, x, y, w, h, parent ?? root.transform);

	// one frame with the mouse at GUI coordinates (y from the top)
	static void Mouse(float x, float y, bool down)
	{
		// GUI y runs down from the top; Input y runs up from the bottom.
		Input.SetMouse(x, Screen.height - y);
		Input.SetMouseButton(0, down);
		Host.Frame();
	}

	/// <summary>
	/// Subscribes to the widget's MouseEvent and keeps each event's type in the order raised; call
	/// it before the frames it should hear.
	/// </summary>
	static List<MouseInteraction> Events(GuiObject o)
	{
		List<MouseInteraction> events = new List<MouseInteraction>();
		o.MouseEvent += (s, e) => events.Add(e.Type);
		return events;
	}

	/// <summary>
	/// Makes a unique folder with the given subfolders inside it, and returns the top folder, not
	/// the deepest one.
	/// </summary>
	static string TempDir(params string[] sub)
	{
		string dir = Path.Combine(Path.GetTempPath(), "GuiToolsTests-" + System.Guid.NewGuid());
		Directory.CreateDirectory(Path.Combine(new[] { dir }.Concat(sub).ToArray()));
		return dir;
	}

	[Fact]
	public void ClickOnButtonUnderRootRaisesOverDownUpInOrder()
	{
		GuiButton button = Widget<GuiButton>("Play", 100, 50, 120, 40);
		button.text = "PLAY"; button.MouseEnabled = true;
		List<MouseInteraction> events = Events(button);
		// A first frame with no mouse move, so the over event comes on the frame after.
		Host.Frame();
		// The point (150, 60) is inside the button's rect, which spans x 100–220 and y 50–90.
		Mouse(150, 60, false);
		Mouse(150, 60, true);
		Mouse(150, 60, false);
		Assert.Equal(new[] { MouseInteraction.MouseOver, MouseInteraction.MouseDown, MouseInteraction.MouseUp }, events);
		Assert.Contains(Host.Drawn, d => d.kind == "Button" && d.text == "PLAY" && d.rect.Equals(new Rect(100, 50, 120, 40)));
	}

	[Fact]
	public void FontAcomodatorBreaksTheTextIntoLabelsThatShow()
	{
		GuiLabel bio = Widget<GuiLabel>("Bio", 20, 40, 70, 18);
		bio.text = "one two three four";
		bio.GUIStyle = new GUIStyle { fontSize = 12 };
		GameObject lines = new GameObject("Lines");
		// Inactive until label is set, so the component wakes with its label.
		lines.active = false;
		lines.AddComponent<FontAcomodator>().label = bio;
		lines.active = true;
		Host.Frames(2);
		// The two lines sit 18 apart, the label's height. OrderBy makes the check independent of
		// draw order.
		Assert.Equal(new[] { "one two  (x:23.00, y:40.00, width:170.00, height:18.00)", "three four (x:23.00, y:58.00, width:170.00, height:18.00)" },
			Host.Drawn.Where(d => d.kind == "Label").Select(d => d.text + " " + d.rect).OrderBy(t => t));
	}

	[Fact]
	public void AnimatedTextureShowsEachFrameOfItsFolderOnceThenItsOwnTexture()
	{
		string dir = TempDir("Spin"), folder = Resources.Folder;
		// Three empty image files in a Spin folder, found through Resources.Folder.
		foreach (string f in new[] { "f0.png", "f1.png", "f2.png" }) File.WriteAllText(Path.Combine(dir, "Spin", f), "");
		Resources.Folder = dir;
		try {
			new GameObject("Timers").AddComponent<Interval>();
			GuiAnimatedTexture anim = Widget<GuiAnimatedTexture>("Spinner", 0, 0, 10, 10);
			anim.animatedTexturePath = "Spin"; anim.FPS = 10;
			anim.texture = new Texture2D(4, 4) { name = "still" };
			List<string> shown = new List<string>();
			// At 10 FPS, frames of 0.11 s step one image each: still, then f0, f1, f2, then back
			// to the widget's own texture.
			for (int i = 0; i < 6; i++) { Host.Frame(0.11f); shown.Add(Host.Drawn.First().image.name); }
			Assert.Equal(new[] { "still", "f0", "f1", "f2", "still", "still" }, shown);
			// A Bounce played a second time runs as the first did.
			anim.playMode = GuiAnimatedTexture.playModes.Bounce;
			shown.Clear();
			// Play at steps 0 and 7. Bounce runs up and back down (f0 f1 f2 f2 f1 f0), then shows
			// still; the second run repeats the first.
			for (int i = 0; i < 14; i++) { if (i % 7 == 0) anim.Play(); Host.Frame(0.11f); shown.Add(Host.Drawn.First().image.name); }
			Assert.Equal(new[] { "f0", "f1", "f2", "f2", "f1", "f0", "still" }, shown.Take(7));
			Assert.Equal(shown.Take(7), shown.Skip(7));
		}
		finally { Resources.Folder = folder; Directory.Delete(dir, true); }
	}

	[Fact]
	public void PreDrawScalesPlacesAlignsAndStretchesAgainstTheParent()
	{
		Screen.width = 1376;
		GuiBox centred = Widget<GuiBox>("Centred", 10, 20, 100, 50);
		centred.ProportionalPosition = GuiObject.ProportionalPos.Both; centred.ProportionalScale = GuiObject.ProportionalSca.Both;
		centred.HorizontalPositioning = GuiObject.HorizontalPosition.Center; centred.VerticalPositioning = GuiObject.VerticalPosition.Middle;
		GuiBox aspect = Widget<GuiBox>("Aspect", 10, 20, 100, 50);
		aspect.ProportionalPosition = GuiObject.ProportionalPos.Horizontal_Mantaining_Aspect_Ratio; aspect.ProportionalScale = GuiObject.ProportionalSca.Vertical_Mantaining_Aspect_Ratio;
		GuiBox bar = Widget<GuiBox>("Bar", 20, 0, -40, 30);
		bar.ProportionalPosition = GuiObject.ProportionalPos.Horizontal; bar.ProportionalScale = GuiObject.ProportionalSca.StretchHorizontal;
		bar.HorizontalPositioning = GuiObject.HorizontalPosition.Right; bar.VerticalPositioning = GuiObject.VerticalPosition.Bottom;
		GuiGroup panel = Widget<GuiGroup>("Panel", 50, 10, 300, 100);
		panel.ProportionalPosition = GuiObject.ProportionalPos.Both; panel.ProportionalScale = GuiObject.ProportionalSca.Both;
		GuiBox corner = Widget<GuiBox>("Corner", 5, 5, 40, 20, panel.transform);
		corner.HorizontalPositioning = GuiObject.HorizontalPosition.Right; corner.VerticalPositioning = GuiObject.VerticalPosition.Bottom;
		// Centred: 200 wide, 50 high, x = (1376 − 200) / 2 + 10 × 2 = 608, y = (375 − 50) / 2 + 20
		// = 182.5. Bar: 1376 − 40 = 1336 wide, x = 1376 − 1336 + 20 × 2 = 80, y = 375 − 30 = 345.
		// Corner, in the panel at (100, 10) sized 600 x 100: x = 100 + 600 − 40 + 5 = 665, y = 10
		// + 100 − 20 + 5 = 95.
		Host.Frame();
		// the screen is 2 x 1 times the 688 x 375 reference
		Assert.Equal(new[] { new Rect(608, 182.5f, 200, 50), new Rect(20, 40, 100, 50), new Rect(80, 345, 1336, 30), new Rect(665, 95, 40, 20) },
			new[] { centred, aspect, bar, corner }.Select(b => Host.Drawn.Single(d => d.kind == "Box" && d.rect.Equals(b.finalRect)).rect));
	}

	[Fact]
	public void LowerDepthDrawsOnTopAndTakesTheMouseFirstEvenAfterARuntimeChange()
	{
		GuiBox back = Widget<GuiBox>("Back", 0, 0, 100, 100), front = Widget<GuiBox>("Front", 50, 50, 100, 100);
		back.MouseEnabled = front.MouseEnabled = true;
		// The lower depth is drawn later, so it ends up on top, and it gets the mouse first. (75,
		// 75) is inside both boxes.
		back.depth = 5; front.depth = 1;
		List<MouseInteraction> backEvents = Events(back), frontEvents = Events(front);
		Host.Frame();
		Mouse(75, 75, false);
		Assert.Equal(new[] { 0f, 50f }, Host.Drawn.Where(d => d.kind == "Box").Select(d => d.rect.x));
		Assert.Equal(new[] { MouseInteraction.MouseOver }, frontEvents);
		Assert.Empty(backEvents);
		// Changing depth at run time reorders both drawing and mouse handling on the next frame:
		// front gets MouseOut and back gets MouseOver.
		back.depth = 0;
		Mouse(75, 75, false);
		Assert.Equal(new[] { 50f, 0f }, Host.Drawn.Where(d => d.kind == "Box").Select(d => d.rect.x));
		Assert.Equal(new[] { MouseInteraction.MouseOver, MouseInteraction.MouseOut }, frontEvents);
		Assert.Equal(new[] { MouseInteraction.MouseOver }, backEvents);
	}

	class DropTarget : GuiBox
	{
		/// <summary>
		/// Counts the drag calls through the overrides, apart from the MouseEvent types.
		/// </summary>
		public int dragOvers, dragOuts;
		public override void OnMouseDragOver() { dragOvers++; }
		public override void OnMouseDragOut() { dragOuts++; }
	}

	[Fact]
	public void PressDraggedOutAndOntoAnotherGivesDragOutThenDragOverThenUp()
	{
		DropTarget source = Widget<DropTarget>("Source", 0, 0, 100, 100), target = Widget<DropTarget>("Target", 200, 0, 100, 100);
		source.MouseEnabled = target.MouseEnabled = true;
		List<MouseInteraction> sourceEvents = Events(source), targetEvents = Events(target);
		Host.Frame();
		Mouse(50, 50, false);
		Mouse(50, 50, true);
		// Pressed in source, then dragged through the gap (x 150) and onto target, then released
		// there. Source hears DragOut; target hears DragOver, then MouseUp.
		Mouse(150, 50, true);
		Mouse(250, 50, true);
		Mouse(250, 50, false);
		Assert.Equal(new[] { MouseInteraction.MouseOver, MouseInteraction.MouseDown, MouseInteraction.DragOut }, sourceEvents);
		Assert.Equal(new[] { MouseInteraction.DragOver, MouseInteraction.MouseUp }, targetEvents);
		Assert.Equal(new[] { 0, 1, 1, 0 }, new[] { source.dragOvers, source.dragOuts, target.dragOvers, target.dragOuts });
	}

	[Fact]
	public void WidgetMovedToTheSceneRootLeavesItsGroupAndAGroupMadeMidFadeLetsTheFadeRun()
	{
		GuiBox box = Widget<GuiBox>("Loose", 0, 0, 10, 10);
		Host.Frame();
		// Moved out from under the GUI root, the box is no longer drawn.
		box.transform.parent = null;
		Host.Frame();
		Assert.DoesNotContain(Host.Drawn, d => d.kind == "Box");
		GuiObjectContainer.FadeIn(2);
		Host.Frames(10);
		// A group created while a fade is running does not cut the fade short.
		Widget<GuiGroup>("Popup", 0, 0, 10, 10);
		Host.Frames(10);
		Assert.Equal(GuiObjectContainer.FadeType.IN, GuiObjectContainer.GetFadeStatus());
		Host.Frames(15);
		Assert.Equal(GuiObjectContainer.FadeType.NONE, GuiObjectContainer.GetFadeStatus());
	}

	[Fact]
	public void MessageFadesInTheLabelsOfItsHiddenContent()
	{
		ShowMessage message = Widget<GuiGroup>("Ready", 0, 0, 100, 20).gameObject.AddComponent<ShowMessage>();
		GuiLabel label = Widget<GuiLabel>("Text", 0, 0, 100, 20, Widget<GuiGroup>("Content", 0, 0, 100, 20, message.transform).transform);
		label.GUIStyle = new GUIStyle(); label.text = "READY";
		message.timeforAppear = 0.5f;
		Host.Frame();
		// Fifteen frames into a half-second appear, the content label's alpha is near halfway.
		message.Show();
		Host.Frames(15);
		Assert.InRange(label.GUIStyle.normal.textColor.a, 0.4f, 0.6f);
	}

	[Fact]
	public void ActionListWrittenByTheBuilderReadsBackInTheEditor()
	{
		Application.isEditor = true;
		string dir = TempDir("Assets", "Resources"), cwd = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(dir);
		try {
			Action carve = new Action();
			carve.Clear();
			carve.animName = "carveLeft"; carve.wrapMode = WrapMode.Loop; carve.speedMin = 1.5f; carve.playInReverse = true;
			carve.capsOnIndex[0] = 1; carve.capsOffIndex[1] = 2; carve.capsOnSize = carve.capsOffSize = 2;
			// Two actions and three cap names. The read-back shows name copied from animName, the
			// cap sizes and indices kept, and an untouched action's speedMax of 255.
			ActionListBuilder.BuildActionXML("Rider", new[] { carve, new Action() }, new[] { "CAP_A", "CAP_B", "CAP_C" });
			Action[] read = ActionListBuilder.LoadActionList("Rider");
			Assert.Equal(new object[] { 2, "carveLeft", "carveLeft", WrapMode.Loop, 1.5f, true, 2, 1, 0, 2, 0, 2, 255f },
				new object[] { read.Length, read[0].name, read[0].animName, read[0].wrapMode, read[0].speedMin, read[0].playInReverse,
					read[0].capsOnSize, read[0].capsOnIndex[0], read[0].capsOnIndex[1], read[0].capsOffSize, read[0].capsOffIndex[0], read[0].capsOffIndex[1], read[1].speedMax });
			// A list that is not there gives the warning and nothing.
			Assert.Null(ActionListBuilder.LoadActionList("NoSuchList"));
		}
		finally { Directory.SetCurrentDirectory(cwd); Directory.Delete(dir, true); }
	}

	[Fact]
	public void GeneratorsAddAndClearTheirCollidersInTheEditorOnly()
	{
		GameObject fences = new GameObject("Fences"), fence = new GameObject("Fence"), track = new GameObject("Track");
		fence.transform.parent = fences.transform;
		fence.transform.localScale = new Vector3(2, 3, 4);
		new GameObject("Piece").transform.parent = track.transform;
		GenerateBoxColliders boxes = fences.AddComponent<GenerateBoxColliders>();
		GenerateMeshCollider meshes = track.AddComponent<GenerateMeshCollider>();
		boxes.generate = meshes.generate = true;
		// Outside the editor, setting generate adds no colliders.
		Host.Frame();
		Assert.Null(fence.GetComponent<BoxCollider>());
		Application.isEditor = true;
		Host.Frame();
		// the size is local: the fence's own scale makes the box 2 x 3 x 4 in the world
		Assert.Equal(Vector3.one, fence.GetComponent<BoxCollider>().size);
		// Mesh colliders go under a new Track Colliders object, one child per piece.
		Assert.NotNull(GameObject.Find("Track Colliders").transform.GetChild(0).GetComponent<MeshCollider>());
		// Clear removes the box colliders and the Track Colliders object.
		boxes.clear = meshes.clear = true;
		Host.Frame();
		Assert.Null(fence.GetComponent<BoxCollider>());
		Assert.Null(GameObject.Find("Track Colliders"));
	}

	[Fact]
	public void QuadKeepsTheUvsAndColoursSetInTheInspector()
	{
		GameObject bar = new GameObject("Bar");
		// Inactive until uvs and colors are set, so the mesh is built from them when it wakes.
		bar.active = false;
		Quad quad = bar.AddComponent<Quad>();
		quad.vertices = new Vector3[4];
		Vector2[] uvs = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		Color[] colors = { Color.red, Color.red, Color.blue, Color.blue };
		quad.uvs = uvs; quad.colors = colors;
		bar.active = true;
		Mesh mesh = bar.GetComponent<MeshFilter>().mesh;
		Assert.Equal(uvs, mesh.uv);
		Assert.Equal(colors, mesh.colors);
	}

	[Fact]
	public void TerrainIsLiftedToTheTrackVertexAtItsSample()
	{
		Application.isEditor = true;
		Terrain terrain = new GameObject("Terrain").AddComponent<Terrain>();
		terrain.terrainData = new TerrainData { size = new Vector3(100, 50, 100) };
		GameObject piece = new GameObject("Piece");
		piece.transform.localScale = new Vector3(2, 2, 2);
		piece.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(47.5f, 5, 25) } };
		GameObject tool = new GameObject("Align");
		tool.active = false;
		TerrainAlightment align = tool.AddComponent<TerrainAlightment>();
		// Set while the tool is inactive; process runs the alignment once it wakes.
		align.terrain = terrain; align.GOs = new[] { piece }; align.heightError = 0; align.process = true;
		tool.active = true;
		Host.Frame();
		// 33 samples 3.125 apart over 100 units: the vertex at (95, 10, 50) is on sample (30, 16), 10 of 50 high
		Assert.Equal(0.2f, terrain.terrainData.GetHeights(30, 16, 1, 1)[0, 0], 4);
	}

	[Fact]
	public void CurveMeasuresItsLengthWayPointsAndRiderFollowIt()
	{
		// An edit-mode scene: isEditor true, isPlaying false.
		Application.isEditor = true; Application.isPlaying = false;
		GameObject track = new GameObject("Rail");
		for (int i = 0; i < 5; i++) { Transform point = new GameObject("p").transform; point.parent = track.transform; point.position = new Vector3(10 * i, 0, 0); }
		Curve curve = track.AddComponent<Curve>();
		WayPointGenerator generator = track.AddComponent<WayPointGenerator>();
		generator.wayPointObject = new GameObject("WayPointPrefab", typeof(WayPoint));
		// Waypoints every 5 units along the curve: x 10, 15, 20, 25, each facing along +x.
		generator.distanceBetweenPoints = 5; generator.generate = true;
		Host.Frame();
		// collinear control points 10 apart: the spline runs from the second point to the fourth
		Assert.Equal(20f, curve.lengthTotal, 3);
		Assert.Equal(new[] { 10f, 15f, 20f, 25f }, generator.waypoints.Select(w => w.transform.position.x));
		Assert.True(generator.waypoints[0].transform.forward == Vector3.right);
		// the nearest of the 21 points one unit apart, and never one before the index given
		Assert.Equal(new[] { 5, 8 }, new[] { curve.GetAproximation(new Vector3(15.2f, 3, 0)), curve.GetAproximationFromCurrent(8, new Vector3(15.2f, 3, 0)) });
		GameObject rider = new GameObject("Rider");
		// Holding D for 30 frames moves the rider along the curve to x 13, three units past its
		// start.
		rider.AddComponent<CurveMovement>().go = track;
		Input.SetKey(KeyCode.D, true);
		Host.Frames(30);
		Assert.Equal(13f, rider.transform.position.x, 3);
	}
}
