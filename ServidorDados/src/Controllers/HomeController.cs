/*
 * Serves the home page and a diagnostic page about the process-wide default MemoryCache. That page
 * reports the cache's memory limits, its entry count, and for each entry either the element count
 * of a list value or a fixed marker text.
 */
using System.Collections.Generic;
using System.Runtime.Caching;
using System.Web.Mvc;

namespace ServidorDados.Controllers
{
    public class HomeController : Controller
    {
        private MemoryCache _cache = null;

        public HomeController()
        {
            // MemoryCache.Default is one instance shared across the process, so the page sees
            // entries cached by any other code.
            _cache = MemoryCache.Default;
        }

        public ActionResult Index()
        {
            ViewBag.Title = "Home Page";

            return View();
        }

        public ActionResult CacheManager()
        {
            ViewBag.Cachelimite = _cache.CacheMemoryLimit;
            ViewBag.QuantidadeTotalRegistros = _cache.GetCount();
            ViewBag.PhysicalMemoryLimit = _cache.PhysicalMemoryLimit;
            ViewBag.ListaItens = new Dictionary<string, string>();
            // A value implementing IList is shown by its element count, so a list of 3 items
            // becomes "3"; any other value gets the marker text.
            foreach (KeyValuePair<string, object> item in _cache)
            {
                if (typeof(System.Collections.IList).IsAssignableFrom(item.Value.GetType()))
                    ViewBag.ListaItens.Add(item.Key, ((System.Collections.IList)item.Value).Count.ToString());
                else
                    ViewBag.ListaItens.Add(item.Key, "Diferente de lista");
            }

            return View();
        }
    }
}
