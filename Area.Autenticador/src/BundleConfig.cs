/*
 * Registers the area's script and style bundles in the shared BundleCollection, and turns ASP.NET
 * bundling optimization on or off from an app setting. Every bundle path is built from a folder
 * prefix that RegisterBundlesControle picks with its local flag. This lets one method serve both
 * the area's own subfolder layout and a flat layout.
 */
using System.Web;
using System.Web.Optimization;
using System;
using System.Configuration;

namespace Area.Autenticador {
	public class BundleConfig {
		// For more information on bundling, visit http://go.microsoft.com/fwlink/?LinkId=254725
		public static void RegisterBundles(BundleCollection bundles) {
			// Always registers with the /Autenticador subfolder; only a direct call to
			// RegisterBundlesControle with local true drops it.
			RegisterBundlesControle(bundles, false);
		}

		public static void RegisterBundlesControle(BundleCollection bundles, bool local = false) {
			string habilitarOtimizacao = ConfigurationManager.AppSettings["habililitarOtimizacao"];

			// A missing or blank setting leaves optimizations off, so each file is served
			// separately. Otherwise Convert.ToBoolean reads it, which accepts true or false in any
			// letter case and throws FormatException on other text.
			BundleTable.EnableOptimizations = !string.IsNullOrWhiteSpace(habilitarOtimizacao) ? Convert.ToBoolean(habilitarOtimizacao) : false;

			const string cDIRETORIO = "/Autenticador";

			// With local false, "~/Scripts" + diretorio + "/ViewModel.js" gives
			// ~/Scripts/Autenticador/ViewModel.js; with local true it gives
			// ~/Scripts/ViewModel.js.
			var diretorio = local ? "" : cDIRETORIO;

			// The *.js wildcard takes every script in the Autenticador scripts folder.
			bundles.Add(new ScriptBundle("~/bundles/Autenticador/start_autenticador")
							.Include(
								"~/Scripts" + diretorio + "/Autenticador/*.js",
								"~/Scripts" + diretorio + "/start_autenticador.js",
								"~/Scripts" + diretorio + "/ViewModel.js"
							)
				);

			bundles.Add(new ScriptBundle("~/bundles/Autenticador/jsenvironment")
					   .Include("~/Scripts" + diretorio + "/env.js")
			);

			// These paths, like jquery.bonsai.js in the util bundle, point at the Autenticador
			// folder whatever local is.
			bundles.Add(new ScriptBundle("~/bundles/Autenticador/AddVinculo")
						.Include(
							"~/Scripts/Autenticador/AddVinculo.js",
							"~/Scripts/Autenticador/jquery-2.1.0.min.js",
							"~/Scripts/Autenticador/jquery-ui-1.10.4.min.js"
						)
			);

			bundles.Add(new ScriptBundle("~/bundles/Autenticador/knockout")
						   .Include(
			   "~/Scripts" + diretorio + "/knockout-2.1.0.js",
			   "~/Scripts" + diretorio + "/knockout.mapping-latest.js",
			   "~/Scripts" + diretorio + "/knockout-bootstrap.js"));

			// The debug copies, under a path of their own so that they do not replace the bundle above.
			bundles.Add(new ScriptBundle("~/bundles/Autenticador/knockoutdebug")
					   .Include(
						"~/Scripts" + diretorio + "/knockout-2.1.0.js",
						"~/Scripts/Autenticador/knockout-2.1.0.debug.js",
						"~/Scripts" + diretorio + "/knockout.mapping-latest.js",
						"~/Scripts/Autenticador/knockout.mapping-latest.debug.js",
						"~/Scripts" + diretorio + "/knockout-bootstrap.js"));

			// {version} lets the bundle match a versioned file name such as jquery-ui-1.10.4.js
			// without naming the version.
			bundles.Add(new ScriptBundle("~/bundles/Autenticador/jqueryui")
						.Include("~/Scripts" + diretorio + "/jquery-ui-{version}.js"));

			bundles.Add(new ScriptBundle("~/bundles/Autenticador/jquery")
						.Include("~/Scripts" + diretorio + "/jquery-{version}.js"));

			bundles.Add(new ScriptBundle("~/bundles/Autenticador/bootstrap").Include("~/Scripts" + diretorio + "/bootstrap.js"));

			bundles.Add(new StyleBundle("~/Content/Autenticador/bonsai").Include(
				"~/Content" + diretorio + "/jquery.bonsai.css"));

			bundles.Add(new StyleBundle("~/Content/Autenticador/autenticador").Include(
				"~/Content" + diretorio + "/autenticador.css"));

			bundles.Add(new StyleBundle("~/Content/Autenticador/bootstrap").Include(
				"~/Content" + diretorio + "/bootstrap.css"));

			bundles.Add(new ScriptBundle("~/bundles/Autenticador/util")
						.Include(
							"~/Scripts" + diretorio + "/kmetro.js",
							"~/Scripts/Autenticador/jquery.bonsai.js",
							"~/Scripts" + diretorio + "/jquery.qubit.js"
						)
			);

			bundles.Add(new ScriptBundle("~/bundles/Autenticador/Perspectivas")
							.Include("~/Scripts" + diretorio + "/Perspectivas/*.js")
				);
		}
	}
}
