using System;
using Dominio.Geral.Excecoes;
using Dominio.Geral.Notificacoes;

namespace InfraEstrutura.SignalR
{
	/// <summary>
	/// Classe responsabelizada pela manutenção do estado e dados do usuário conectado no sistema
	/// </summary>
	public abstract class UsuarioSignalR
	{
		/// <summary>
		/// codigoEmpresa may be left out and then stays null; the other values are required by the
		/// signature.
		/// </summary>
		public UsuarioSignalR(ISignalRController signalController, string connectionId, int codigoUsuario, int? codigoEmpresa = null)
		{
			_signalController = signalController;
			// EnviarMensagem sends to whatever ConnectionID holds when it is called, so assigning
			// a new value redirects later messages.
			ConnectionID = connectionId;
			CodigoUsuario = codigoUsuario;
			CodigoEmpresa = codigoEmpresa;
		}

		/// <summary>
		/// Origem and EnviarMensagem use this controller without a null check, so a null controller
		/// only fails when one of them is called.
		/// </summary>
		protected ISignalRController _signalController = null;

		/// <summary>
		/// Nivel de acesso do usuário, cada implementação possui um conjunto correspondente de forma a adaptar para a aplicacao las necessidades da hub
		/// </summary>
		protected int NivelAcesso
		{
			get; set;
		}

		/// <summary>
		/// O código do usuário registrado
		/// </summary>
		public int CodigoUsuario
		{
			// The private setter means only this class's constructor assigns it, binding the
			// instance to one user for its lifetime.
			get; private set;
		}

		/// <summary>
		/// O código da empresa a qual o usuário se refere
		/// </summary>
		public int? CodigoEmpresa
		{
			get; private set;
		}

		/// <summary>
		/// Origem da conexão, qual tipo de navegador o usuário está usando
		/// </summary>
		public TipoOrigenUsuarioPC Origem() => _signalController.Origem;

		/// <summary>
		/// Método chamado quando ocorre a desconexão do usuário com o servidor.
		/// 
		/// Cada Hub implementa da sua maneira de forma a adaptar sua funcionalidade específica no momento da desconexão do usuáiro na HUB
		/// </summary>
		public abstract void UsuarioDesconectado();

		/// <summary>
		/// String hash identificador da conexão atual registrada no servidor
		/// </summary>
		public string ConnectionID { get; set; }

		/// <summary>
		/// Envia uma mensagem para o usuário conectado.
		/// </summary>
		/// <param name="mensagem">Mensagem a ser enviada</param>
		public void EnviarMensagem(string mensagem) { _signalController.SendMessage(new { Evento = 999, Dados = new { Mensagem = mensagem, Tipo = 1 } }, this.ConnectionID); }
	}
}
