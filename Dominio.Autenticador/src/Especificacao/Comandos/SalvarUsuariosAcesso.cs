/*
 * Defines a batch of user access records, each with a code, a user code, login and logout
 * date-times, a Minerado text and an integer OrigemEventoLogin, following the same list-wrapper
 * pattern as the login-event commands.
 */
using InfraEstrutura.Geral;
using System;
using Contexto.Comum.Tipos;
using System.Collections.Generic;
namespace Dominio.Autenticador.Especificacao.Comandos
{

	public class SalvarUsuariosAcessoComando : Comando
	{
		private List<SalvarUsuarioAcessoComando> _comandos = new List<SalvarUsuarioAcessoComando>();

		public List<SalvarUsuarioAcessoComando> Comandos
		{
			get { return _comandos; }
			set { _comandos = value; }
		}

		public SalvarUsuariosAcessoComando() { }

		/// <summary>
		/// Builds a one-item batch from the six item fields, passed in the same order as the item
		/// constructor.
		/// </summary>
		public SalvarUsuariosAcessoComando(int codigo, int codigoUsuario, DateTime dataHoraLogin, DateTime dataHoraLogout, string minerado, int origemEventoLogin)
		{
			_comandos.Add(new SalvarUsuarioAcessoComando(codigo, codigoUsuario, dataHoraLogin, dataHoraLogout, minerado, origemEventoLogin));
		}

		public SalvarUsuariosAcessoComando(SalvarUsuarioAcessoComando comando)
		{
			_comandos.Add(comando);
		}
	}

	public class SalvarUsuarioAcessoComando : Comando
	{
		public int Codigo { get; set; }
		public int CodigoUsuario { get; set; }
		public DateTime DataHoraLogin { get; set; }
		public DateTime DataHoraLogout { get; set; }
		public string Minerado { get; set; }
		public int OrigemEventoLogin { get; set; }

		/// <summary>
		/// Without arguments, both date-times stay DateTime.MinValue and Minerado stays null.
		/// </summary>
		public SalvarUsuarioAcessoComando() { }

		public SalvarUsuarioAcessoComando(int codigo, int codigoUsuario, DateTime dataHoraLogin, DateTime dataHoraLogout, string minerado, int origemEventoLogin)
		{
			Codigo = codigo;
			CodigoUsuario = codigoUsuario;
			DataHoraLogin = dataHoraLogin;
			DataHoraLogout = dataHoraLogout;
			Minerado = minerado;
			OrigemEventoLogin = origemEventoLogin;
		}


	}
}
