/*
 * Stores one captions file as two maps: start time to caption index, and caption index to text.
 * Adding an existing key overwrites its value. The getters return the live dictionaries, so any
 * change a caller makes to them changes this object.
 */
using System.Collections.Generic;

namespace Dorlara {
    public class CaptionsDataFile : ICaptionsDataFile {
        protected string _filename = string.Empty;
        protected IDictionary<float, int> _starttimes = new Dictionary<float, int>();
        protected IDictionary<int, string> _textdata = new Dictionary<int, string>();

        public void AddStartTime(float starttime, int dataindex) {
            _starttimes[starttime] = dataindex;
        }
        public void AddTextData(int dataindex, string text) {
			_textdata[dataindex] = text;
		}

        public string filename {
            get {
                return _filename;
            }
            set {
                _filename = value;
            }
        }
        public IDictionary<float, int> starttimes {
            get {
                return _starttimes;
            }
        }
        public IDictionary<int, string> textdata {
            get {
                return _textdata;
            }
        }

    }
}
