/*
 * Registers the script and style bundles for the CadastroFormas pages and decides whether they are
 * optimized. RegisterBundles passes local=false, while Application_Start calls
 * RegisterBundlesControle directly with local=true. The local flag only changes the physical
 * source paths. The ~/bundles/CadastroFormas/... and ~/Content/CadastroFormas/css virtual paths
 * that views render stay the same in both modes.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Optimization;
using System.Configuration;

namespace Area.CadastroFormas
{
    public class BundleConfig
    {
        // For more information on Bundling, visit http://go.microsoft.com/fwlink/?LinkId=301862
        public static void RegisterBundles(BundleCollection bundles)
        {
            // Keeps local at its default of false, so every source path gets the extra
            // /CadastroFormas folder.
            BundleConfig.RegisterBundlesControle(bundles);
        }

        /// <summary>
        /// local chooses the folder layout: false reads from ~/Scripts/CadastroFormas and
        /// ~/Content/CadastroFormas, and true reads from ~/Scripts and ~/Content.
        /// </summary>
        public static void RegisterBundlesControle(BundleCollection bundles, bool local = false)
        {
            // The app setting key is looked up exactly as spelled here; a key spelled any other
            // way in configuration is not found, and optimizations stay off.
            string habilitarOtimizacao = System.Configuration.ConfigurationManager.AppSettings["habililitarOtimizacao"];
            // A missing, empty or blank value gives false. Otherwise Convert.ToBoolean accepts
            // true or false in any letter case, with surrounding spaces. Any other text, such as 1
            // or yes, throws FormatException and stops registration before any bundle is added.
            bool valorOtimizacao = !string.IsNullOrWhiteSpace(habilitarOtimizacao) ? Convert.ToBoolean(habilitarOtimizacao) : false;
            // EnableOptimizations is a process-wide static, so the last call wins. When it is
            // true, each bundle is served combined and minified at its virtual path; when it is
            // false, views get one tag per source file.
            BundleTable.EnableOptimizations = valorOtimizacao;

            // Example: for the mithril bundle, local=false gives
            // ~/Scripts/CadastroFormas/mithril.min.js and local=true gives
            // ~/Scripts/mithril.min.js.
            string urlAdicional = !local ? "/CadastroFormas" : "";
            // {version} matches whatever version number the file name carries, so replacing the
            // file with a newer one does not require editing this line.
            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/jquery").Include(
                        "~/Scripts" + urlAdicional + "/jquery-{version}.js",
                        "~/Scripts" + urlAdicional + "/jquery-1.7.min.js"));

            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/mithril").Include(
                 "~/Scripts" + urlAdicional + "/mithril.min.js"));

            // The trailing * takes every file in the folder whose name starts with
            // jquery.validate.
            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/jqueryval").Include(
                        "~/Scripts" + urlAdicional + "/jquery.validate*"));

            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/jsenvironment").Include(
                        "~/Scripts" + urlAdicional + "/env.js"));

            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/jqueryui").Include(
                        "~/Scripts" + urlAdicional + "/jquery-ui-{version}.js",
                        "~/Scripts" + urlAdicional + "/jquery-ui-1.9.2.custom.min.js"));

            // Use the development version of Modernizr to develop with and learn from. Then, when you're
            // ready for production, use the build tool at http://modernizr.com to pick only the tests you need.
            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/modernizr").Include(
                        "~/Scripts" + urlAdicional + "/modernizr-*"));

            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/bootstrap").Include(
                      "~/Scripts" + urlAdicional + "/bootstrap.js"));

            // Style files are listed in cascade order, so for rules of equal specificity the later
            // files, such as custom-slickgrid.css, override earlier ones like Site.css.
            var scssModules = new StyleBundle("~/Content/CadastroFormas/css").Include(
                      "~/Content" + urlAdicional + "/Site.css",
                      "~/Content" + urlAdicional + "/grid.css",
                      "~/Content" + urlAdicional + "/Geral.css",
                      "~/Content" + urlAdicional + "/jquery-ui-1.10.4.css",
                      "~/Content" + urlAdicional + "/spectrum.css",
                      "~/Content" + urlAdicional + "/bootstrap.css",
                      "~/Content" + urlAdicional + "/colorpicker.css",
                      "~/Content" + urlAdicional + "/formas.css",
                      "~/Content" + urlAdicional + "/custom-slickgrid.css");
            bundles.Add(scssModules);


            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/knockout").Include(
                     "~/Scripts" + urlAdicional + "/knockout-2.1.0",
                    "~/Scripts" + urlAdicional + "/knockout-2.1.0.debug.js",
                    "~/Scripts" + urlAdicional + "/knockout.mapping-latest.js",
                    "~/Scripts" + urlAdicional + "/knockout.mapping-latest.debug.js",
                    "~/Scripts" + urlAdicional + "/knockout-bootstrap.js"));

            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/start_formas").Include("~/Scripts" + urlAdicional + "/Formas/*.js", "~/Scripts" + urlAdicional + "/ViewModel.js"));
            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/Estrutura").Include("~/Scripts" + urlAdicional + "/Estrutura/*.js"));
            // dalnolia-maps.js is also in the Util bundle; a page that renders both bundles loads
            // it twice.
            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/prototipo").Include(
                    "~/Scripts" + urlAdicional + "/Util/dalnolia-maps.js",
                    "~/Scripts" + urlAdicional + "/prototipo/start.js"));
            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/Util").Include(
                     "~/Scripts" + urlAdicional + "/Util/koFile.js",
                    "~/Scripts" + urlAdicional + "/Util/gistfile1.js",
                    "~/Scripts" + urlAdicional + "/Util/dalnolia-maps.js",
                    "~/Scripts" + urlAdicional + "/Util/leaflet/leaflet.js",
                    "~/Scripts" + urlAdicional + "/Util/leaflet-gesture-handling.js",
                    "~/Scripts" + urlAdicional + "/Util/Path.Drag.js",
                    "~/Scripts" + urlAdicional + "/Util/Leaflet.Editable.js",
                    "~/Scripts" + urlAdicional + "/Util/leaflet.polylineDecorator.js",
                    "~/Scripts" + urlAdicional + "/Util/leaflet.markercluster.js",
                    "~/Scripts" + urlAdicional + "/Util/leaflet.markercluster-src.js",
                    "~/Scripts" + urlAdicional + "/Util/DistanciaGPS.js"));
            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/jquery_event").Include("~/Scripts" + urlAdicional + "/jquery.event.drag-2.2.js"));
            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/helpers").Include("~/Scripts" + urlAdicional + "/Comum/helpers.js"));

            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/slick").Include(
                   "~/Scripts" + urlAdicional + "/slick.grid.js",
                   "~/Scripts" + urlAdicional + "/slick.dataview.js",
                    "~/Scripts" + urlAdicional + "/slick.columnpicker.js"));

            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/Perspectivas").Include("~/Scripts" + urlAdicional + "/Perspectivas/*.js"));

            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/start").Include(
                         "~/Scripts" + urlAdicional + "/start.js",
                        "~/Scripts" + urlAdicional + "/ViewModel.js"));



            bundles.Add(new ScriptBundle("~/bundles/CadastroFormas/colorpicker").Include("~/Scripts" + urlAdicional + "/colorpicker.js"));
        }
    }
}
