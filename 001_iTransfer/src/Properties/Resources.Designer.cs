namespace iTransfer.Properties {
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("iTransfer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap folder {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("folder")));
            }
        }
        
        internal static global::System.Drawing.Bitmap Icon {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Icon")));
            }
        }
        
        internal static global::System.Drawing.Bitmap icon_email {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("icon_email")));
            }
        }
        
        internal static global::System.Drawing.Bitmap icon_github {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("icon_github")));
            }
        }
        
        internal static global::System.Drawing.Bitmap icon_twitter {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("icon_twitter")));
            }
        }
        
        internal static global::System.Drawing.Bitmap icon_website {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("icon_website")));
            }
        }
    }
}
