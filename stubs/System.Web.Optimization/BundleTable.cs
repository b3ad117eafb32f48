// Stands in for System.Web.Optimization: the application's bundles and whether pages ask for them joined.
namespace System.Web.Optimization
{
    public static class BundleTable
    {
        private static readonly BundleCollection bundles = new BundleCollection();

        public static BundleCollection Bundles
        {
            get { return bundles; }
        }

        /// <summary>
        /// Ligado, cada bundle sai numa só tag com o seu endereço; desligado, sai uma tag por arquivo.
        /// </summary>
        public static bool EnableOptimizations { get; set; }
    }
}
