using UnityEngine;

/// <summary>
/// Shows the captions on a TextMesh label.
/// </summary>
public class TextCaptionsManager : CaptionsManager {
	[SerializeField]
	TextMesh label;

	public override void SetDisplay(bool show) {
		label.gameObject.SetActive(show);
	}

	public override void SetCaptionData(string text) {
		label.text = text;
	}
}
