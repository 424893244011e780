namespace EvteNo.Droid {
    /// <summary>
    ///  Clase que almacena una referencia a cada recurso incluido en el directorio de recursos.
    ///  Esta clase ya no se escribe a mano.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource {
        
        public partial class Style {
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
    }
}
