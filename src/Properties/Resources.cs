/*
 * Gives typed access to the assembly's embedded resource set named
 * Kingdee.BOS.FormDesigner.Properties.Resources. It exposes two bitmaps through one lazily created
 * ResourceManager and an optional culture override.
 */
namespace Kingdee.BOS.FormDesigner.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        /// Created on first access and cached in resourceMan, so later calls reuse the same
        /// manager.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Kingdee.BOS.FormDesigner.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Passed to every lookup below. While it stays null, the ResourceManager falls back to the
        /// current thread's UI culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Looked up again on each access rather than cached. GetObject returns null for a missing
        /// name, and the cast passes that null through.
        /// </summary>
        internal static System.Drawing.Bitmap DragCopy {
            get {
                object obj = ResourceManager.GetObject("DragCopy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DragHandle {
            get {
                object obj = ResourceManager.GetObject("DragHandle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
