/*
 * Base for periodic jobs: ConfigurarTimer starts a Timer that calls run after firstExecution
 * milliseconds, then every interval milliseconds.
 */
using System;
using System.Threading;

namespace InfraEstrutura.Tasks
{
	public abstract class RastreamentoTask
	{
		private Timer timer = null;

		protected void ConfigurarTimer(int firstExecution, int interval) => timer = new Timer(run, null, firstExecution, interval);

		public abstract void run(Object stateInfo);
	}
}
