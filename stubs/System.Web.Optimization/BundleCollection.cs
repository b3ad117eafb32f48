// Stands in for System.Web.Optimization: the bundles of the application, one for each virtual path.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Web.Optimization
{
    /// <summary>
    /// Um bundle adicionado com o caminho virtual de outro toma o lugar dele, de modo que registrar de novo não duplica.
    /// </summary>
    public class BundleCollection : IEnumerable<Bundle>
    {
        private readonly List<Bundle> bundles = new List<Bundle>();

        public void Add(Bundle bundle)
        {
            lock (bundles)
            {
                bundles.RemoveAll(b => string.Equals(b.Path, bundle.Path, StringComparison.OrdinalIgnoreCase));
                bundles.Add(bundle);
            }
        }

        public Bundle GetBundleFor(string bundleVirtualPath)
        {
            lock (bundles)
                return bundles.FirstOrDefault(b => string.Equals(b.Path, bundleVirtualPath, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator<Bundle> GetEnumerator()
        {
            lock (bundles)
                return bundles.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
