/*
 * Saves a user's vehicle map filter as an upsert. It loads the user's existing filter by user
 * code, then either overwrites it through AutoMapper or inserts a new entity built by the command.
 * It then writes an informational log of the saved selection. A null command or user code 0 fails
 * before the repository is touched, and exceptions are logged and also return failure.
 */
using AutoMapper;
using Contexto.Comum.DB;
using InfraEstrutura;
using Dominio.Geral.Especificacoes;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;
using System.Transactions;

namespace Dominio.VeiculosGenerico.Especificacao.Comandos.ManipuladorComando
{
	[InfraEstrutura.Geral.ActiveClassUnityCommandHandler]
	public class FiltroUsuarioVeiculoManipulacaoComando : ManipuladorComandoGenerico<FiltroUsuarioVeiculoComando, ContextoComum>
	{
		#region Construtor

		public FiltroUsuarioVeiculoManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
			: base(contexto, RepositorioTipoComandoTransacao.RepositorioTransacao, IsolationLevel.Serializable)
		{
		}

		#endregion Construtor

		#region Metodo sobrescrito

		public override IRespostaComando ExecutarComando(FiltroUsuarioVeiculoComando comando)
		{
			// Codigo is ignored so that mapping onto an existing entity keeps its key instead of
			// taking the command's Codigo, which the constructor never sets.
			Mapper.CreateMap<FiltroUsuarioVeiculoComando, Contexto.Comum.Entidades.FiltroUsuarioVeiculo>().ForMember(fu => fu.Codigo, opt => opt.Ignore());
			try
			{
				if (comando == null || comando.CodigoUsuario == 0)
					return new RespostaComandoGenerico<object> { IsSucesso = false };

				#region Consultar o filtro.

				var especificacao = VeiculosGenericoEspecificacao.CarregarFiltroUsuarioVeiculoPorUsuario(comando.CodigoUsuario);
				// If the user has more than one stored filter, only the first is read and changed.
				var filtroUsuarioVeiculo = Repositorio.CarregarPorEspecificacoes(especificacao).FirstOrDefault();

				#endregion Consultar o filtro.

				#region Salvar o Filtro

				if (filtroUsuarioVeiculo != null)
				{
					// Null command values also overwrite stored ones. For example, after a vehicle
					// selection the stored Dispositivos becomes null.
					Mapper.Map(comando, filtroUsuarioVeiculo);
					Repositorio.Atualizar(filtroUsuarioVeiculo);
				}
				else
				{
					filtroUsuarioVeiculo = comando.ToFiltroUsuarioVeiculo();
					Repositorio.Adicionar(filtroUsuarioVeiculo);
				}

				#endregion Salvar o Filtro

				#region Log

				// The logged values are read from the entity after it was updated or built, so
				// they show what is being saved.
				var msg = string.Format(@"FiltroVeiculo Salvo para o Usuário ={0} 
                            Veiculos{1}
                            Dispositivos={2} 
                            TiposAlarmesTelemetria={3} 
                            Operacoes={4}", filtroUsuarioVeiculo.CodigoUsuario, filtroUsuarioVeiculo.Veiculos, filtroUsuarioVeiculo.Dispositivos, filtroUsuarioVeiculo.TiposAlarmesTelemetria, filtroUsuarioVeiculo.Operacoes);

				InfraEstrutura.Logger.Info(msg, TipoInfoLogger.Informacao);

				#endregion Log

				return new RespostaComandoGenerico<object> { IsSucesso = true };
			}
			catch (Exception ex)
			{
				Logger.LogError(ex);
			}
			return new RespostaComandoGenerico<object> { IsSucesso = false };
		}

		#endregion Metodo sobrescrito
	}
}
