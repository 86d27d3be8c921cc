/*
 * Declares a caption file that maps start times to indices and indices to text strings.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorlara
{
	public interface ICaptionsDataFile
	{
		string filename { get; set; }
		void AddStartTime(float starttime, int dataindex);
		void AddTextData(int dataindex, string textstring);
		IDictionary<float, int> starttimes { get; }
		IDictionary<int, string> textdata { get; }
	}
}
