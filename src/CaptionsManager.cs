/*
 * Routes caption calls to one subclass instance: each Awake overwrites the static instance, and
 * the static SetCaptionsDisplay and SetCaption forward to it only when one exists. The enabled
 * flag is stored apart, so it updates even with no instance present.
 */
using System;
using UnityEngine;
using Dorlara;

public abstract class CaptionsManager : MonoBehaviour {
	protected static CaptionsManager instance;
	static bool captionsEnabled = false;

	protected void Awake() {
		instance = this;
	}

	/// <summary>
	/// Subclasses override this and SetCaptionData to show, hide and fill their own caption
	/// display; the base versions do nothing.
	/// </summary>
	public virtual void SetDisplay(bool show) {
		//To be overridden
	}

	public virtual void SetCaptionData(string text) {
		//To be overridden
	}

	private static CaptionsDataProvider getCaptionsData(String filename) {
		return CaptionsDataProvider.getDataProvider(filename);
	}

    public static void SetCaptionsDisplay(bool state) {
        if (instance != null) {
            instance.SetDisplay(state);
        }
        setCaptionsEnabled(state);
    }
	public static void setCaptionsEnabled(bool state) {
		captionsEnabled = state;
	}
	public static bool CaptionsAreOn() {
		return captionsEnabled;
	}
    public static void SetCaption(string text) {
        if (instance != null) {
            instance.SetCaptionData(text);
        }
    }
}
