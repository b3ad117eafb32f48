/*
 * Registers the Controle area's script and style bundles and sets BundleTable.EnableOptimizations
 * from the habililitarOtimizacao app setting. RegisterBundles uses the /Controle subfolders under
 * ~/Scripts and ~/Content. Calling RegisterBundlesControle with local true, as Global.asax does,
 * reads those folders directly. The bundle virtual paths such as ~/bundles/Controle/jquery stay
 * the same either way.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Optimization;

namespace Area.Controle
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            BundleConfig.RegisterBundlesControle(bundles);
        }

        public static void RegisterBundlesControle(BundleCollection bundles, bool local = false)
        {
            var habilitarOtimizacao = ConfigurationManager.AppSettings["habililitarOtimizacao"];
            // A missing or blank setting leaves optimizations off. Otherwise Convert.ToBoolean
            // parses the value: it accepts true or false in any letter case and throws
            // FormatException at startup on any other text.
            BundleTable.EnableOptimizations = !String.IsNullOrWhiteSpace(habilitarOtimizacao) ? Convert.ToBoolean(habilitarOtimizacao) : false;

            // With local false, "~/Scripts" + "/Controle" + "/env.js" gives
            // ~/Scripts/Controle/env.js; with local true it gives ~/Scripts/env.js.
            string sufixLocal = !local ? @"/Controle" : "";

            bundles.Add(new ScriptBundle("~/bundles/Controle/jquery").Include(
                  "~/Scripts" + sufixLocal + "/jquery-1.7.2.min.js",
                  "~/Scripts" + sufixLocal + "/jquery-ui.min.js",
                  "~/Scripts" + sufixLocal + "/jquery.event.drag-2.2.js"));

            bundles.Add(new ScriptBundle("~/bundles/Controle/jsenvironment").Include(
                "~/Scripts" + sufixLocal + "/env.js"));

            bundles.Add(new StyleBundle("~/Content/Controle/css").Include(
                      "~/Content" + sufixLocal + "/normalize.css",
                      "~/Content" + sufixLocal + "/reset.css",
                      "~/Content" + sufixLocal + "/jquery-ui.css",
                      "~/Content" + sufixLocal + "/jquery-ui.structure.css",
                      "~/Content" + sufixLocal + "/styleguide.css",
                      "~/Content" + sufixLocal + "/flexslider.css",
                      "~/Content" + sufixLocal + "/galeria.css",
                      "~/Content" + sufixLocal + "/filtro-dds.css",
                      "~/Content" + sufixLocal + "/icomoon.css",
                      "~/Content" + sufixLocal + "/site.css"));

            // The *.js wildcards take every script in the Filtro and Configuracao folders, so a
            // file added there joins this bundle without a code change.
            bundles.Add(new ScriptBundle("~/bundles/Controle/start_Controle").Include(
                     "~/Scripts" + sufixLocal + "/filtro-dds.js",
                     "~/Scripts" + sufixLocal + "/Filtro/*.js",
                     "~/Scripts" + sufixLocal + "/Configuracao/*.js",
                     "~/Scripts" + sufixLocal + "/flexslider.js",
                     "~/Scripts" + sufixLocal + "/functions.js"));

            bundles.Add(new ScriptBundle("~/bundles/Controle/knockout").Include(
                     "~/Scripts" + sufixLocal + "/knockout-2.1.0.js",
                     "~/Scripts" + sufixLocal + "/knockout.mapping-latest.js",
                     "~/Scripts" + sufixLocal + "/knockout-bootstrap.js"));

            bundles.Add(new ScriptBundle("~/bundles/Controle/ConfiguracoesPerspectiva").Include(
                     "~/Scripts" + sufixLocal + "/Perspectivas/ConfiguracoesPerspectiva.js",
                     "~/Scripts" + sufixLocal + "/ViewModel.js"));
        }
    }
}
