/*
 * Registers the area's script and style bundles with ASP.NET Web Optimization and uses an app
 * setting to decide whether bundles are served combined and minified. RegisterBundles passes local
 * false, which inserts an EditorRD folder into every source path. WebApiApplication passes true,
 * so files are read straight from ~/Scripts and ~/Content. Each page bundle lists ViewModel.js and
 * its perspective script ahead of a wildcard over that page's module folder.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Optimization;

namespace Area.EditorRD
{
    public class BundleConfig
    {

        /// <summary>
        /// Entry point that always uses the EditorRD subfolder layout, because it relies on the
        /// default local value of false.
        /// </summary>
        public static void RegisterBundles(BundleCollection bundles)
        {
            RegisterBundlesControle(bundles);
        }

        /// <summary>
        /// Adds every bundle to the given collection. The local flag changes only the source
        /// folders, never the bundle virtual paths, so views can reference the same
        /// ~/bundles/EditorRD/... names either way.
        /// </summary>
        public static void RegisterBundlesControle(BundleCollection bundles, bool local = false)
        {
            // The key is read exactly as it is spelled here, so the config entry must match it
            // letter for letter.
            var habilitarOtimizacao = ConfigurationManager.AppSettings["habililitarOtimizacao"];
            // A blank or missing setting leaves optimizations off, while a value such as "yes"
            // makes Convert.ToBoolean throw FormatException during startup.
            // BundleTable.EnableOptimizations is global, so this setting applies to every bundle
            // in the application.
            BundleTable.EnableOptimizations = !string.IsNullOrWhiteSpace(habilitarOtimizacao) ? Convert.ToBoolean(habilitarOtimizacao) : false;

            // Example: with local false, "~/Scripts" + localPath + "/env.js" becomes
            // ~/Scripts/EditorRD/env.js; with local true it becomes ~/Scripts/env.js.
            var localPath = !local ? "/EditorRD" : "";

            bundles.Add(new ScriptBundle("~/bundles/EditorRD/jquery").Include(
                           "~/Scripts" + localPath + "/jquery-2.1.3.js",
                           "~/Scripts" + localPath + "/jquery-ui-1.11.4.js",
                           "~/Scripts" + localPath + "/knockout-2.1.0.js",
                           "~/Scripts" + localPath + "/knockout.mapping-latest.js"
                        ));

            bundles.Add(new ScriptBundle("~/bundles/EditorRD/jsenvironment").Include(
                           "~/Scripts" + localPath + "/env.js",
                           "~/Scripts" + localPath + "/sentry-config.js"
                        ));

            bundles.Add(new ScriptBundle("~/bundles/EditorRD/slickgrid").Include(
                            "~/Scripts" + localPath + "/slickgrid/slick.core.js",
                            "~/Scripts" + localPath + "/slickgrid/slick.grid.js",
                            "~/Scripts" + localPath + "/slickgrid/slick.dataview.js",
                            "~/Scripts" + localPath + "/slickgrid/slick.formatters.js",
                            "~/Scripts" + localPath + "/slickgrid/controls/slick.columnpicker.js",
                            "~/Scripts" + localPath + "/slickgrid/controls/slick.pager.js"));

            // The wildcard matches any file whose name starts with modernizr-, so the version
            // suffix does not have to be named here.
            bundles.Add(new ScriptBundle("~/bundles/EditorRD/modernizr").Include(
                               "~/Scripts" + localPath + "/modernizr-*"
                            ));

            bundles.Add(new ScriptBundle("~/bundles/EditorRD/functions").Include(
                               "~/Scripts" + localPath + "/filtro-dds.js"
                            ));

            // Takes every .js file in the Filtro folder, so a file placed there joins this bundle
            // without any change to this list.
            bundles.Add(new ScriptBundle("~/bundles/EditorRD/filtro").Include(
                               "~/Scripts" + localPath + "/Filtro/*.js"
                            ));

            // ViewModel.js appears in each page bundle, so a page that renders two of these
            // bundles loads it twice.
            bundles.Add(new ScriptBundle("~/bundles/EditorRD/principal").Include(
                               "~/Scripts" + localPath + "/ViewModel.js",
                               "~/Scripts" + localPath + "/Perspectiva/PrincipalPerspectiva.js",
                               "~/Scripts" + localPath + "/principal/*.js"
                            ));

            bundles.Add(new ScriptBundle("~/bundles/EditorRD/edicaord").Include(
                               "~/Scripts" + localPath + "/ViewModel.js",
                               "~/Scripts" + localPath + "/Perspectiva/EdicaoRDPerspectiva.js",
                               "~/Scripts" + localPath + "/EdicaoRD/*.js"
                            ));


            bundles.Add(new ScriptBundle("~/bundles/EditorRD/configuracoesrd").Include(
                               "~/Scripts" + localPath + "/ViewModel.js",
                               "~/Scripts" + localPath + "/Perspectiva/ConfiguracoesPerspectiva.js",
                               "~/Scripts" + localPath + "/Configuracoes/*.js"
                            ));

            bundles.Add(new ScriptBundle("~/bundles/EditorRD/visualizacaord").Include(
                              "~/Scripts" + localPath + "/ViewModel.js",
                              "~/Scripts" + localPath + "/Perspectiva/VisualizacaoRDPerspectiva.js",
                              "~/Scripts" + localPath + "/Visualizacao/*.js"
                           ));


            bundles.Add(new ScriptBundle("~/bundles/EditorRD/cadastromodelord").Include(
                              "~/Scripts" + localPath + "/ViewModel.js",
                              "~/Scripts" + localPath + "/Perspectiva/CadastroModeloRDPerspectiva.js",
                              "~/Scripts" + localPath + "/CadastroModelo/*.js"
                           ));

            bundles.Add(new ScriptBundle("~/bundles/EditorRD/listagemmodelord").Include(
                              "~/Scripts" + localPath + "/ViewModel.js",
                              "~/Scripts" + localPath + "/Perspectiva/ListagemModeloRDPerspectiva.js",
                              "~/Scripts" + localPath + "/ListagemModelo/*.js"
                           ));


            // With local false, the bundle path mirrors the folder ~/Content/EditorRD/slickgrid.
            // Relative url() references inside these stylesheets therefore resolve to the same
            // place whether the files are bundled or not.
            bundles.Add(new StyleBundle("~/Content/EditorRD/slickgrid/css").Include(
                                "~/Content" + localPath + "/slickgrid/slick.grid.css",
                                "~/Content" + localPath + "/slickgrid/slick.columnpicker.css",
                                "~/Content" + localPath + "/slickgrid/slick.pager.css",
                                "~/Content" + localPath + "/slickgrid/slick.grid.custom.css"
                            ));

            // Order matters here: normalize and reset come first and site.css comes last, so site
            // rules override earlier rules of equal specificity.
            bundles.Add(new StyleBundle("~/Content/EditorRD/css").Include(
                               "~/Content" + localPath + "/normalize.css",
                               "~/Content" + localPath + "/reset.css",
                               "~/Content" + localPath + "/jquery-ui.css",
                               "~/Content" + localPath + "/jquery-ui.structure.css",
                               "~/Content" + localPath + "/filtro-dds.css",
                               "~/Content" + localPath + "/icomoon.css",
                               "~/Content" + localPath + "/site.css"
                         ));
        }

    }
}
