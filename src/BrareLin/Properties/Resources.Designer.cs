using System.Drawing;

namespace BrareLin.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrareLin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static Bitmap Dravevio1 {
            get {
                object obj = ResourceManager.GetObject("Dravevio1", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Icon f1 {
            get {
                object obj = ResourceManager.GetObject("f1", resourceCulture);
                return ((Icon)(obj));
            }
        }
        
        internal static Bitmap f1_transparent {
            get {
                object obj = ResourceManager.GetObject("f1_transparent", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap BRAVIRIO {
            get {
                object obj = ResourceManager.GetObject("BRAVIRIO", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap BRAVIRIO_transparent {
            get {
                object obj = ResourceManager.GetObject("BRAVIRIO_transparent", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap BRAVIRIO2 {
            get {
                object obj = ResourceManager.GetObject("BRAVIRIO2", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap BRAVIRIO3 {
            get {
                object obj = ResourceManager.GetObject("BRAVIRIO3", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap BRAVIRIO4 {
            get {
                object obj = ResourceManager.GetObject("BRAVIRIO4", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap Hart1 {
            get {
                object obj = ResourceManager.GetObject("Hart1", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap Hart2 {
            get {
                object obj = ResourceManager.GetObject("Hart2", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
        
        internal static Bitmap mb2009logo {
            get {
                object obj = ResourceManager.GetObject("mb2009logo", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
    }
}
