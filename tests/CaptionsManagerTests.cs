/*
 * Checks that the static CaptionsManager calls reach the label of the TextCaptionsManager awakened
 * last. AwakenManager builds a display with a label child, fills the private label field and sends
 * Awake. A second manager awakened later takes over and leaves the first label's text as it was.
 */
using Dorlara;
using UnityEngine;
using Xunit;

public class CaptionsManagerTests {
	static TextMesh AwakenManager(string name) {
		GameObject display = new GameObject(name);
		TextMesh label = Host.Child(display, "label").AddComponent<TextMesh>();
		Host.SetField(display.AddComponent<TextCaptionsManager>(), "label", label);
		display.SendMessage("Awake");
		return label;
	}

	[Fact]
	public void CaptionsReachTheLabelOfTheLastAwakenedManager() {
		TextMesh first = AwakenManager("first");
		// Keys are start seconds: time 1.0 gives "hello", which starts at 0, and 3.0 gives "bye",
		// which starts at 2.
		CaptionsDataProvider.LoadCaptionsDataFromJson("en", "{\"intro\": {\"data\": {\"0\": \"hello\", \"2\": \"bye\"}}}");
		CaptionsDataProvider provider = CaptionsDataProvider.getDataProvider("intro");

		CaptionsManager.SetCaptionsDisplay(true);
		CaptionsManager.SetCaption(provider.GetCaptionsForTime(1.0f));
		Assert.Equal("hello", first.text);
		Assert.True(first.gameObject.activeSelf);
		CaptionsManager.SetCaption(provider.GetCaptionsForTime(3.0f));
		Assert.Equal("bye", first.text);
		Assert.True(CaptionsManager.CaptionsAreOn());

		CaptionsManager.SetCaptionsDisplay(false);
		Assert.False(first.gameObject.activeSelf);
		Assert.False(CaptionsManager.CaptionsAreOn());

		TextMesh second = AwakenManager("second");
		CaptionsManager.SetCaption(provider.GetCaptionsForTime(0.0f));
		Assert.Equal("hello", second.text);
		Assert.Equal("bye", first.text);
	}
}
