// The engine's part: builds a small scene the way a level would hold it, sets the fields that the
// scene would have held, sends Awake, Update and OnDestroy, and prints what each component produced.
using System;
using System.Linq;
using System.Reflection;
using Dorlara;
using UnityEngine;

// The constructor adds the object to the scene list; parenting it lets child lookups and
// activeInHierarchy reach it.
static GameObject Child(GameObject parent, string name) {
	GameObject child = new GameObject(name);
	child.transform.parent = parent.transform;
	return child;
}

// Finds only non-public instance fields declared on the component's own class, so the name must
// match such a field, as a saved scene would fill it.
static void SetField(object component, string field, object value) {
	component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
}

// Captions from Resources/captions.json, shown on a TextMesh label.
CaptionsDataProvider.LoadCaptionsData("captions");
GameObject display = new GameObject("captions");
TextMesh label = Child(display, "label").AddComponent<TextMesh>();
// TextCaptionsManager shows captions through this label, so it must be set before Awake and before
// any caption call.
SetField(display.AddComponent<TextCaptionsManager>(), "label", label);
// The tests expect captions to reach the manager that was awakened last.
display.SendMessage("Awake");
CaptionsManager.SetCaptionsDisplay(true);
CaptionsDataProvider provider = CaptionsDataProvider.getDataProvider("intro");
foreach (float time in new float[] { 0.0f, 3.0f, 7.5f }) {
	CaptionsManager.SetCaption(provider.GetCaptionsForTime(time));
	// activeInHierarchy is true only while both the label and its parent display are active.
	Console.WriteLine($"caption at {time}s (shown: {label.gameObject.activeInHierarchy}): {label.text}");
}

// A model whose camera locators are paired with its background planes.
GameObject model = new GameObject("$lobby$");
// StartTheProcess is expected to turn (10, 30, 5) into (350, 210, 5), so these angles print
// changed in the same way.
Child(model, "loc_cam_Angle_A_1").transform.eulerAngles = new Vector3(10.0f, 30.0f, 0.0f);
Child(model, "loc_cam_Angle_B_1");
Child(model, "plane_Angle_A_1");
// The tests pair cameras with planes whose trailing number differs, so B_1 finds B_12.
Child(model, "plane_Angle_B_12");
Child(model, "loc_char_hero");
CameraAndPlaneCollector collector = model.AddComponent<CameraAndPlaneCollector>();
model.SendMessage("Awake");
collector.StartTheProcess();
// An unmatched camera would leave a null slot in Scenes; here each camera has a plane.
foreach (Dorlara.Scene scene in collector.Scenes) {
	Vector3 angles = scene.CameraPosition.camera.eulerAngles;
	Console.WriteLine($"scene: camera {scene.CameraPosition.camera.name} ({angles.x}, {angles.y}, {angles.z}), plane {scene.Plane.background.name}, model {scene.ModelName}");
}
Console.WriteLine($"locators: {string.Join(", ", collector.Locators.Select(locator => locator.name))}");
Console.WriteLine($"collector found by name: {CameraAndPlaneCollectorManager.GetReference("$lobby$") == collector}");

// With AllScenes unset, Awake is expected to gather the collectors on active objects.
CameraPlaneRoot root = new GameObject("scenes").AddComponent<CameraPlaneRoot>();
root.gameObject.SendMessage("Awake");
Console.WriteLine($"camera plane root gathered: {string.Join(", ", root.AllScenes.Select(scenes => scenes.name))}");

// Graphics for the running platform.
MGFXRoot graphics = new GameObject("graphics").AddComponent<MGFXRoot>();
GameObject desktop = Child(graphics.gameObject, "desktop"), mobile = Child(graphics.gameObject, "mobile");
SetField(graphics, "desktop", desktop);
SetField(graphics, "mobile", mobile);
SetField(graphics, "desktopExtra", new GameObject[] { Child(graphics.gameObject, "desktop shadows") });
graphics.gameObject.SendMessage("Awake");
// Application.platform starts as a desktop player, so GetPlatformMGFX is expected to give the
// desktop set.
Console.WriteLine($"graphics for {Application.platform}: {string.Join(", ", graphics.GetPlatformMGFX().Select(picked => picked.name))}");
// Awake is expected to hide every object of both sets.
Console.WriteLine($"all graphics start hidden: {Enumerable.Range(0, graphics.transform.childCount).All(i => !graphics.transform.GetChild(i).gameObject.activeSelf)}");

// An object following a camera locator.
GameObject target = new GameObject("loc_cam_target");
target.transform.position = new Vector3(1.0f, 2.0f, 3.0f);
target.transform.eulerAngles = new Vector3(10.0f, 30.0f, 5.0f);
ParentConstraint constraint = new GameObject("follower").AddComponent<ParentConstraint>();
constraint.target = target.transform;
constraint.locatorType = LocatorType.Camera;
// One Update copies the target. For a Camera locator the tests expect position (1, 2, 3) and
// rotation (350, 210, 5).
constraint.gameObject.SendMessage("Update");
Vector3 position = constraint.transform.position, rotation = constraint.transform.eulerAngles;
Console.WriteLine($"follower at ({position.x}, {position.y}, {position.z}), rotation ({rotation.x}, {rotation.y}, {rotation.z})");

// A timeline reference, found by name while it lives.
GameObject timeline = new GameObject("intro timeline");
timeline.AddComponent<TimelineReference>();
timeline.SendMessage("Awake");
Console.WriteLine($"timeline found by name: {TimelineReferenceManager.GetReference("intro timeline") != null}");
// Destroy casts to GameObject, so it takes the object, not the component. It sends OnDestroy,
// which is expected to unregister the name.
UnityEngine.Object.Destroy(timeline);
Console.WriteLine($"timeline found after Destroy: {TimelineReferenceManager.GetReference("intro timeline") != null}");
