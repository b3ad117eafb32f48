/*
 * Edits alarms while keeping history. Each existing alarm row is marked reversed and unprocessed,
 * a stored procedure clones it, and the clone takes the command's values. Additional information
 * rows attached to the original are moved to the clone. The base handler is given a serializable
 * transaction, and any exception is logged and turned into a failure response.
 */
using AutoMapper;
using Contexto.VeiculosGenerico.DB;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.Geral.Especificacoes;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Transactions;

namespace Dominio.VeiculosGenerico.Especificacao.Comandos.ManipuladorComando
{
	[InfraEstrutura.Geral.ActiveClassUnityCommandHandler]
	public class EditarAlarmeManipulacaoComando : ManipuladorComandoGenerico<EditarAlarmeComando, ContextoVeiculosGenerico>
	{
		#region Construtor

		public EditarAlarmeManipulacaoComando(IContextoComandoDominio<ContextoVeiculosGenerico> contexto)
			: base(contexto, RepositorioTipoComandoTransacao.RepositorioTransacao, IsolationLevel.Serializable)
		{
		}

		#endregion Construtor

		#region Metodo sobrescrito

		public override IRespostaComando ExecutarComando(EditarAlarmeComando comando)
		{
			object sync = new object();
			// Lets Mapper.Map below copy same-named command properties onto the cloned alarm.
			Mapper.CreateMap<EditarAlarmeComando, VeiculoAlarme>();
			Mapper.CreateMap<VeiculoAlarme, VeiculoAlarme>();

			#region Mapper filtroUsuarioVeiculo

			Mapper.CreateMap<FiltroUsuarioVeiculoComando, Contexto.Comum.Entidades.FiltroUsuarioVeiculo>().ForMember(fu => fu.Codigo, opt => opt.Ignore());

			#endregion Mapper filtroUsuarioVeiculo

			try
			{
				var veiculosProcessados = new List<VeiculoAlarme>();
				foreach (var al in comando.Codigos)
				{
					var alarme = Repositorio.CarregarPorCodigo<VeiculoAlarme>(al);
					// Unknown codes are skipped silently, so the response list can be shorter than
					// Codigos.
					if (alarme == null)
						continue;

					//Passa estornado para T
					alarme.Estornado = comando.AlarmeHistoricoEstornado;
					alarme.Processado = comando.AlarmeHistoricoProcessado;
					alarme.CodigoUsuario = comando.CodigoUsuario;
					Repositorio.Atualizar(alarme);

					//Clona a linha do alarme aberto anterior antes de adicionar o tratamento
					var parametrosAlarme = new Dictionary<string, object> {{"CODIGO_ALARME", alarme.Codigo}};
					// The procedure returns the new row's code, and that row is then loaded so it
					// can be changed as an entity.
					var codigoAlarme = Repositorio.ExecutarProcedure<int>("PROC_CLONAR_ALARME", parametrosAlarme);
					var alarmeClonado = Repositorio.CarregarPorCodigo<VeiculoAlarme>(codigoAlarme);

					Mapper.Map(comando, alarmeClonado);
					// Links the clone back to the row it was copied from.
					alarmeClonado.CodigoAlarmeOrigem = alarme.Codigo;

					alarmeClonado.Processado = comando.AlarmeNovoProcessado;
					// Editing alarm 10, for example, leaves row 10 with Estornado "T". It also
					// creates a new row with Estornado "F", Processado "F" and CodigoAlarmeOrigem
					// 10.
					alarmeClonado.Estornado = "F";
					alarmeClonado.CodigoUsuario = comando.CodigoUsuario;
					Repositorio.Atualizar(alarmeClonado);

					var veiculo = alarmeClonado;
					// Saves once per alarm, so each original and clone pair is written before the
					// next code is handled.
					Repositorio.SaveChanges();

					if (veiculo != null)
					{
						veiculosProcessados.Add(veiculo);

						// adicionando as informações adicionais
						var informacoesAdicionais = Repositorio.CarregarPorEspecificacoes(VeiculosGenericoEspecificacao.CarregarInformacoesAdicionaisAlarme(alarme.Codigo));
						if (informacoesAdicionais != null && informacoesAdicionais.Count() > 0)
						{
							informacoesAdicionais.ToList().ForEach(ia =>
							{
								ia.CodigoVeiculosAlarmes = veiculo.Codigo;
								Repositorio.Atualizar(ia);
							});
						}
					}
				}

				// Resposta holds only the clones, not the reversed originals.
				return new RespostaComandoGenerico<List<VeiculoAlarme>>
				{
					IsSucesso = true,
					Resposta = veiculosProcessados
				};
			}
			catch (DbEntityValidationException ex)
			{
				Logger.LogError(ex);
			}
			catch (System.Exception ex)
			{
				Logger.LogError(ex);
			}

			// Reached only after an exception; IsSucesso is false and Resposta is null.
			return new RespostaComandoGenerico<object> { IsSucesso = false, Resposta = null };
		}

		#endregion Metodo sobrescrito
	}
}
