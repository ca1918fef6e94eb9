/*
 * Each test opens the first product through Scene and moves the pointer with Scene.device, or sets
 * Input.touches and runs one Player frame. It then reads x, y and distance from the main camera's
 * TouchFollowRotation, which the orbit helper fetches on every call.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Orbit and zoom of TouchFollowRotation, on desktop and on phones.
/// </summary>
public class CameraTests
{
	static TouchFollowRotation orbit() { return Camera.main.GetComponent<TouchFollowRotation>(); }

	[Fact]
	public void RightDragOrbitsAndTheWheelZoomsOnDesktop()
	{
		Scene.openProduct(0);
		Scene.device("drag 10 -5");
		Assert.Equal(40, orbit().x, 3);
		Assert.Equal(20, orbit().y, 3);
		// The wait gives the camera frames to reach the new distance. The checks round the range
		// to one decimal and the yaw to whole degrees, where it matches the 40 of x.
		Scene.device("wheel -0.1", "wait 2");
		Assert.Equal(5, orbit().distance, 3);
		Vector3 target = Scene.model().transform.position + new Vector3(0, 1, 0);
		Assert.Equal(5, Vector3.Distance(Camera.main.transform.position, target), 1);
		Assert.Equal(40, Camera.main.transform.eulerAngles.y, 0);

		Scene.device("wheel 0.15");
		// A wheel step of 0.15 brings the camera 1.5 units in, from 5 to 3.5, which is still above
		// the lower limit of 3.
		Assert.Equal(3.5f, orbit().distance, 3);
	}

	[Fact]
	public void PitchIsClampedAndZoomStaysWithinItsLimits()
	{
		Scene.openProduct(0);
		Scene.device("drag 0 -100");
		Assert.Equal(30, orbit().y, 3);
		Scene.device("drag 0 100");
		Assert.Equal(1, orbit().y, 3);
		Scene.device("wheel 10");
		Assert.Equal(3, orbit().distance, 3);
		Scene.device("wheel -10");
		Assert.Equal(5, orbit().distance, 3);
	}

	[Fact]
	public void TheViewStaysStillWhileThePointerIsOverTheUI()
	{
		Scene.openProduct(0);
		UICamera.hoveredObject = Scene.find("FeatureBtn");
		Scene.device("drag 10 -5");
		UICamera.hoveredObject = null;
		Assert.Equal(0, orbit().x, 3);
	}

	[Fact]
	public void OneFingerOrbitsAndAPinchZoomsOnPhones()
	{
		Scene.openProduct(0, "--android");
		// Phones start pitched at 1, so the drag that gives 20 on desktop gives 21 here.
		Assert.Equal(1, orbit().y, 3);
		Scene.device("drag 10 -5");
		Assert.Equal(40, orbit().x, 3);
		Assert.Equal(21, orbit().y, 3);

		// Two touches 200 pixels apart zoom in to 4.9; bringing them to 100 apart on the next
		// frame returns the distance to 5.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(100, 100) }, new Touch { phase = TouchPhase.Moved, position = new Vector2(300, 100) } };
		Player.runFrame();
		Assert.Equal(4.9f, orbit().distance, 3);
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(150, 100) }, new Touch { phase = TouchPhase.Moved, position = new Vector2(250, 100) } };
		Player.runFrame();
		Assert.Equal(5, orbit().distance, 3);
	}
}
