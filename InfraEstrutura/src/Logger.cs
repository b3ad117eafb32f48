/*
 * Sends exceptions to Sentry and Application Insights when that is enabled, then to Elmah, and
 * falls back to the Windows Event Log when that path throws. Info messages go to Elmah and
 * warnings go to the Event Log. The static methods carry MethodImplOptions.Synchronized, so they
 * serialize on the Logger type, and nested calls such as Info to InfoLog re-enter the same lock.
 * The instance methods only forward to the static ones, and the constructor sets the static Sentry
 * settings that Error reads.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;
using InfraEstrutura.ElmahLog;
using InfraEstrutura.Geral;
using Elmah;
using Microsoft.ApplicationInsights;
using SharpRaven;
using SharpRaven.Data;

namespace InfraEstrutura
{
	public class Logger : ILogger
	{
		public Logger()
		{
			Boolean b;
			// TryParse leaves b false when the setting is missing or not a boolean. Both values go
			// into static fields, so they apply to every Error call, and until a Logger is built
			// Sentry and Application Insights are skipped.
			Boolean.TryParse(ConfigurationManager.AppSettings["GenerateLogSentryAndMI"], out b);

			sentry = ConfigurationManager.AppSettings["SentryConfiguration"];

			_generateLogSentryAndMI = b;
		}


		/// <summary>
		/// These flags default to false, so Info writes nothing until some code sets them.
		/// </summary>
		public static bool LogarInfoEventos { get; set; }

		public static bool LogarInfoGeral { get; set; }

		public static bool LogarPerformance { get; set; }

		static string sentry = "";


		static Boolean _generateLogSentryAndMI = false;


		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void Error(System.Exception exception)
		{
			try
			{
				// Convert.ToBoolean returns false for a missing setting but throws on text that is
				// not a boolean, which sends the call to the Event Log fallback.
				var ehCliente = Convert.ToBoolean(ConfigurationManager.AppSettings["ClienteBus"]);
				Dictionary<string, string> dicTags = new Dictionary<string, string>() { { "Segmento", ehCliente ? "Bus" : "Coleta" } };

				if (_generateLogSentryAndMI)
				{
					SentryEvent sentryEvent = new SentryEvent(exception) { Tags = dicTags };
					RavenClient rc = new RavenClient(sentry) { Release = Assembly.GetExecutingAssembly().GetName().Version.ToString() };

					rc.Capture(sentryEvent);

					try
					{
						var telemetry = new TelemetryClient();
						telemetry.InstrumentationKey = ConfigurationManager.AppSettings["MSInsightsInstrumentationKey"].ToString();
						telemetry.TrackException(exception);
					}
					catch (Exception ex)
					{
						// A telemetry failure is raised to Elmah separately, so the original
						// exception still reaches Elmah below.
						ErrorSignal.FromCurrentContext().Raise(ex);
					}
				}

				ErrorSignal.FromCurrentContext().Raise(exception);
			}
			catch (Exception exc)
			{
				// Reached when tagging, Sentry or Elmah throws. It writes the message and stack
				// trace, then the inner exception, to the "Erros" log under the exception's Source
				// or "Rastreamento".
				try
				{
					Console.Write(exc);
					if (exception != null)
					{
						string sSource;
						string sLogName;

						sSource = String.IsNullOrEmpty(exception.Source) ? "Rastreamento" : exception.Source;
						sLogName = "Erros"; ///nome do log

						if (!EventLog.SourceExists(sSource))
						{
							EventLog.CreateEventSource(sSource, sLogName);
						}

						EventLog.WriteEntry(sSource, exception.Message + "\n" + exception.StackTrace, EventLogEntryType.Error);

						if (exception.InnerException != null)
						{
							EventLog.WriteEntry(sSource, exception.InnerException?.ToString() + "\n" + exception.StackTrace, EventLogEntryType.Error);
						}
						var excecaoValidacao = exception as DbEntityValidationException;
						if (excecaoValidacao != null)
						{
							// Each property-level validation failure gets its own entry; for
							// example, two invalid properties on one entity write two entries.
							foreach (var dbEntityValidationResult in excecaoValidacao.EntityValidationErrors)
							{
								foreach (var dbValidationError in dbEntityValidationResult.ValidationErrors)
								{
									var _erro = "Classe: " + dbValidationError.PropertyName + " \n";

									EventLog.WriteEntry(sSource, _erro, EventLogEntryType.Error);
								}
							}
						}
					}
				}
				catch (Exception)
				{
					// se nao conseguiu nessa tudo bem, segue o jogo. 
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void Info(string informacao, TipoInfoLogger info = TipoInfoLogger.Geral)
		{
			// A message is logged only when the flag for its own type is on; any other
			// TipoInfoLogger value is dropped.
			if (info.Equals(TipoInfoLogger.Eventos) && LogarInfoEventos)
			{
				InfoLog(informacao, info);
			}
			else if (info.Equals(TipoInfoLogger.Geral) && LogarInfoGeral)
			{
				InfoLog(informacao, info);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		static void InfoLog(string informacao, TipoInfoLogger info)
		{
			ErrorLog Log = null;
			try
			{
				Log = ErrorLog.GetDefault(HttpContext.Current);

				if (info.Equals(TipoInfoLogger.Eventos))
				{
					// The text is wrapped in an exception so that Elmah's error log can store it;
					// the wrapper type tells events apart from general info.
					InfoEventosException informacaoErro = new InfoEventosException(informacao);
					Log.Log(new Error(informacaoErro));
				}
				else if (info.Equals(TipoInfoLogger.Geral))
				{
					InfoGeralException informacaoSucesso = new InfoGeralException(informacao);
					Log.Log(new Error(informacaoSucesso));
				}
			}
			catch (Exception ex)
			{
				Console.Write(ex);
				string sSource, sLogName;
				sSource = "Rastreamento";
				sLogName = "Erros"; ///nome do log

				if (!EventLog.SourceExists(sSource))
				{
					EventLog.CreateEventSource(sSource, sLogName);
				}

				EventLog.WriteEntry(sSource, informacao, EventLogEntryType.Information);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void Warning(string informacao, string source = null)
		{
			string sSource, sLogName;

			sSource = (string.IsNullOrEmpty(source)) ? "Rastreamento" : source;

			sLogName = "Erros"; ///nome do log

			if (!EventLog.SourceExists(sSource))
			{
				EventLog.CreateEventSource(sSource, sLogName);
			}
			EventLog.WriteEntry(sSource, informacao, EventLogEntryType.Warning);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void Telemetry(string tag)
		{
			try
			{
				var telemetry = new TelemetryClient();
				telemetry.InstrumentationKey = ConfigurationManager.AppSettings["MSInsightsInstrumentationKey"].ToString();
				telemetry.TrackEvent(tag);
			}
			catch (Exception ex)
			{
				// Failures go through Error, which re-enters the lock already held by this
				// synchronized method.
				Error(ex);
			}

		}

		public void LogError(Exception exception)
		{
			Logger.Error(exception);
		}

		public void LogInfo(string informacao, Enum info)
		{
			// Casting a boxed Enum of another enum type throws InvalidCastException.
			Logger.Info(informacao, (TipoInfoLogger)info);
		}

		public void LogWarning(string informacao, string source = null)
		{
			Logger.Warning(informacao, source);
		}

		public void LoginfoLog(string informacao, Enum info)
		{
			// Unlike LogInfo, this skips the LogarInfoEventos and LogarInfoGeral checks.
			Logger.InfoLog(informacao, (TipoInfoLogger)info);
		}
	}
}
