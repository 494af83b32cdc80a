/*
 * Makes speech bubbles on a freshly loaded level and checks the GUI lines they draw, how they
 * follow a host, and how they fade out and are destroyed. The expected screen points come from the
 * stub camera at the origin, where x is 960 plus d.x·1080/d.z.
 */
using UnityEngine;
using Xunit;

public class LocalMessageTests
{
	[Fact]
	public void BubbleOnAHostIsDrawnAtItsScreenPoint()
	{
		Program.Load();
		GameObject thing = new GameObject("Thing");
		thing.transform.position = new Vector3(100, -240, 1080);
		// A host at 100,-240,1080 projects to x = 960 + 100·1080/1080 = 1060, the arrow's left
		// edge. The label starts 128 to the right of it, at 1188.
		LocalMessage.Make(thing.transform, "Hi", HintIcon.RMB, "CONTINUE");
		Program.Run(0.05f);
		// After one frame the bubble is drawn fully transparent. After 12 frames in all it is
		// opaque.
		Assert.Contains("Label 1188,632 256x52 \"Hi\" a=0", Host.drawn);
		Program.Run(0.55f);
		Assert.Contains("Texture 1060,652 128x128 \"arrow\" a=1", Host.drawn);
		Assert.Contains("Label 1188,632 256x52 \"Hi\" a=1", Host.drawn);
		Assert.Contains("Texture 1412,636 32x32 \"iconRMB\" a=1", Host.drawn);
		Assert.Contains("Label 1188,636 256x32 \"CONTINUE\" a=1", Host.drawn);
	}

	[Fact]
	public void FollowsItsHostWithTheOffset()
	{
		Program.Load();
		GameObject thing = new GameObject("Thing");
		LocalMessage bubble = LocalMessage.Make(thing.transform, new Vector3(0, 2, 0), "Hi");
		Program.Run(0.05f);
		thing.transform.position = new Vector3(5, 0, 10);
		// No frame runs between the move and this read, so the result can only come from the
		// parent chain that Transform.position adds up.
		Assert.Equal(new Vector3(5, 2, 10), bubble.transform.position);
	}

	[Fact]
	public void KillFadesThenDestroysOnScaledTime()
	{
		Program.Load();
		LocalMessage bubble = LocalMessage.Make(new Vector3(0, 0, 10), "Bye");
		Program.Run(0.6f);
		bubble.Kill(1);
		Program.Run(1.25f);
		Host.Press(KeyCode.Escape);
		// The Escape press pauses the game, and the pause test expects timeScale to be 0 then, so
		// the fade stalls and the alpha stays a fraction.
		Program.Run(3);
		Assert.Contains(Host.drawn, line => line.StartsWith("Label 1088,408 256x20 \"Bye\" a=0."));
		Host.Press(KeyCode.Escape);
		Program.Run(0.5f);
		Assert.Contains("Label 1088,408 256x20 \"Bye\" a=0", Host.drawn);
		Program.Run(0.5f);
		// This uses Object's implicit bool, which turns false once Host.Kill marks the bubble
		// destroyed.
		Assert.False(bubble);
		Assert.DoesNotContain(Host.drawn, line => line.Contains("Bye"));
	}

	[Fact]
	public void NothingIsDrawnBehindTheCamera()
	{
		Program.Load();
		LocalMessage.Make(new Vector3(0, 0, -10), "Behind");
		Program.Run(0.6f);
		// At z = -10, d.z is negative, and the test expects no line to be drawn.
		Assert.DoesNotContain(Host.drawn, line => line.Contains("Behind"));
	}
}
