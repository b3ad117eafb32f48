using System.Collections.Concurrent;

namespace InfraEstrutura.SignalR
{
	/// <summary>
	/// Usuários conectados a cada tipo de conexão persistente, pelo id da conexão. Uma lista por
	/// TipoPersistenteConnection, compartilhada pelo processo.
	/// </summary>
	public class UsuariosSingalROnline
	{
		#region Atributos

		private static readonly ConcurrentDictionary<TipoPersistenteConnection, UsuariosSingalROnline> instancias = new ConcurrentDictionary<TipoPersistenteConnection, UsuariosSingalROnline>();

		private readonly ConcurrentDictionary<string, UsuarioSignalR> usuarios = new ConcurrentDictionary<string, UsuarioSignalR>();

		#endregion

		#region Instância

		public static UsuariosSingalROnline Instance(TipoPersistenteConnection tipo)
		{
			return instancias.GetOrAdd(tipo, t => new UsuariosSingalROnline());
		}

		#endregion

		#region Usuários

		/// <summary>
		/// Um id de conexão já registrado passa a apontar para o usuário novo.
		/// </summary>
		public void Add(string connectionId, UsuarioSignalR usuario)
		{
			usuarios[connectionId] = usuario;
		}

		/// <summary>
		/// Devolve o usuário retirado, ou nulo se a conexão não estava registrada.
		/// </summary>
		public UsuarioSignalR Remove(string connectionId)
		{
			UsuarioSignalR usuario;
			usuarios.TryRemove(connectionId, out usuario);
			return usuario;
		}

		/// <summary>
		/// Nulo se a conexão não está registrada.
		/// </summary>
		public UsuarioSignalR Get(string connectionId)
		{
			UsuarioSignalR usuario;
			usuarios.TryGetValue(connectionId, out usuario);
			return usuario;
		}

		#endregion
	}
}
