using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Devices;

namespace SomeVBFunctions.My {
    [GeneratedCode("MyTemplate", "10.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
    internal class MyApplication : ApplicationBase {
        [DebuggerNonUserCode]
        public MyApplication() {
        }
    }
}

namespace SomeVBFunctions.My {
    [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("MyTemplate", "10.0.0.0")]
    internal class MyComputer : Computer {
        [DebuggerHidden, EditorBrowsable(EditorBrowsableState.Never)]
        public MyComputer() {
        }
    }
}

#region "My.Resources Design Time Support Routine"
namespace SomeVBFunctions.My.Resources {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode, StandardModule, HideModuleName]
    internal sealed class Resources {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager manager = new ResourceManager("SomeVBFunctions.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
#endregion

namespace SomeVBFunctions.My {
    [DebuggerNonUserCode, HideModuleName, StandardModule]
    internal sealed class MySettingsProperty {
        [HelpKeyword("My.Settings")]
        internal static MySettings Settings {
            get {
                return MySettings.Default;
            }
        }
    }
}
