/*
 * Declares one caption entry: text, speaker, character, language, file name and data file.
 */
namespace Dorlara
{
	public interface ICaptionsData
	{
		string text { get; set; }
		string SpeakerName { get; set;}
		int characterid { get; set;}
		string languageID { get; set;}
		string filename { get; set;}
		ICaptionsDataFile DataFile { get; set; }
	}
}
