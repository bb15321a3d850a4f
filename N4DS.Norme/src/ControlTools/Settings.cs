/*
 * Holds one tool's settings, a path and a nullable inactive flag, as public properties that
 * XmlSerializer reads and writes.
 */
using System;

namespace N4DS.Norme.ControlTools
{
    [Serializable]
    public class Settings
    {
        /// <summary>
        /// Copies both backing fields into a new instance; sharing the path string is harmless
        /// because strings are immutable.
        /// </summary>
        public Settings Clone()
        {
            return new Settings {
                _Path = _Path,
                _Inactive = _Inactive
            };
        }
        private string _Path = null;
        public string Path
        {
            get
            {
                return _Path;
            }
            set
            {
                _Path = value;
            }
        }

        private bool? _Inactive;
        public bool? Inactive
        {
            get
            {
                return _Inactive;
            }
            set
            {
                _Inactive = value;
            }
        }
    }
}
