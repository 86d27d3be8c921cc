/*
 * Holds caption fields as a plain mutable record: text, speaker name, source filename, language
 * ID, a numeric character ID and the ICaptionsDataFile it belongs to. Each property reads and
 * writes its backing field directly with no checks, so null can be stored. The string fields start
 * empty and the character ID starts at zero.
 */
using System;

namespace Dorlara {
    public class CaptionsData : ICaptionsData {
        protected int _characterID;
        protected ICaptionsDataFile _dataFile;
        protected String _text = string.Empty;
        protected String _speakerName = string.Empty;
        protected string _languageID = string.Empty;
        protected string _filename = string.Empty;

        public CaptionsData() {
            
        }
        public String text {
            get {
                return _text;
            }
            set {
                _text = value;
            }
        }

        public String SpeakerName {
            get {
                return _speakerName;
            }
            set {
                _speakerName = value;
            }
        }

		public string filename {
			get {
				return _filename;
			}
			set {
				_filename = value;
			}
		}

        public int characterid {
            get {
                return _characterID;
            }
            set {
                _characterID = value;
            }
        }

        public ICaptionsDataFile DataFile {
            get {
                return _dataFile;
            }
            set {
                _dataFile = value;
            }
        }
		
		public string languageID {
			get {
				return _languageID;
			}
			set {
				_languageID = value;
			}
		}
    }
}
