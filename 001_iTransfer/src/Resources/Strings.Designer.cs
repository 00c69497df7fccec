namespace iTransfer.Resources {
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("iTransfer.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
