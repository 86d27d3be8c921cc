/*
 * Declares a source of caption start times and caption text by time.
 */
using System.Collections;
using System.Collections.Generic;

namespace SELRIREX.api
{
	public interface ICaptionsDataProvider
	{
		IDictionary<float, int> StartTimes { get; }
		string GetCaptionsForTime(float time);
	}
}
