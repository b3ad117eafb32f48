/*
 * Serves the change history of tasks and demands, turning each change entry into readable text
 * before it is returned. The history list comes from the wrapped _servico and is changed in place,
 * then handed back as the same list. For each entry, CampoConteudo picks one of three paths. Code
 * fields are resolved to descriptions through this class's per-company cached lookups. Listed text
 * fields get their translated values copied over, and any other field is left exactly as _servico
 * returned it. Empresas, company configuration and access level calls are passed straight to
 * _servico.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;

using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
	public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
	{
		#region Cache redis

		/// <summary>
		/// Passes straight through to _servico, and so do the next two methods: nothing is looked
		/// up or cached here, so their results are whatever _servico returns.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Empresa> CarregarEmpresas()
		{
			return _servico.CarregarEmpresas();
		}

        public bool TemConfiguracaoEmpresa(int codigoEmpresa)
        {
            return _servico.TemConfiguracaoEmpresa(codigoEmpresa);
        }

		public System.Collections.Generic.IEnumerable<NivelAcessoBairro> CarregarNivelAcesso(int codigoEmpresa, int codigoUsuario)
		{
			return _servico.CarregarNivelAcesso(codigoEmpresa, codigoUsuario);
		}

		/// <summary>
		/// Returns the task history from _servico after rewriting ValorAnterior and ValorAtual on
		/// each change entry. A null list from _servico would throw at ForEach.
		/// </summary>
		public List<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa)
		{
			List<HistoricoAlteracoesDemandaTarefa> historico = _servico.CarregarHistoricoAlteracoesTarefa(codigoTarefa, codigoEmpresa);

			// Every history entry may hold several changed fields, and each one is translated on
			// its own through the switch below.
			historico.ForEach(x =>
			{
				foreach (var item in x.Alteracoes)
				{
					// Inside this foreach, continue skips to the next item and bypasses the copy
					// below, while break only leaves the switch and reaches it. For example,
					// "CodigoBairro" gets its description from CarregarDadosBairro and then
					// continues, so that description is not overwritten by the raw code.
					// "Observacao" breaks and receives ValorAnteriorTraduzido /
					// ValorAtualTraduzido.
					switch (item.CampoConteudo)
					{
						case "CodigoTipoServico":
							this.CarregarDadosTipoServico(item, codigoEmpresa);
							continue;
						case "CodigoSubTipoServico":
							this.CarregarDadosSubTipoServico(item, codigoEmpresa);
							continue;
						case "CodigoSetor":
							this.CarregarDadosSetor(item, codigoEmpresa);
							continue;
						case "CodigoMacroSetor":
							this.CarregarDadosMacroSetor(item, codigoEmpresa);
							continue;
						case "CodigoRegiao":
							this.CarregarDadosRegiao(item, codigoEmpresa);
							continue;
						case "CodigoBairro":
							this.CarregarDadosBairro(item, codigoEmpresa);
							continue;
						case "CodigoMedida":
							this.CarregarDadosMedida(item, codigoEmpresa);
							continue;
						case "Colaborador":
							this.CarregarDadosColaborador(item, codigoEmpresa);
							continue;
						case "DataHoraInicio":
                            break;
						case "DataHoraFim":
                            break;
						case "Endereco":
                            break;
						case "Observacao":
                            break;
						case "NomeStatus":
                            break;
						case "Medida":
                            break;
						case "CodigoFiscal":
                            break;
						case "Latitude":
                            break;
						case "Longitude":
                            break;
                        case "StatusAgendamento":
                            break;
						// Fields not listed above, such as "Prioridade" or "TelefoneSolicitante"
						// in task history, are left untouched.
						default:
							continue;
					}
                    
                    // Reached only by the text fields that break out of the switch: the translated
                    // text replaces the displayed values.
                    item.ValorAnterior = item.ValorAnteriorTraduzido;
                    item.ValorAtual = item.ValorAtualTraduzido;
				}
			});

			return historico;
		}

		/// <summary>
		/// Same in-place translation as CarregarHistoricoAlteracoesTarefa, but with a different set
		/// of copied text fields. Demand history copies TelefoneSolicitante and Prioridade, but not
		/// DataHoraInicio, DataHoraFim or StatusAgendamento, which therefore fall to default and
		/// stay as returned.
		/// </summary>
		public List<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa)
		{
			List<HistoricoAlteracoesDemandaTarefa> historico = _servico.CarregarHistoricoAlteracoesDemanda(codigoDemanda, codigoEmpresa);

			historico.ForEach(x =>
			{
				foreach (var item in x.Alteracoes)
				{
					switch (item.CampoConteudo)
					{
						case "CodigoTipoServico":
							this.CarregarDadosTipoServico(item, codigoEmpresa);
							continue;
						case "CodigoSubTipoServico":
							this.CarregarDadosSubTipoServico(item, codigoEmpresa);
							continue;
						case "CodigoSetor":
							this.CarregarDadosSetor(item, codigoEmpresa);
							continue;
						case "CodigoMacroSetor":
							this.CarregarDadosMacroSetor(item, codigoEmpresa);
							continue;
						case "CodigoRegiao":
							this.CarregarDadosRegiao(item, codigoEmpresa);
							continue;
						case "CodigoBairro":
							this.CarregarDadosBairro(item, codigoEmpresa);
							continue;
						case "CodigoMedida":
							this.CarregarDadosMedida(item, codigoEmpresa);
							continue;
						case "Colaborador":
							this.CarregarDadosColaborador(item, codigoEmpresa);
							continue;
						case "Endereco":
                            break;
						case "Observacao":
                            break;
						case "NomeStatus":
                            break;
						case "TelefoneSolicitante":
                            break;
						case "Medida":
                            break;
						case "CodigoFiscal":
                            break;
						case "Latitude":
                            break;
						case "Longitude":
                            break;
						case "Prioridade":
                            break;
						// Unlisted fields keep their values from _servico. Adding a field here
						// only as a case with break would switch on the copy of its translated
						// values.
						default:
							continue;
					}

					// Runs only for the text fields listed above. The code fields resolved by
					// helpers have already set both values and skipped this step.
					item.ValorAnterior = item.ValorAnteriorTraduzido;
					item.ValorAtual = item.ValorAtualTraduzido;
				}
			});

			return historico;
		}

		#region funções utilizadas para o carrregamento de dados para o histórico
		/// <summary>
		/// The stored value is read as an integer code and matched against CodigoGrupo in the
		/// cached list for the company. A value that is not numeric makes Convert.ToInt32 throw. A
		/// code with no match, such as a removed type, reads as null.
		/// An empty or null value becomes an empty string.
		/// </summary>
		private void CarregarDadosTipoServico(DemandaTarefaLogAlteracoesDetalhes item, int codigoEmpresa)
		{

			// The cached list is fetched separately for each side, so a change with both values
			// filled calls CarregarTiposServicosEmCache twice. Convert.ToInt32 is evaluated inside
			// the predicate, once per element compared, until a match is found.
			if (!string.IsNullOrEmpty(item.ValorAnteriorTraduzido))
			{
				var dadosTipoServico = this.CarregarTiposServicosEmCache(codigoEmpresa);
				item.ValorAnterior = dadosTipoServico.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAnteriorTraduzido))?.Descricao;
			}
			else
				item.ValorAnterior = string.Empty;

			if (!string.IsNullOrEmpty(item.ValorAtualTraduzido))
			{
				var dadosTipoServico = this.CarregarTiposServicosEmCache(codigoEmpresa);
				item.ValorAtual = dadosTipoServico.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAtualTraduzido))?.Descricao;
			}
			else
				item.ValorAtual = string.Empty;
		}

		/// <summary>
		/// Resolves the same way as CarregarDadosTipoServico, against the sub-type list. A numeric
		/// code with no match gives null, and an empty value gives an empty string.
		/// </summary>
		private void CarregarDadosSubTipoServico(DemandaTarefaLogAlteracoesDetalhes item, int codigoEmpresa)
		{
			if (!string.IsNullOrEmpty(item.ValorAnteriorTraduzido))
			{
				var dadosSubTipoServico = this.CarregarSubTiposServicosEmCache(codigoEmpresa);
				item.ValorAnterior = dadosSubTipoServico.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAnteriorTraduzido))?.Descricao;
			}
			else
				item.ValorAnterior = string.Empty;

			if (!string.IsNullOrEmpty(item.ValorAtualTraduzido))
			{
				var dadosSubTipoServico = this.CarregarSubTiposServicosEmCache(codigoEmpresa);
				item.ValorAtual = dadosSubTipoServico.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAtualTraduzido))?.Descricao;
			}
			else
				item.ValorAtual = string.Empty;
		}

		/// <summary>
		/// Resolves codes against the cached sector list for the company, with the same rules: no
		/// match gives null, an empty value gives an empty string, and a non-numeric value throws.
		/// </summary>
		private void CarregarDadosSetor(DemandaTarefaLogAlteracoesDetalhes item, int codigoEmpresa)
		{
			if (!string.IsNullOrEmpty(item.ValorAnteriorTraduzido))
			{
				var dadosSetor = this.CarregarSetoresEmCache(codigoEmpresa);
				item.ValorAnterior = dadosSetor.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAnteriorTraduzido))?.Descricao;
			}
			else
				item.ValorAnterior = string.Empty;

			if (!string.IsNullOrEmpty(item.ValorAtualTraduzido))
			{
				var dadosSetor = this.CarregarSetoresEmCache(codigoEmpresa);
				item.ValorAtual = dadosSetor.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAtualTraduzido))?.Descricao;
			}
			else
				item.ValorAtual = string.Empty;
		}

		/// <summary>
		/// Same resolution as the sector lookup, against the macro-sector list.
		/// </summary>
		private void CarregarDadosMacroSetor(DemandaTarefaLogAlteracoesDetalhes item, int codigoEmpresa)
		{
			if (!string.IsNullOrEmpty(item.ValorAnteriorTraduzido))
			{
				var dadosMacroSetor = this.CarregarMacroSetoresEmCache(codigoEmpresa);
				item.ValorAnterior = dadosMacroSetor.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAnteriorTraduzido))?.Descricao;
			}
			else
				item.ValorAnterior = string.Empty;

			if (!string.IsNullOrEmpty(item.ValorAtualTraduzido))
			{
				var dadosMacroSetor = this.CarregarMacroSetoresEmCache(codigoEmpresa);
				item.ValorAtual = dadosMacroSetor.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAtualTraduzido))?.Descricao;
			}
			else
				item.ValorAtual = string.Empty;
		}

		/// <summary>
		/// Same resolution against the region list. Each filled side triggers its own call to
		/// CarregarRegioesEmCache.
		/// </summary>
		private void CarregarDadosRegiao(DemandaTarefaLogAlteracoesDetalhes item, int codigoEmpresa)
		{
			if (!string.IsNullOrEmpty(item.ValorAnteriorTraduzido))
			{
				var dadosRegiao = this.CarregarRegioesEmCache(codigoEmpresa);
				item.ValorAnterior = dadosRegiao.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAnteriorTraduzido))?.Descricao;
			}
			else
				item.ValorAnterior = string.Empty;

			if (!string.IsNullOrEmpty(item.ValorAtualTraduzido))
			{
				var dadosRegiao = this.CarregarRegioesEmCache(codigoEmpresa);
				item.ValorAtual = dadosRegiao.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAtualTraduzido))?.Descricao;
			}
			else
				item.ValorAtual = string.Empty;
		}

		/// <summary>
		/// Same resolution against the neighbourhood list. Both sides are matched by CodigoGrupo,
		/// and the Descricao of the first hit is used.
		/// </summary>
		private void CarregarDadosBairro(DemandaTarefaLogAlteracoesDetalhes item, int codigoEmpresa)
		{
			if (!string.IsNullOrEmpty(item.ValorAnteriorTraduzido))
			{
				var dadosBairro = this.CarregarBairrosEmCache(codigoEmpresa);
				item.ValorAnterior = dadosBairro.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAnteriorTraduzido))?.Descricao;
			}
			else
				item.ValorAnterior = string.Empty;

			if (!string.IsNullOrEmpty(item.ValorAtualTraduzido))
			{
				var dadosBairro = this.CarregarBairrosEmCache(codigoEmpresa);
				item.ValorAtual = dadosBairro.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAtualTraduzido))?.Descricao;
			}
			else
				item.ValorAtual = string.Empty;
		}

		/// <summary>
		/// Unlike the other code lookups, the list is loaded once up front, even when both values
		/// are empty. An empty side shows "(sem valor)" instead of an empty string. For example, a
		/// measure set for the first time shows ValorAnterior "(sem valor)" and ValorAtual set to
		/// the description of the new code.
		/// </summary>
		private void CarregarDadosMedida(DemandaTarefaLogAlteracoesDetalhes item, int codigoEmpresa)
		{
			var dadosMedida = this.CarregarMedidasEmCache(codigoEmpresa);

			// A code with no match in the list still yields null here, not "(sem valor)".
			if (!string.IsNullOrEmpty(item.ValorAnteriorTraduzido))
				item.ValorAnterior = dadosMedida.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAnteriorTraduzido))?.Descricao;
			else
				item.ValorAnterior = "(sem valor)";

			if (!string.IsNullOrEmpty(item.ValorAtualTraduzido))
				item.ValorAtual = dadosMedida.FirstOrDefault(y => y.CodigoGrupo == Convert.ToInt32(item.ValorAtualTraduzido))?.Descricao;
			else
				item.ValorAtual = "(sem valor)";
		}

		/// <summary>
		/// Values are treated as registration identifiers and passed as strings to
		/// CarregarColaboradorPorMatricula, with no integer conversion. An empty side shows "(sem
		/// valor)".
		/// </summary>
		private void CarregarDadosColaborador(DemandaTarefaLogAlteracoesDetalhes item, int codigoEmpresa)
		{
			if (!string.IsNullOrEmpty(item.ValorAnteriorTraduzido))
			{
				// The previous value marks a collaborator removed from the activity. If the lookup
				// returns null, string concatenation treats it as empty, so only the suffix
				// remains.
				var colaborador = this.CarregarColaboradorPorMatricula(item.ValorAnteriorTraduzido, codigoEmpresa);
				item.ValorAnterior = colaborador + " (Colaborador excluído da atividade)";
			}
			else
				item.ValorAnterior = "(sem valor)";

			if (!string.IsNullOrEmpty(item.ValorAtualTraduzido))
			{
				// The current value marks a collaborator added to the activity. When both values
				// are filled, both suffixes appear on the same entry.
				var colaborador = this.CarregarColaboradorPorMatricula(item.ValorAtualTraduzido, codigoEmpresa);
				item.ValorAtual = colaborador + " (Colaborador incluído na atividade)";
			}
			else
				item.ValorAtual = "(sem valor)";
		}
		#endregion
		#endregion
	}
}
