using System.Configuration;

namespace SomeVBFunctions.My {
    // The library's settings class; it holds no setting.
    internal sealed partial class MySettings : ApplicationSettingsBase {
        private static MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
