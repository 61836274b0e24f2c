namespace MultiVirtualDesktop.Properties
{
    /// <summary>
    /// Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("MultiVirtualDesktop.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Cerca una risorsa localizzata di tipo System.Drawing.Icon simile a (Icona).
        /// </summary>
        internal static System.Drawing.Icon mvdesk
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("mvdesk"); }
        }
    }
}
