/*
 * Imports shapes (Forma) from a CSV file for one entity type. Executar reads the file and
 * ValidarFormas checks every row first. Only if all rows pass does SalvarForma write them one by
 * one, stopping at the first row that fails. Every repository is built on the single injected
 * context, and each write step calls SaveChanges on its own. SalvarForma creates a new shape,
 * updates or succeeds an existing one, and ties it to an entity group in the vertical tables
 * through SalvarEntidade and link rows. Each shape written is announced on a message queue by
 * EnviarComandoAtualizarCacheForma, whose producer is kept in a field until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.CadastroFormas.DB;
using Contexto.CadastroFormas.Entidades;
using Contexto.CadastroFormas.Tipos;
using DataAccess;
using Dominio.CadastroFormas.ObjetoValor.Comandos;
using Dominio.CadastroFormas.ObjetoValor.Eventos;
using Dominio.Geral.Especificacoes;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.CadastroFormas.Especificacao.Comandos.ManipulacaoComando
{
	using Dominio.CadastroFormas.ObjetoValor.Eventos;

	/// <summary>
	/// Handles ImportarFormaComando. One instance holds the domain context, an optional transaction
	/// and a queue producer; Dispose releases the context and the producer.
	/// </summary>
	[ActiveClassUnityCommandHandler]
	// Importa arquivo para cadastro de formas
	public class ImportarFormaManipulacaoComando : IManipuladorComando<ImportarFormaComando>, IDisposable
	{
		/// <summary>
		/// Stays null if no shape is ever saved, which is why Dispose checks it.
		/// </summary>
		private Produtor _produtor;
		/// <summary>
		/// Shared by every repository this class creates. It is disposed by Dispose and also by
		/// Executar when an exception reaches Executar's catch.
		/// </summary>
		private IContextoComandoDominio<ContextoCadastroFormas> _contextoAtual = null;
		/// <summary>
		/// Set only by BeginTransaction; PossuiTransacaoAberta reports whether it is set.
		/// </summary>
		private IContextoTransacao _transacao = null;
		/// <summary>
		/// Lock object for Executar, so one instance runs one import at a time over its shared
		/// context.
		/// </summary>
		private object sync = new object();

		public ImportarFormaManipulacaoComando(IContextoComandoDominio<ContextoCadastroFormas> contexto)
		{
			_contextoAtual = contexto;
		}

		/// <summary>
		/// Returns the validation failure, the failure of the first row that could not be saved, or
		/// the response of the last row saved. An empty file returns success provided both kinds of
		/// field exist.
		/// </summary>
		public object Executar(ImportarFormaComando comando)
		{
			lock (sync)
			{
				RespostaComando resposta = null;
				// The file is read before the try block, so an error opening or parsing it reaches
				// the caller as an exception instead of a failed RespostaComando, and the context
				// is not disposed.
				DataTable arquivoCsv = DataTableBuilderExtensions.ReadCsv(DataTable.New, comando.NomeArquivo);

				try
				{
					// Validation covers all rows before anything is written, so a single failing
					// row means no row is saved.
					resposta = ValidarFormas(arquivoCsv.Rows.ToList(), comando);
					if (resposta.Sucesso)
					{
						// Each element is a row despite the name, and its Values are passed in
						// column order. Rows saved before a failing one stay saved, because each
						// row is committed by its own SaveChanges calls.
						foreach (var coluna in arquivoCsv.Rows)
						{
							if (resposta.Sucesso)
							{
								resposta = SalvarForma(coluna.Values.ToList(), comando);
								if (!resposta.Sucesso)
									break;
							}
						}
					}
				}
				catch (Exception e)
				{
					// Exceptions from validation end here, such as a row with fewer than two
					// columns; the shared context is disposed before the error is logged.
					if (_contextoAtual != null) _contextoAtual.Dispose();
					Logger.Error(e);

					// The caller gets a failure with the error's message, as for a row that fails to save.
					return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar forma: " + e.Message };
				}
				return resposta;
			}
		}

		/// <summary>
		/// Checks the field setup and every row without writing anything, returning the first
		/// failure found or success. A row fails when its identifier already belongs to an entry
		/// whose table appears in TabelasVerticaisEntidades. It also fails when the entity query by
		/// type, identifier and description returns exactly one entry whose group is referenced by
		/// an active line.
		/// </summary>
		private RespostaComando ValidarFormas(List<DataAccess.Row> planilha, ImportarFormaComando comando)
		{
			RepositorioComandoDominio<Forma, ContextoCadastroFormas> repositorioForma = new RepositorioComandoDominio<Forma, ContextoCadastroFormas>(_contextoAtual);
			RepositorioComandoDominio<TabelaVerticalCampo, ContextoCadastroFormas> repositorioTabelaVerticalCampo = new RepositorioComandoDominio<TabelaVerticalCampo, ContextoCadastroFormas>(_contextoAtual);
			RepositorioComandoDominio<TabelaVerticalRepositorio, ContextoCadastroFormas> repositorioTabelaVerticalRepositorio = new RepositorioComandoDominio<TabelaVerticalRepositorio, ContextoCadastroFormas>(_contextoAtual);

			Especificacao<TabelaVerticalCampo> especCampos = CadastroFormasEspecificacao.CarregarCamposPorTabela(comando.CodigoTipoEntidade);
			// Fields are classified by case-sensitive substring of Descricao: one named
			// CODIGO_LOJA counts as an identifier field, one containing APELIDO as a description
			// field. Both kinds must exist, otherwise the import is refused before any row is
			// read.
			List<TabelaVerticalCampo> tabCampos = repositorioTabelaVerticalCampo.CarregarPorEspecificacoes(especCampos).ToList();
			//Campo identificador
			IEnumerable<TabelaVerticalCampo> tabCampoCodigo = tabCampos.Where(c => c.Descricao.Contains("CODIGO") || c.Descricao.Contains("IDENTIFICADOR"));
			//Campo descrição ou apelido
			IEnumerable<TabelaVerticalCampo> tabCampoDescricao = tabCampos.Where(c => c.Descricao.Contains("DESCRICAO") || c.Descricao.Contains("APELIDO"));

			//Verifica se existe vinculo para os campos salvos
			if (tabCampoDescricao.Count() == 0 || (tabCampoCodigo.Count() == 0))
				return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar forma: campos não cadastrados." };

			foreach (var linha in planilha)
			{
				List<string> colunas = linha.Values.ToList();
				// Column 0 is the identifier and column 1 the description. A row with fewer than
				// two values throws here, and Executar turns that into a failure.
				string identificador = colunas[0];
				string descricao = colunas[1];

				//Verificar se existe forma cadastrada
				Especificacao<Forma> especificacao = CadastroFormasEspecificacao.ConsultarFormaExistente(identificador, descricao);
				List<Forma> forma = repositorioForma.CarregarPorEspecificacoes(especificacao).ToList();

				//Verificar se existe entidade cadastrada
				Especificacao<TabelaVerticalRepositorio> especificacaoEntidade = CadastroFormasEspecificacao.ConsultarEntidadesPorDescricaoETipo(comando.CodigoTipoEntidade, identificador, descricao);
				List<TabelaVerticalRepositorio> entidadePorDescricao = repositorioTabelaVerticalRepositorio.CarregarPorEspecificacoes(especificacaoEntidade).ToList();
				//Verificar se o identificador da linha já está associado a outra entidade, caso esteja outro vinculo não pode ser realizado.
				Especificacao<TabelaVerticalRepositorio> especIdentificador = CadastroFormasEspecificacao.ConsultarEntidadesPeloIdentificador(comando.CodigoTipoEntidade, identificador);
				var entidadesPorIdentificador = repositorioTabelaVerticalRepositorio.CarregarPorEspecificacoes(especIdentificador).AsQueryable();

				// This repository and the full TabelasVerticaisEntidades load are repeated for
				// every row of the file.
				RepositorioComandoDominio<TabelasVerticaisEntidades, ContextoCadastroFormas> repositorioTabelaVerticalEntidades = new RepositorioComandoDominio<TabelasVerticaisEntidades, ContextoCadastroFormas>(_contextoAtual);
				Especificacao<TabelasVerticaisEntidades> especEntidade = CadastroFormasEspecificacao.CarregarEntidades();
				var tabVerticalEntidades = repositorioTabelaVerticalEntidades.CarregarPorEspecificacoes(especEntidade).AsQueryable();

				// The join keeps only the identifier's entries whose CodigoTabela equals a Codigo
				// in TabelasVerticaisEntidades; any match rejects the whole import.
				List<TabelaVerticalRepositorio> repositorios = entidadesPorIdentificador.Join(tabVerticalEntidades, rp => rp.CodigoTabela, e => e.Codigo, (rp, e) => rp).ToList();
				if (repositorios.Count() > 0)
				{
					//Outra entidade já usa o identificador informado no arquivo com outra descrição
					return new RespostaComando { Sucesso = false, MensagemErro = "O código identificador que existe no arquivo, já está em uso/associado em outra entidade." };
				}

				// Only an exact single match is checked against active lines; zero or several
				// matches let the row pass.
				if (entidadePorDescricao.Count() == 1)
				{
					//Retornar entidade caso exista
					var entidade = entidadePorDescricao.FirstOrDefault();
					//Caso exista verificar se a entidade não está associada em alguma linha ativa
					if (ValidaEntidadeLinhaAtiva(entidadePorDescricao.FirstOrDefault().CodigoGrupo))
					{
						return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar forma(" + identificador + "-" + descricao + "): Entidade em uso." };
					}
				}

			}
			return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok." };
		}

		/// <summary>
		/// Writes one row and returns success, or a failure holding the exception message; it does
		/// not throw to Executar. With no matching shape, one is created. With a matching shape
		/// that has live links, either the linked entity's description is rewritten or the latest
		/// shape is updated or succeeded. With a matching shape and no live links, a new entity
		/// group is created for it.
		/// </summary>
		private RespostaComando SalvarForma(List<string> colunas, ImportarFormaComando comando)
		{
			try
			{
				RepositorioComandoDominio<Forma, ContextoCadastroFormas> repositorioForma = new RepositorioComandoDominio<Forma, ContextoCadastroFormas>(_contextoAtual);
				RepositorioComandoDominio<TabelaVerticalCampo, ContextoCadastroFormas> repositorioTabelaVerticalCampo = new RepositorioComandoDominio<TabelaVerticalCampo, ContextoCadastroFormas>(_contextoAtual);
				RepositorioComandoDominio<TabelaVerticalRepositorio, ContextoCadastroFormas> repositorioTabelaVerticalRepositorio = new RepositorioComandoDominio<TabelaVerticalRepositorio, ContextoCadastroFormas>(_contextoAtual);
				string codigo = colunas[0];
				string descricao = colunas[1];
				string referenciaLatitude = "";
				string referenciaLongitude = "";
				// Coordinates are optional. With more than two columns both column 2 and column 3
				// are read, so a row of exactly three values throws and the row fails.
				if (colunas.Count() > 2)
				{
					referenciaLatitude = colunas[2];
					referenciaLongitude = colunas[3];
				}
				//Consulta campos cadastrados no core
				Especificacao<TabelaVerticalCampo> especCampos = CadastroFormasEspecificacao.CarregarCamposPorTabela(comando.CodigoTipoEntidade);
				// Same field lookup as ValidarFormas, which has already refused the import when
				// either list is empty.
				List<TabelaVerticalCampo> tabCampos = repositorioTabelaVerticalCampo.CarregarPorEspecificacoes(especCampos).ToList();
				//Campo identificador
				IEnumerable<TabelaVerticalCampo> tabCampoCodigo = tabCampos.Where(c => c.Descricao.Contains("CODIGO") || c.Descricao.Contains("IDENTIFICADOR"));
				//Campo descrição ou apelido
				IEnumerable<TabelaVerticalCampo> tabCampoDescricao = tabCampos.Where(c => c.Descricao.Contains("DESCRICAO") || c.Descricao.Contains("APELIDO"));

				//Verificar se existe forma cadastrada
				Especificacao<Forma> especificacao = CadastroFormasEspecificacao.ConsultarFormaExistente(codigo, descricao);
				List<Forma> forma = repositorioForma.CarregarPorEspecificacoes(especificacao).ToList();

				//Verificar se existe entidade cadastrada
				Especificacao<TabelaVerticalRepositorio> especificacaoEntidade = CadastroFormasEspecificacao.ConsultarEntidadesPorDescricaoETipo(comando.CodigoTipoEntidade, codigo, descricao);
				List<TabelaVerticalRepositorio> entidade = repositorioTabelaVerticalRepositorio.CarregarPorEspecificacoes(especificacaoEntidade).ToList();
				Especificacao<TabelaVerticalRepositorio> especIdentificador = CadastroFormasEspecificacao.ConsultarEntidadesPeloIdentificador(comando.CodigoTipoEntidade, codigo);
				var entidadesPorIdentificador = repositorioTabelaVerticalRepositorio.CarregarPorEspecificacoes(especIdentificador).AsQueryable();

				// No shape matches identifier and description: a new active shape is created with
				// both values in upper case.
				if (forma.Count() == 0)
				{
					Forma novaForma = new Forma
					{
						Descricao = descricao.ToUpper(),
						Identificador = codigo.ToUpper(),
						Tipo = 4,
						Apagado = "F",
						CodigoEmpresa = comando.CodigoEmpresa,
						StatusForma = (int)StatusForma.Ativa
					};

					if (referenciaLatitude != "")
					{
						// A value longer than nine characters is taken as degrees: "-23.5505199"
						// becomes "-23,5505199", parses to -23.5505199, and dividing by 0.000001
						// gives about -23550519.9, which Convert.ToInt32 rounds to -23550520.
						// Shorter values must already be integers in that scale, such as
						// "-23550520" (nine characters); "-23.55" makes Convert.ToInt32 throw and
						// the row fails. Double.Parse uses the current culture, so the comma form
						// relies on a culture whose decimal separator is the comma.
						if (referenciaLatitude.Length > 9)
							novaForma.ReferenciaLatitude = Convert.ToInt32(Double.Parse(referenciaLatitude.Replace(".", ",")) / 0.000001);
						else
							novaForma.ReferenciaLatitude = Convert.ToInt32(referenciaLatitude);
					}

					if (referenciaLongitude != "")
					{
						// Same conversion as latitude.
						if (referenciaLongitude.Length > 9)
							novaForma.ReferenciaLongitude = Convert.ToInt32(Double.Parse(referenciaLongitude.Replace(".", ",")) / 0.000001);
						else
							novaForma.ReferenciaLongitude = Convert.ToInt32(referenciaLongitude);
					}

					repositorioForma.Adicionar(novaForma);
					// Codigo is read only after this save, where it keys the cache message and the
					// entity links.
					repositorioForma.SaveChanges();

					//Envia comandos para atualizar cache das lojas
					EnviarComandoAtualizarCacheForma(novaForma.Codigo);

					// With no matching entity, SalvarEntidade creates a new group. Otherwise the
					// first matching entity's group is reused: its old shape links are removed,
					// its description value is set to the new upper-case description, and one link
					// to the new shape is added.
					if (entidade == null || entidade.Count() == 0)
					{
						//Salva descrição
						SalvarEntidade(codigo, descricao, comando, novaForma.Codigo, tabCampoCodigo.FirstOrDefault(), tabCampoDescricao.FirstOrDefault(), novaForma);
					}
					else
					{
						//Alterar o nome da entidade e salvar apenas o vinculo
						//Verificar se entidade já está cadastrada para forma informado.
						var repositorio = entidade.FirstOrDefault();

						Especificacao<TabelaVerticalRepositorioForma> especVinculoEntidadeForma = CadastroFormasEspecificacao.CarregarVinculoEntidadeFormaPorGrupo(repositorio.CodigoGrupo);
						RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas> repositorioEntidadeForma = new RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas>(_contextoAtual);
						List<TabelaVerticalRepositorioForma> listaEntidadeForma = repositorioEntidadeForma.CarregarPorEspecificacoes(especVinculoEntidadeForma).ToList();

						//Remover todas informações do grupo
						foreach (var grupo in listaEntidadeForma)
						{
							repositorioEntidadeForma.Remover(grupo);
						}
						// Removals are saved before the new link is added, so the group loses its
						// links to earlier shapes.
						repositorioEntidadeForma.SaveChanges();

						Especificacao<TabelaVerticalRepositorio> especIdentificadorAtual = CadastroFormasEspecificacao.CarregarEntidadePorCodigoGrupo(entidade.FirstOrDefault().CodigoGrupo, comando.CodigoTipoEntidade);
						// Reloaded to get every row of the group for this entity type, so the
						// description row can be found.
						entidade = repositorioTabelaVerticalRepositorio.CarregarPorEspecificacoes(especIdentificadorAtual).ToList();

						// The description row is the one whose CodigoCampo is among the
						// description field codes. If there is none, the description is left as is
						// but the link is still added.
						var repositorioDescricao = entidade.Where(r => tabCampoDescricao.Select(a => a.Codigo).Contains(r.CodigoCampo)).FirstOrDefault();
						if (repositorioDescricao != null)
						{
							repositorioDescricao.ValorString = novaForma.Descricao;
							repositorioTabelaVerticalRepositorio.Atualizar(repositorioDescricao);
							repositorioTabelaVerticalRepositorio.SaveChanges();
						}

						TabelaVerticalRepositorioForma repositorioEntidade = new TabelaVerticalRepositorioForma
						{
							CodigoForma = novaForma.Codigo,
							CodigoGrupo = repositorio.CodigoGrupo,
							Apagado = "F"
						};
						repositorioEntidadeForma.Adicionar(repositorioEntidade);
						repositorioEntidadeForma.SaveChanges();

					}
				}
				else
				{
					//Verificar o status da ultima forma
					RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas> repositorioRepForma = new RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas>(_contextoAtual);
					// Only non-deleted links (Apagado "F") of the first matching shape decide the
					// path below.
					Especificacao<TabelaVerticalRepositorioForma> especVinculoEntidadeForma = CadastroFormasEspecificacao.CarregarVinculoEntidadeFormaPorForma(forma.FirstOrDefault().Codigo);
					List<TabelaVerticalRepositorioForma> listaEntidadeForma = repositorioRepForma.CarregarPorEspecificacoes(especVinculoEntidadeForma).Where(a => a.Apagado.Equals("F")).ToList();

					if (listaEntidadeForma != null && listaEntidadeForma.Count() > 0)
					{
						// Group referenced by an active line: the shape itself is not changed.
						// Only the entity's description row is overwritten, with the stored
						// shape's description rather than the file's. If no description row is
						// found, the dereference throws and the catch returns a failure.
						if (ValidaEntidadeLinhaAtiva(listaEntidadeForma.FirstOrDefault().CodigoGrupo))
						{
							if (entidade.Count() == 0)
							{
								// With no entity matching the row, the group is taken from the
								// shape's link instead.
								Especificacao<TabelaVerticalRepositorio> especGrupo = CadastroFormasEspecificacao.CarregarEntidadePorCodigoGrupo(listaEntidadeForma.FirstOrDefault().CodigoGrupo, comando.CodigoTipoEntidade);
								List<TabelaVerticalRepositorio> entidadesDoGrupo = repositorioTabelaVerticalRepositorio.CarregarPorEspecificacoes(especGrupo).ToList();

								var repositorioDescricao = entidadesDoGrupo.Where(r => tabCampoDescricao.Select(e => e.Codigo).Contains(r.CodigoCampo)).FirstOrDefault();
								repositorioDescricao.ValorString = forma.FirstOrDefault().Descricao;
								repositorioTabelaVerticalRepositorio.Atualizar(repositorioDescricao);
								repositorioTabelaVerticalRepositorio.SaveChanges();
							}
							else
							{
								var repositorioDescricao = entidade.Where(r => tabCampoDescricao.Select(e => e.Codigo).Contains(r.CodigoCampo)).FirstOrDefault();
								repositorioDescricao.ValorString = forma.FirstOrDefault().Descricao;
								repositorioTabelaVerticalRepositorio.Atualizar(repositorioDescricao);
								repositorioTabelaVerticalRepositorio.SaveChanges();
							}
						}
						else
						{
							// The last non-deleted shape, in the order the repository returns
							// them, is taken as the most recent.
							Forma formaMaisRecente = forma.Where(x => x.Apagado == "F").LastOrDefault();

							// An active shape is updated in place, keeping its identifier and
							// description; coordinates change only when the file provides them.
							if (formaMaisRecente.StatusForma == (int)StatusForma.Ativa)
							{
								//Se a ultima entidade for ativa atualizar
								formaMaisRecente.Tipo = 4;
								formaMaisRecente.Apagado = "F";
								formaMaisRecente.CodigoEmpresa = comando.CodigoEmpresa;
								formaMaisRecente.StatusForma = (int)StatusForma.Ativa;

								if (referenciaLatitude != "")
								{
									if (referenciaLatitude.Length > 9)
										formaMaisRecente.ReferenciaLatitude = Convert.ToInt32(Double.Parse(referenciaLatitude.Replace(".", ",")) / 0.000001);
									else
										formaMaisRecente.ReferenciaLatitude = Convert.ToInt32(referenciaLatitude);
								}

								if (referenciaLongitude != "")
								{
									if (referenciaLongitude.Length > 9)
										formaMaisRecente.ReferenciaLongitude = Convert.ToInt32(Double.Parse(referenciaLongitude.Replace(".", ",")) / 0.000001);
									else
										formaMaisRecente.ReferenciaLongitude = Convert.ToInt32(referenciaLongitude);
								}

								repositorioForma.Atualizar(formaMaisRecente);
								repositorioForma.SaveChanges();

								//Envia comandos para atualizar cache das lojas
								EnviarComandoAtualizarCacheForma(formaMaisRecente.Codigo);
							}
							else
							{
								//Caso a forma seja inativa
								Forma formaNova = new Forma();
								{
									// An inactive shape gets a successor that points back through
									// CodigoFormaOrigem and keeps the old identifier. Its
									// description comes from the file and is not upper-cased here,
									// unlike the creation path.
									formaNova.Tipo = 4;
									formaNova.Apagado = "F";
									formaNova.CodigoEmpresa = comando.CodigoEmpresa;
									formaNova.StatusForma = (int)StatusForma.Ativa;
									formaNova.Descricao = descricao;
									formaNova.Identificador = formaMaisRecente.Identificador;
									formaNova.CodigoFormaOrigem = formaMaisRecente.Codigo;

									if (referenciaLatitude != "")
									{
										if (referenciaLatitude.Length > 9)
											formaNova.ReferenciaLatitude = Convert.ToInt32(Double.Parse(referenciaLatitude.Replace(".", ",")) / 0.000001);
										else
											formaNova.ReferenciaLatitude = Convert.ToInt32(referenciaLatitude);
									}

									if (referenciaLongitude != "")
									{
										if (referenciaLongitude.Length > 9)
											formaNova.ReferenciaLongitude = Convert.ToInt32(Double.Parse(referenciaLongitude.Replace(".", ",")) / 0.000001);
										else
											formaNova.ReferenciaLongitude = Convert.ToInt32(referenciaLongitude);
									}
								}
								repositorioForma.Adicionar(formaNova);
								repositorioForma.SaveChanges();

								//Envia comandos para atualizar cache das lojas
								EnviarComandoAtualizarCacheForma(formaNova.Codigo);

								RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas> repositorioEntidadeForma = new RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas>(_contextoAtual);
								Especificacao<TabelaVerticalRepositorioForma> especVinculoEntidadeFormaAntiga = CadastroFormasEspecificacao.CarregarVinculoEntidadeFormaPorForma(formaMaisRecente.Codigo);
								// The successor joins the group of the old shape's first
								// non-deleted link. If the old shape has none, FirstOrDefault
								// returns null and the dereference throws; the catch then returns
								// a failure after the new shape has already been saved.
								var listaEntidadeFormaAntiga = repositorioEntidadeForma.CarregarPorEspecificacoes(especVinculoEntidadeFormaAntiga).Where(a => a.Apagado.Equals("F"));

								if (listaEntidadeFormaAntiga != null)
								{
									TabelaVerticalRepositorioForma repositorioEntidade = new TabelaVerticalRepositorioForma();
									{
										repositorioEntidade.CodigoForma = formaNova.Codigo;
										repositorioEntidade.CodigoGrupo = listaEntidadeFormaAntiga.FirstOrDefault().CodigoGrupo;
										repositorioEntidade.Apagado = "F";
									}
									repositorioEntidadeForma.Adicionar(repositorioEntidade);
									repositorioEntidadeForma.SaveChanges();
								}
							}
						}
					}
					else
					{
						//Caso não exista entidade para edição alterar apenas descrição e forma
						var formaResult = forma.FirstOrDefault();
						// No live link: a new entity group is built from the stored shape's
						// identifier and description and linked to it, and the file's description
						// is not used.
						SalvarEntidade(formaResult.Identificador, formaResult.Descricao, comando, formaResult.Codigo, tabCampoCodigo.FirstOrDefault(), tabCampoDescricao.FirstOrDefault(), null);
					}

				}

				return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok." };
			}
			catch (Exception e)
			{
				// Any exception in this row, parse errors included, becomes a failure that makes
				// Executar stop; saves already made for this row are not undone here.
				return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar forma: " + e.Message };
			}
		}

		/// <summary>
		/// Creates one entity group with two rows, identifier and description, plus a link from the
		/// shape to that group.
		/// </summary>
		private void SalvarEntidade(string identificador, string descricao, ImportarFormaComando comando, int codigoForma,
			TabelaVerticalCampo tabCampoIdentificador, TabelaVerticalCampo tabCampoDescricao, Forma forma)
		{
			RepositorioComandoDominio<TabelaVerticalRepositorio, ContextoCadastroFormas> repositorioTabelaVerticalRepositorio = new RepositorioComandoDominio<TabelaVerticalRepositorio, ContextoCadastroFormas>(_contextoAtual);
			RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas> repositorioEntidadeForma = new RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas>(_contextoAtual);

			TabelaVerticalRepositorio repCod = new TabelaVerticalRepositorio()
			{
				Apagado = "F",
				CodigoCampo = tabCampoIdentificador.Codigo,
				CodigoTabela = comando.CodigoTipoEntidade,
				ValorString = identificador,
			};
			repositorioTabelaVerticalRepositorio.Adicionar(repCod);
			repositorioTabelaVerticalRepositorio.SaveChanges();

			// The group code is the identifier row's own Codigo, known only after the first save.
			// So the row is saved, given CodigoGrupo equal to Codigo, and saved again; the
			// description row and the link then reuse that value.
			repCod.CodigoGrupo = repCod.Codigo;
			repositorioTabelaVerticalRepositorio.Atualizar(repCod);
			repositorioTabelaVerticalRepositorio.SaveChanges();

			TabelaVerticalRepositorio repDesc = new TabelaVerticalRepositorio()
			{
				Apagado = "F",
				CodigoCampo = tabCampoDescricao.Codigo,
				CodigoTabela = comando.CodigoTipoEntidade,
				ValorString = descricao,
				CodigoGrupo = repCod.Codigo
			};
			repositorioTabelaVerticalRepositorio.Adicionar(repDesc);
			repositorioTabelaVerticalRepositorio.SaveChanges();

			TabelaVerticalRepositorioForma repFor = new TabelaVerticalRepositorioForma()
			{
				CodigoForma = codigoForma,
				CodigoGrupo = repCod.Codigo,
				Apagado = "F"
			};
			repositorioEntidadeForma.Adicionar(repFor);
			repositorioEntidadeForma.SaveChanges();
		}

		/// <summary>
		/// Returns true when the specification finds at least one LinhaEnlace for the group; the
		/// distinct line codes are counted only to test for any.
		/// </summary>
		private bool ValidaEntidadeLinhaAtiva(int codigoGrupo)
		{
			//Caso a entidade esteja sendo referenciada em alguma linha ativa retornar erro. 
			RepositorioComandoDominio<LinhaEnlace, ContextoCadastroFormas> repositorioLinhaEnl = new RepositorioComandoDominio<LinhaEnlace, ContextoCadastroFormas>(_contextoAtual);
			Especificacao<LinhaEnlace> especifiLinha = CadastroFormasEspecificacao.ConsultaLinhaAtivaPorEntidade(codigoGrupo);
			IEnumerable<int?> codigoLinhas = repositorioLinhaEnl.CarregarPorEspecificacoes(especifiLinha).Select(e => (int?)e.CodigoLinha).Distinct();
			if (codigoLinhas != null && codigoLinhas.Count() > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		#region IManipuladorComando<ImportarFormaComando>

		/// <summary>
		/// Guarda a transação aberta no campo, para PossuiTransacaoAberta.
		/// </summary>
		public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
		{
			// Defaults to ReadUncommitted when no level is given, and the transaction wraps the
			// same shared context.
			_transacao = new InfraEstrutura.Geral.CQRS.ContextoTransacao<ContextoCadastroFormas>(_contextoAtual, isolationLevel);

			return _transacao;
		}

		public bool PossuiTransacaoAberta()
		{
			// Nothing in this class sets the field back to null, so this stays true after the
			// first BeginTransaction.
			return _transacao != null;
		}

		#endregion IManipuladorComando<ImportarFormaComando>

		public void Dispose()
		{
			// Releases the shared context and, if any message was sent, the producer.
			if (_contextoAtual != null) _contextoAtual.Dispose();
			if (_produtor != null) _produtor.Dispose();
		}

		// Evento para atualizar cache da forma nas Lojas
		public bool EnviarComandoAtualizarCacheForma(int codigoForma)
		{
			// Publishes a cache-update event for one shape as JSON on the queue. Failures are
			// logged and reported as false; SalvarForma ignores the result, so a failed send does
			// not fail the row.
			try
			{
				Pacote<AtualizarCacheForma> pacoteComando = AtualizarCacheForma.GetPacoteEvento(codigoForma);
				// The producer is created on the first call and reused by the next ones; Dispose
				// releases it.
				_produtor = _produtor ?? Produtor.CreateInstance(TipoMQ.RotogramaImportarCacheFormas);
				_produtor.SendMessage(pacoteComando.ToJson());
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				return false;
			}
		}
	}
}
