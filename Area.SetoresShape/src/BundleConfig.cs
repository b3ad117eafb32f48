/*
 * Registers the area's script and style bundles with ASP.NET optimization. RegisterBundles is the
 * plain entry point and hands off to RegisterBundlesControle with local left false, while
 * application start-up calls RegisterBundlesControle directly with local true. The local flag
 * changes only the physical folder prefix of each include path. Bundle virtual paths stay the same
 * in both cases, so views use the same bundle URLs. An appSettings flag decides whether bundles
 * are combined and minified.
 */
using System;
using System.Configuration;
using System.Web.Optimization;

namespace Area.SetoresShape
{
    public class BundleConfig
    {
        /// <summary>
        /// Keeps the /SetoresShape folder prefix because local stays false.
        /// </summary>
        public static void RegisterBundles(BundleCollection bundles)
        {
            RegisterBundlesControle(bundles);
        }

        public static void RegisterBundlesControle(BundleCollection bundles, bool local = false)
        {
            // The key is read exactly as spelled. A missing or blank value leaves optimizations
            // off. A non-blank value must be text Convert.ToBoolean accepts, such as "true" or
            // "False"; anything else makes it throw a FormatException.
            var otimizacao = ConfigurationManager.AppSettings["habililitarOtimizacao"];

            // BundleTable.EnableOptimizations is a process-wide static, so the last call to this
            // method decides it for every bundle.
            BundleTable.EnableOptimizations = (!string.IsNullOrWhiteSpace(otimizacao)) ? Convert.ToBoolean(otimizacao) : false;

            // With local false, env.js is taken from ~/Scripts/SetoresShape/env.js; with local
            // true it comes from ~/Scripts/env.js. The ~/Content paths follow the same rule.
            var root = !local ? "/SetoresShape" : "";

            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/jquery")
                        .Include("~/Scripts" + root + "/jquery-1.7.js", "~/Scripts" + root + "/jquery.event.drag.js"));

            // {version} matches the jquery-ui file whose name carries a version number, so
            // swapping that file for another version needs no edit here.
            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/jqueryui")
                        .Include("~/Scripts" + root + "/jquery-ui-{version}.js"));

            // The trailing * includes every file in the folder whose name starts with modernizr-.
            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/modernizr")
                        .Include("~/Scripts" + root + "/modernizr-*"));

            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/jsenvironment")
                        .Include("~/Scripts" + root + "/env.js"));

            // Files are emitted in the listed order, so slick.core.js has to stay ahead of the
            // grid, data view and plugin scripts that build on it.
            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/slickgrid")
                        .Include(
                            "~/Scripts" + root + "/Grid/slick.core.js",
                            "~/Scripts" + root + "/Grid/slick.grid.js",
                            "~/Scripts" + root + "/Grid/slick.dataview.js",
                            "~/Scripts" + root + "/Grid/slick.formatters.js",
                            "~/Scripts" + root + "/Grid/slick.editors.js",
                            "~/Scripts" + root + "/Grid/controls/slick.columnpicker.js",
                            "~/Scripts" + root + "/Grid/plugins/slick.rowselectionmodel.js",
                            "~/Scripts" + root + "/Grid/controls/slick.columnpicker.js",
                            "~/Scripts" + root + "/Grid/GridDalnolia.js",
                            "~/Scripts" + root + "/Grid/plugins/slick.headerbuttons.js"
                            ));
            // At equal specificity a later stylesheet overrides an earlier one, so site.css,
            // listed last, has the final say.
            bundles.Add(new StyleBundle("~/Content/SetoresShape/css")
                        .Include("~/Content" + root + "/jquery-ui.min.css",
                                 "~/Content" + root + "/jquery-ui.structure.min.css",
                                 "~/Content" + root + "/slick.grid.css",
                                 "~/Content" + root + "/slick.grid.custom.css",
                                 "~/Content" + root + "/colorpicker.css",
                                 "~/Content" + root + "/filtro-dds.css",
                                 "~/Content" + root + "/icomoon.css",
                                 "~/Content" + root + "/normalize.css",
                                 "~/Content" + root + "/site.css"));
            // Page bundle for the main view. The Filtro and SetoresShape folders are pulled in by
            // wildcard, ahead of the shared scripts.
            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/start_Setores")
                              .Include(
                              "~/Scripts" + root + "/Filtro/*.js",
                              "~/Scripts" + root + "/SetoresShape/*.js",
                              "~/Scripts" + root + "/ViewModel.js",
                              "~/Scripts" + root + "/functions.js",
                              "~/Scripts" + root + "/setores.functions.js",
                              "~/Scripts" + root + "/functions.js",
                              "~/Scripts" + root + "/filtro-dds.js",
                              "~/Scripts" + root + "/colorpicker.js"));
            // Same shared scripts as start_Setores, but the SetoresShapeDetalhes folder takes the
            // place of Filtro.
            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/start_Detalhes")
                              .Include(
                              "~/Scripts" + root + "/SetoresShapeDetalhes/*.js",
                              "~/Scripts" + root + "/SetoresShape/*.js",
                              "~/Scripts" + root + "/ViewModel.js",
                              "~/Scripts" + root + "/functions.js",
                              "~/Scripts" + root + "/setores.functions.js",
                              "~/Scripts" + root + "/functions.js",
                              "~/Scripts" + root + "/filtro-dds.js",
                              "~/Scripts" + root + "/colorpicker.js"));
            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/knockout")
                        .Include(
                        "~/Scripts" + root + "/knockout-2.1.0.js",
                        "~/Scripts" + root + "/knockout.mapping-latest.js",
                        "~/Scripts" + root + "/knockout-bootstrap.js"));
            // This bundle and PerspectivasDetalhes differ only in the perspective script placed
            // before the Estrutura folder and ViewModel.js.
            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/Perspectivas")
                              .Include(
                              "~/Scripts" + root + "/Perspectivas/SetoresShapePerspectiva.js",
                              "~/Scripts" + root + "/Estrutura/*.js",
                              "~/Scripts" + root + "/ViewModel.js"));
            bundles.Add(new ScriptBundle("~/bundles/SetoresShape/PerspectivasDetalhes")
                              .Include(
                              "~/Scripts" + root + "/Perspectivas/SetoresShapeDetalhesPerspectiva.js",
                              "~/Scripts" + root + "/Estrutura/*.js",
                              "~/Scripts" + root + "/ViewModel.js"));

            // This virtual path uses the Setores segment rather than SetoresShape, so views must
            // reference ~/bundles/Setores/SignalR.
            bundles.Add(new ScriptBundle("~/bundles/Setores/SignalR")
                        .Include("~/Scripts" + root + "/jquery.signalR-2.2.0.js"));
        }
    }
}
