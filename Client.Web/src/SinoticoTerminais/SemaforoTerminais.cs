/*
 * Process-wide, lazily created single instance holding one ConsumirDados flag, false at creation,
 * that any caller may read or set.
 */
namespace SinoticoTerminais
{
	public class SemaforoTerminais
	{
		static private SemaforoTerminais _instancia;
		static private object _lock = new object();
		private bool _consumirDados;

		static public SemaforoTerminais Instancia
		{
			get
			{
				// The lock makes first creation happen only once across threads.
				lock (_lock)
				{
					if (_instancia == null)
						_instancia = new SemaforoTerminais();
					return _instancia;
				}
			}
		}

		public bool ConsumirDados
		{
			get { return _consumirDados; }
			set { _consumirDados = value; }
		}

		private SemaforoTerminais()
		{
			_consumirDados = false;
		}

	}
}
