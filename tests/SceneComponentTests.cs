/*
 * Builds small hierarchies with Host, fills the fields a saved scene would hold and sends Awake or
 * Update through SendMessage, then checks what the collector, camera plane root, MGFX root, parent
 * constraint and timeline reference produce. Object.Destroy sends OnDestroy down the hierarchy, so
 * the registry checks can see a destroyed object drop out. The scene list is static and keeps
 * objects from earlier tests, so gathered sets are checked with Contains.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Dorlara;
using UnityEngine;
using Xunit;

public class SceneComponentTests {
	/// <summary>
	/// Unmatched cameras leave null slots in Scenes, so those slots are skipped before the camera
	/// is compared.
	/// </summary>
	static Dorlara.Scene SceneOf(CameraAndPlaneCollector collector, GameObject camera) {
		return Array.Find(collector.Scenes, scene => scene != null && scene.CameraPosition.camera == camera.transform);
	}

	[Fact]
	public void StartTheProcessPairsCamerasWithPlanes() {
		// The dollar signs are expected to be stripped, giving the model name "hero".
		GameObject model = new GameObject("$hero$");
		GameObject cameraA = Host.Child(model, "loc_cam_Angle_A_1");
		cameraA.transform.eulerAngles = new Vector3(10.0f, 30.0f, 5.0f);
		GameObject cameraB = Host.Child(model, "loc_cam_Angle_B_2");
		// C_1 has no C plane and the next camera has no number, so these two cameras leave the two
		// null slots.
		Host.Child(model, "loc_cam_Angle_C_1");
		Host.Child(model, "loc_cam_Angle_A");
		Host.Child(model, "plane_Angle_A_3");
		// There are two A planes, and camera A_1 is expected to pair with A_12, not A_3, so
		// trailing numbers need not match.
		GameObject planeA = Host.Child(model, "plane_Angle_A_12");
		GameObject planeB = Host.Child(model, "plane_Angle_B");
		CameraAndPlaneCollector collector = model.AddComponent<CameraAndPlaneCollector>();

		collector.StartTheProcess();

		Assert.Equal(4, collector.Scenes.Length);
		Assert.Equal(2, Array.FindAll(collector.Scenes, scene => scene == null).Length);
		Assert.Same(planeA, SceneOf(collector, cameraA).Plane.background);
		Assert.Same(planeB, SceneOf(collector, cameraB).Plane.background);
		Assert.Equal("hero", SceneOf(collector, cameraA).ModelName);
		// StartTheProcess is expected to change the camera's angles: 10 becomes 350, 30 becomes
		// 210 and 5 stays.
		Assert.Equal(new Vector3(350.0f, 210.0f, 5.0f), cameraA.transform.eulerAngles);
	}

	[Fact]
	public void CollectorAwakeRegistersRebuildsScenesAndFindsLocators() {
		GameObject root = new GameObject("collector");
		GameObject model = Host.Child(root, "model");
		GameObject hidden = Host.Child(model, "group");
		hidden.SetActive(false);
		GameObject camera = Host.Child(hidden, "loc_cam_Angle_A_1");
		GameObject plane = Host.Child(model, "plane_Angle_A_1");
		GameObject locator = Host.Child(root, "loc_char_hero");
		Host.Child(model, "loc_char_deep");
		// Built without running its constructor. Its metaData, angle A and number 1, should find
		// loc_cam_Angle_A_1 even under the inactive group.
		CameraImporter cameraImporter = (CameraImporter)RuntimeHelpers.GetUninitializedObject(typeof(CameraImporter));
		cameraImporter.metaData = new string[] { "A", "1" };
		CameraAndPlaneCollector collector = root.AddComponent<CameraAndPlaneCollector>();
		collector.Model = model;
		// Awake rebuilds these preset scenes: it looks up the camera and plane again and takes
		// ModelName from the collector's object, "collector", not from "model".
		collector.Scenes = new Dorlara.Scene[] {
			new Dorlara.Scene(new BackgroundImporter(null, new string[] { "A", "1" }), cameraImporter, string.Empty)
		};

		root.SendMessage("Awake");

		Assert.Same(camera.transform, cameraImporter.camera);
		Assert.Same(plane, collector.Scenes[0].Plane.background);
		Assert.Equal("collector", collector.Scenes[0].ModelName);
		// Only the loc_char_ child directly under the collector's object counts; loc_char_deep
		// under the model is left out.
		Assert.Equal(new Transform[] { locator.transform }, collector.Locators);
		Assert.Same(collector, CameraAndPlaneCollectorManager.GetReference("collector"));
		Assert.Contains(collector, CameraAndPlaneCollectorManager.GetReferences());

		// Destroying the root sends OnDestroy to the collector, which is expected to remove it
		// from the registry.
		UnityEngine.Object.Destroy(root);
		Assert.Null(CameraAndPlaneCollectorManager.GetReference("collector"));
	}

	[Fact]
	public void CameraPlaneRootGathersActiveCollectorsOrDropsEmptySlots() {
		CameraAndPlaneCollector active = new GameObject("active").AddComponent<CameraAndPlaneCollector>();
		GameObject inactive = new GameObject("inactive");
		inactive.SetActive(false);
		CameraAndPlaneCollector hidden = inactive.AddComponent<CameraAndPlaneCollector>();
		CameraPlaneRoot gathering = new GameObject("gathering").AddComponent<CameraPlaneRoot>();
		CameraPlaneRoot assigned = new GameObject("assigned").AddComponent<CameraPlaneRoot>();
		// Assigned slots are expected to lose their nulls while the collector on an inactive
		// object stays. The gathering root has nothing assigned, so it finds only collectors
		// active in the hierarchy.
		assigned.AllScenes = new CameraAndPlaneCollector[] { null, hidden, null };

		gathering.gameObject.SendMessage("Awake");
		assigned.gameObject.SendMessage("Awake");

		Assert.Contains(active, gathering.AllScenes);
		Assert.DoesNotContain(hidden, gathering.AllScenes);
		Assert.Equal(new CameraAndPlaneCollector[] { hidden }, assigned.AllScenes);
	}

	[Fact]
	public void MGFXRootHidesItsObjectsAndPicksThePlatformSet() {
		GameObject mobile = new GameObject("mobile"), mobileExtra = new GameObject("mobile extra");
		GameObject desktop = new GameObject("desktop"), desktopExtra = new GameObject("desktop extra");
		// Each call makes a new root over the same four objects, so every Awake hides all of them
		// again.
		Func<MGFXRoot> awakenRoot = () => {
			MGFXRoot root = new GameObject("gfx").AddComponent<MGFXRoot>();
			Host.SetField(root, "mobile", mobile);
			Host.SetField(root, "desktop", desktop);
			Host.SetField(root, "mobileExtra", new GameObject[] { mobileExtra });
			Host.SetField(root, "desktopExtra", new GameObject[] { desktopExtra });
			root.gameObject.SendMessage("Awake");
			return root;
		};
		RuntimePlatform platform = Application.platform;
		try {
			Application.platform = RuntimePlatform.Android;
			MGFXRoot onMobile = awakenRoot();
			Assert.Equal(new GameObject[] { mobile, mobileExtra }, onMobile.GetPlatformMGFX());
			Assert.False(mobile.activeSelf || mobileExtra.activeSelf || desktop.activeSelf || desktopExtra.activeSelf);
			Assert.Contains(onMobile, MGFXRoot.GetAllMGFXRoots());

			Application.platform = RuntimePlatform.LinuxPlayer;
			Assert.Equal(new GameObject[] { desktop, desktopExtra }, awakenRoot().GetPlatformMGFX());

			// In the editor, editorOverride is expected to win over the platform, so on
			// LinuxPlayer it still picks the mobile set. It is set after Awake.
			Application.isEditor = true;
			MGFXRoot inEditor = awakenRoot();
			// MGFXType is a non-public nested enum, so its Mobile value is built by reflection.
			Type overrideType = typeof(MGFXRoot).GetNestedType("MGFXType", BindingFlags.NonPublic);
			Host.SetField(inEditor, "editorOverride", Enum.Parse(overrideType, "Mobile"));
			Assert.Equal(new GameObject[] { mobile, mobileExtra }, inEditor.GetPlatformMGFX());

			UnityEngine.Object.Destroy(onMobile.gameObject);
			Assert.DoesNotContain(onMobile, MGFXRoot.GetAllMGFXRoots());
		} finally {
			Application.platform = platform;
			Application.isEditor = false;
		}
	}

	[Fact]
	public void ParentConstraintFollowsTheTargetPerLocatorType() {
		GameObject target = new GameObject("target");
		target.transform.position = new Vector3(1.0f, 2.0f, 3.0f);
		target.transform.eulerAngles = new Vector3(10.0f, 30.0f, 5.0f);
		Func<LocatorType, Transform> follow = type => {
			ParentConstraint constraint = new GameObject("follower").AddComponent<ParentConstraint>();
			constraint.target = target.transform;
			constraint.locatorType = type;
			constraint.gameObject.SendMessage("Update");
			return constraint.transform;
		};

		Transform camera = follow(LocatorType.Camera);
		Assert.Equal(target.transform.position, camera.position);
		Assert.Equal(new Vector3(350.0f, 210.0f, 5.0f), camera.eulerAngles);
		// For an Other locator only the y angle is expected to follow, giving (0, 30, 0).
		Assert.Equal(new Vector3(0.0f, 30.0f, 0.0f), follow(LocatorType.Other).eulerAngles);
		// With None the angles are expected to be copied unchanged.
		Assert.Equal(new Vector3(10.0f, 30.0f, 5.0f), follow(LocatorType.None).eulerAngles);
	}

	[Fact]
	public void TimelineReferenceIsRegisteredWhileItLives() {
		GameObject timeline = new GameObject("timeline");
		TimelineReference reference = timeline.AddComponent<TimelineReference>();

		timeline.SendMessage("Awake");
		Assert.Same(reference, TimelineReferenceManager.GetReference("timeline"));
		Assert.Contains(reference, TimelineReferenceManager.GetReferences());

		UnityEngine.Object.Destroy(timeline);
		Assert.Null(TimelineReferenceManager.GetReference("timeline"));
		Assert.DoesNotContain(reference, TimelineReferenceManager.GetReferences());
	}
}
