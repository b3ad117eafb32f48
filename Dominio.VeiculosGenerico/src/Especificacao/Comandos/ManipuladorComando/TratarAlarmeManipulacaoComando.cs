/*
 * Treats alarms in place. For each code in the command, the alarm is loaded, overwritten with the
 * command's same-named values by AutoMapper, stamped with the user and updated, with no clone or
 * history row. The base handler sets a serializable transaction, and exceptions are logged and
 * give a failure response.
 */
using AutoMapper;
using Contexto.VeiculosGenerico.DB;
using Contexto.VeiculosGenerico.Entidades;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Collections.Generic;
using System.Transactions;

namespace Dominio.VeiculosGenerico.Especificacao.Comandos.ManipuladorComando
{
	[InfraEstrutura.Geral.ActiveClassUnityCommandHandler]
	public class TratarAlarmeManipulacaoComando : ManipuladorComandoGenerico<TratarAlarmeComando, ContextoVeiculosGenerico>
	{
		#region Construtor

		public TratarAlarmeManipulacaoComando(IContextoComandoDominio<ContextoVeiculosGenerico> contexto)
			: base(contexto, RepositorioTipoComandoTransacao.RepositorioTransacao, IsolationLevel.Serializable)
		{
		}

		#endregion Construtor

		#region Metodo sobrescrito

		public override IRespostaComando ExecutarComando(TratarAlarmeComando comando)
		{
			object sync = new object();
			Mapper.CreateMap<TratarAlarmeComando, VeiculoAlarme>();
			try
			{
				var veiculosProcessados = new List<VeiculoAlarme>();
				foreach (var al in comando.Codigos)
				{
					// An unknown code leaves alarme null, so the next use of it falls into the
					// catch and the whole call returns failure.
					var alarme = Repositorio.CarregarPorCodigo<VeiculoAlarme>(al);

					Mapper.Map(comando, alarme);

					alarme.CodigoUsuario = comando.CodigoUsuario;
					Repositorio.Atualizar(alarme);
					veiculosProcessados.Add(alarme);
				}
				// Resposta lists the updated alarm entities in the order of Codigos.
				return new RespostaComandoGenerico<IEnumerable<VeiculoAlarme>>
				{
					IsSucesso = true,
					Resposta = veiculosProcessados
				};
			}
			catch (System.Exception ex)
			{
				Logger.LogError(ex);
			}
			// Reached only after an exception; IsSucesso is false and Resposta is null.
			return new RespostaComandoGenerico<IEnumerable<VeiculoAlarme>> { IsSucesso = false, Resposta = null };
		}

		#endregion Metodo sobrescrito
	}
}
