/*
 * Handles the write side of a line editor. It saves new lines with their links, itineraries,
 * desvios, exclusion lists and rotogramas. It also updates, clones, activates and marks lines as
 * deleted, and checks that a line's identifier or description is not already taken. Writes go
 * through RepositorioComandoDominio instances built over the injected _servicoBD, with Dapper and
 * Firebird procedures for raw SQL. An update branches on the stored line's Ativo flag: an inactive
 * line is edited in place, while on an active line a changed link is closed and inserted again as
 * a new version. Rotogramas attach to itinerary and desvio points by sequence range.
 */
using AutoMapper;
using Contexto.EditorLinhas.DB;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Comandos;
using Dominio.EditorLinhas.Contratos.Dados;
using Dominio.EditorLinhas.Especificacao;
using Dominio.EditorLinhas.ObjetoValor;
using Dominio.Geral.Especificacoes;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

using Aplicacao.Geral;
using Renrotix;

namespace Dominio.EditorLinhas.Servicos.Dados
{
    /// <summary>
    /// Public entry points are SalvarLinha, AtualizarLinha, ClonarLinha, AtivarLinha, ExcluirLinha,
    /// AtualizaScreenshotLinha and VerificarIdentificadorDescricaoLinha. Every private helper
    /// builds its own repository over the same _servicoBD, except those that use repositorioLinha.
    /// Most helpers call SaveChanges themselves before returning, so one update is written as many
    /// separate saves rather than as one unit.
    /// </summary>
    public class EditorLinhasComandoServicoDadosBD : IEditorLinhasComandoServicoDados, IDisposable
    {

        #region Construtores

        /// <summary>
        /// Every repository in this class is constructed over this context, and ExecutarProcedure
        /// is called on it directly for the clone, consult and itinerary-delete procedures. Dispose
        /// disposes it.
        /// </summary>
        private IContextoComandoDominio<ContextoEditorLinhas> _servicoBD;
        /// <summary>
        /// Read side: rows are loaded here by code or by EditorLinhasEspecificacao specifications,
        /// changed in memory, and then handed to a repository's Atualizar so the change is written.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoEditorLinhas> _servicoConsulta;

        /// <summary>
        /// Built once in the constructor and reused by SalvarLinha, AtualizarLinha, AtivarLinha and
        /// atualizarValoresLinha. Other entity types get a new repository inside each method call.
        /// </summary>
        private RepositorioComandoDominio<Linha, ContextoEditorLinhas> repositorioLinha;
        /// <summary>
        /// Raw SQL path, used for the Firebird generator read, the batched itinerary and rotograma
        /// inserts, point-control description updates and the journey-table move in AtivarLinha.
        /// </summary>
        private IRepositoryDapper _repositoryDapper;


        public EditorLinhasComandoServicoDadosBD(
            IContextoComandoDominio<ContextoEditorLinhas> servicoBD,
            IConsultaEntidadesDominioServico<ContextoEditorLinhas> servicoConsulta, IRepositoryDapper repositoryDapper
        )
        {
            _servicoBD = servicoBD;
            _servicoConsulta = servicoConsulta;
            _repositoryDapper = repositoryDapper;

            // These AutoMapper maps are registered on the static Mapper every time an instance is
            // constructed. They cover the OV-to-entity conversions done later by MapearPara and
            // MapearListaPara.
            Mapper.CreateMap<LinhaEnlaceOV, LinhaEnlace>();
            Mapper.CreateMap<LinhaOV, Linha>();

            Mapper.CreateMap<EnlaceDesvioOV, EnlaceDesvio>();
            Mapper.CreateMap<EnlaceDesvioPontoOV, EnlaceDesvioPonto>();
            // The OV carries RestricaoDe and RestricaoAte as TimeSpan values that go into
            // DateTime.Now.Date.Add, while the entity stores a nullable DateTime. The map
            // therefore skips both, and every save path fills them itself by adding the time of
            // day to today's date.
            Mapper.CreateMap<RotogramaOV, Rotograma>()
                .ForMember(x => x.RestricaoDe, opt => opt.Ignore())
                .ForMember(x => x.RestricaoAte, opt => opt.Ignore());
            repositorioLinha = new RepositorioComandoDominio<Linha, ContextoEditorLinhas>(_servicoBD);
        }
        #endregion Construtores

        /// <summary>
        /// Loads the line by code, replaces only its Screenshot and saves it through a repository
        /// made for this call. There is no catch, so any exception from the load, the assignment or
        /// the save reaches the caller. Every path that returns yields true.
        /// </summary>
        public bool AtualizaScreenshotLinha(AtualizaScreenshotLinhaComando comando)
        {
            Linha linhaBD = _servicoConsulta.CarregarPorCodigo<Linha>(comando.CodigoLinha);
            RepositorioComandoDominio<Linha, ContextoEditorLinhas> repositorioComando = new RepositorioComandoDominio<Linha, ContextoEditorLinhas>(_servicoBD);

            linhaBD.Screenshot = comando.Screenshot;

            repositorioComando.Atualizar(linhaBD);
            repositorioComando.SaveChanges();

            return true;
        }

        /// <summary>
        /// Uniqueness is checked before anything is mapped, and a failed check is returned
        /// unchanged. The whole new graph is then built in memory: mapped line, links, rotogramas,
        /// itineraries and desvios. It is passed to repositorioLinha.Adicionar as one object and
        /// written by a single SaveChanges.
        /// </summary>
        public RespostaComando SalvarLinha(SalvarLinhaComando comando)
        {
            // Codigo is null because the line does not exist yet.
            // VerificarIdentificadorDescricaoLinha then skips PROC_CONSULTALINHA and compares
            // against every stored line.
            RespostaComando resposta = VerificarIdentificadorDescricaoLinha(new VerificacaoLinhaComando
            {
                Codigo = null,
                Identificador = comando.Linha.Identificador,
                Descricao = comando.Linha.Descricao,
                CodigoEmpresa = comando.Linha.Codigoempresa
            });
            if (!resposta.Sucesso)
            {
                return resposta;
            }
            
            Linha linha = comando.Linha.MapearPara<Linha>();
            Linha linhaRetorno = null;
            try
            {
                // A null or empty Enlaces list saves the line with no links and no rotogramas,
                // since rotogramas are only reached through the links and their desvios.
                if (comando.Linha.Enlaces != null && comando.Linha.Enlaces.Count > 0)
                {
                    SalvarLinhaEnlaces(linha, comando.Linha.Enlaces);
                }

                // The object returned by Adicionar, not the mapped one, is what the successful
                // response carries in Objeto.
                linhaRetorno = repositorioLinha.Adicionar(linha);
                repositorioLinha.SaveChanges();
            }
            catch (Exception ex)
            {
                // Any failure while building or saving the graph is passed to Logger.Error and
                // turned into Sucesso false with the fixed text "ERROR"; the exception itself is
                // not rethrown.
                Logger.Error(ex);
                return new RespostaComando
                {
                    Objeto = null,
                    Sucesso = false,
                    MensagemErro = "ERROR"
                };
            }

            return new RespostaComando
            {
                Objeto = linhaRetorno,
                Sucesso = true,
                MensagemSucesso = "OK"
            };
        }

        /// <summary>
        /// For each incoming link, maps it and fills in what the OV lacks. Its rotogramas are
        /// created first, then its itineraries and desvios are tied to those rotogramas and to the
        /// line, and finally the link is added to objLinha.LinhasEnlaces. Nothing is saved here;
        /// SalvarLinha saves the whole graph afterwards.
        /// </summary>
        private void SalvarLinhaEnlaces(Linha objLinha, ICollection<LinhaEnlaceOV> enlaces)
        {
            foreach (LinhaEnlaceOV linhaEnlaceOV in enlaces)
            {
                LinhaEnlace e = linhaEnlaceOV.MapearPara<LinhaEnlace>();

                // A new link starts active, and a fresh GUID string is generated per link, so two
                // links saved in one call never share IdentificadorGuid.
                e.Ativo = "T";
                e.Linha = objLinha;
                e.IdentificadorGuid = Guid.NewGuid().ToString();

                // Rotogramas must exist before the itineraries are processed, because the
                // itineraries pick their rotograma from this list by sequence range.
                List<Rotograma> listaRotogramasEnlace = SalvarRotogramasEnlace(linhaEnlaceOV, objLinha);

                // The itineraries checked here come from the mapped entity e, whereas the desvios
                // below are read from the OV.
                if (e.LinhasEnlacesItinerarios != null && e.LinhasEnlacesItinerarios.Count > 0)
                    SalvarLinhaEnlaceItinerarios(e, objLinha, listaRotogramasEnlace);

                if (linhaEnlaceOV.Desvios != null && linhaEnlaceOV.Desvios.Count > 0)
                    SalvarDesvios(linhaEnlaceOV, e, objLinha);

                objLinha.LinhasEnlaces.Add(e);
            }
        }

        /// <summary>
        /// Maps each desvio rotograma and marks it Apagado "F". Each one goes both into the
        /// returned list, used to match desvio points, and into objLinha.Rotogramas, so it is saved
        /// with the line. Unlike SalvarRotogramasEnlace, it does not set rotograma.Linha. A null or
        /// empty input returns an empty list.
        /// </summary>
        private List<Rotograma> SalvarRotogramasDesvios(ICollection<RotogramaOV> listaRotogramasOV, Linha objLinha)
        {
            List<Rotograma> resposta = new List<Rotograma>();

            if (listaRotogramasOV != null && listaRotogramasOV.Count > 0)
            {
                foreach (RotogramaOV rotogramaOV in listaRotogramasOV)
                {
                    Rotograma rotograma = rotogramaOV.MapearPara<Rotograma>();
                    rotograma.Apagado = "F";
                    // The restriction is a time of day placed on the day of saving: a RestricaoDe
                    // of 07:30 saved on any date becomes that date at 07:30:00.
                    if (rotogramaOV.RestricaoDe.HasValue)
                        rotograma.RestricaoDe = DateTime.Now.Date.Add(rotogramaOV.RestricaoDe.Value);
                    if (rotogramaOV.RestricaoAte.HasValue)
                        rotograma.RestricaoAte = DateTime.Now.Date.Add(rotogramaOV.RestricaoAte.Value);

                    resposta.Add(rotograma);
                    objLinha.Rotogramas.Add(rotograma);
                }
            }

            return resposta;
        }

        /// <summary>
        /// Each itinerary is given its link and, when the link has rotogramas, the first rotograma
        /// whose range contains its Sequencia. Parallel.ForEach is used; each iteration writes only
        /// to its own itinerary and only reads the shared list.
        /// </summary>
        private void SalvarLinhaEnlaceItinerarios(LinhaEnlace objLinhaEnlace, Linha linha, List<Rotograma> rotogramasEnlace)
        {
            Parallel.ForEach(objLinhaEnlace.LinhasEnlacesItinerarios, itinerario => {
                if (rotogramasEnlace.Count > 0)
                    itinerario.Rotograma = rotogramasEnlace.FirstOrDefault(r => r.SequenciaInicial <= itinerario.Sequencia && r.SequenciaFinal >= itinerario.Sequencia);

                itinerario.LinhaEnlace = objLinhaEnlace;
            });
        }

        /// <summary>
        /// Merges the OV's exclusion entries into the link. Entries with a Codigo already stored
        /// only have their Apagado flag copied onto the stored row. New entries are attached by
        /// code if the link is already stored, otherwise by navigation property, and then added.
        /// </summary>
        private void SalvarLinhaEnlacesExclusao(LinhaEnlace linhaEnlace, LinhaEnlaceOV linhaEnlaceOV)
        {
            RepositorioComandoDominio<LinhaEnlaceExclusao, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<LinhaEnlaceExclusao, ContextoEditorLinhas>(_servicoBD);

            if (linhaEnlaceOV.LinhasEnlacesExclusao != null)
            {
                foreach (LinhaEnlaceExclusao exclusao in linhaEnlaceOV.LinhasEnlacesExclusao)
                {
                    if (exclusao.Codigo > 0)
                    {
                        // First throws when the link's stored LinhasEnlacesExclusao has no entry
                        // with that Codigo, for example when that collection was never loaded.
                        LinhaEnlaceExclusao excluir = linhaEnlace.LinhasEnlacesExclusao.First(e => e.Codigo == exclusao.Codigo);
                        excluir.Apagado = exclusao.Apagado;
                        repositorio.Atualizar(excluir);
                    }
                    else
                    {
                        if (linhaEnlace.Codigo > 0)
                            exclusao.CodigoEnlace = linhaEnlace.Codigo;
                        else
                            exclusao.LinhaEnlace = linhaEnlace;

                        repositorio.Adicionar(exclusao);
                    }

                }
                // SaveChanges only runs when the OV list is present. With a null OV list nothing
                // is written, and if the stored link does have entries an error naming the link
                // code is logged instead.
                repositorio.SaveChanges();
            }
            else if (linhaEnlace.LinhasEnlacesExclusao != null && linhaEnlace.LinhasEnlacesExclusao.Count > 0)
            {
                Logger.Error(new Exception("Verificar lista de exclusão do cadastro de linhas! linhaEnlace[" + linhaEnlace.Codigo.ToString() + "]"));
            }
        }

        /// <summary>
        /// Same as SalvarRotogramasDesvios except that each rotograma also gets Linha set to
        /// objLinha. The result is the list SalvarLinhaEnlaces uses to match itinerary sequences,
        /// so its order decides ties between overlapping ranges.
        /// </summary>
        private List<Rotograma> SalvarRotogramasEnlace(LinhaEnlaceOV enlace, Linha objLinha)
        {
            List<Rotograma> resposta = new List<Rotograma>();

            if (enlace.Rotogramas != null && enlace.Rotogramas.Count > 0)
            {
                foreach (RotogramaOV rotogramaOV in enlace.Rotogramas)
                {
                    Rotograma rotograma = rotogramaOV.MapearPara<Rotograma>();

                    rotograma.Linha = objLinha;

                    if (rotogramaOV.RestricaoDe.HasValue)
                        rotograma.RestricaoDe = DateTime.Now.Date.Add(rotogramaOV.RestricaoDe.Value);
                    if (rotogramaOV.RestricaoAte.HasValue)
                        rotograma.RestricaoAte = DateTime.Now.Date.Add(rotogramaOV.RestricaoAte.Value);

                    rotograma.Apagado = "F";
                    objLinha.Rotogramas.Add(rotograma);
                    resposta.Add(rotograma);
                }
            }

            return resposta;
        }

        /// <summary>
        /// Maps each desvio onto the link with Apagado "F", creates that desvio's own rotogramas,
        /// and points each mapped desvio point back at its desvio and at the rotograma whose
        /// sequence range contains it. The link's EnlacesDesvios is then replaced by the new list.
        /// Rotogramas of one desvio are never matched against points of another.
        /// </summary>
        private void SalvarDesvios(LinhaEnlaceOV enlaceOV, LinhaEnlace enlace, Linha objLinha)
        {
            IList<EnlaceDesvio> desvios = new List<EnlaceDesvio>();

            foreach (EnlaceDesvioOV desvioOV in enlaceOV.Desvios)
            {
                EnlaceDesvio desvio = desvioOV.MapearPara<EnlaceDesvio>();
                desvio.LinhaEnlace = enlace;
                desvio.Apagado = "F";

                List<Rotograma> listaRotogramasEnlace = SalvarRotogramasDesvios(desvioOV.Rotogramas, objLinha);

                // The points iterated here come from the mapped desvio, not from desvioOV.Pontos.
                foreach (EnlaceDesvioPonto ponto in desvio.Pontos)
                {
                    ponto.Desvio = desvio;
                    if (listaRotogramasEnlace.Count > 0)
                        ponto.Rotograma = listaRotogramasEnlace.FirstOrDefault(r => r.SequenciaInicial <= ponto.Sequencia && r.SequenciaFinal >= ponto.Sequencia);
                }

                desvios.Add(desvio);
            }
            enlace.EnlacesDesvios = desvios;
        }
        
        /// <summary>
        /// Delegates cloning entirely to PROC_CLONARLINHA, passing the line code and a "T"/"F" flag
        /// built from IsCloneOrigem. The procedure's integer result is returned unchanged.
        /// </summary>
        public int ClonarLinha(ClonarLinhaComando comando)
        {
            var pCodigoLinha = new FbParameter("CODIGO_LINHA", comando.CodigoLinha);
            var pCloneOrigem = new FbParameter("CLONE_ORIGEM", comando.IsCloneOrigem ? "T":"F");

            return _servicoBD.ExecutarProcedure<int>("PROC_CLONARLINHA", pCodigoLinha, pCloneOrigem);
        }

        /// <summary>
        /// Flow: uniqueness check, reload the stored line and its links, entities and rotogramas,
        /// copy scalar fields, sync entities, then branch on the stored Ativo flag to change links.
        /// It ends with one Atualizar and SaveChanges on the line. Any exception is logged and the
        /// method returns null, not a RespostaComando with Sucesso false as SalvarLinha does.
        /// </summary>
        public RespostaComando AtualizarLinha(AtualizarLinhaComando comando)
        {
            // Passing the line's own Codigo lets the check call PROC_CONSULTALINHA for it, so the
            // line is not reported as conflicting with its own identifier or description.
            RespostaComando resposta = VerificarIdentificadorDescricaoLinha(new VerificacaoLinhaComando
            {
                Codigo = comando.Linha.Codigo,
                Identificador = comando.Linha.Identificador,
                Descricao = comando.Linha.Descricao,
                CodigoEmpresa = comando.Linha.Codigoempresa
            });

            if (!resposta.Sucesso)
            {
                return resposta;
            }

            try
            {
                // The line is looked up by company and code together, through a specification
                // rather than CarregarPorCodigo.
                IEspecificacao<Linha> especificacao = EditorLinhasEspecificacao.CarregarLinhaPorCodigoLinha(comando.Linha.Codigoempresa, comando.Linha.Codigo);
                Linha linhaBanco = _servicoConsulta.CarregarPorEspecificacoes(especificacao).FirstOrDefault();

                IEspecificacao<LinhaEnlace> especificacaoEnlaces = 
                    EditorLinhasEspecificacao.CarregarEnlacesPorLinha(linhaBanco.Codigo);

                IEspecificacao<LinhaEntidade> especificacaoEntidades = 
                    EditorLinhasEspecificacao.CarregarEntidadesPorLinha(linhaBanco.Codigo);

                IEspecificacao<Rotograma> especificacaoRotogramas = 
                    EditorLinhasEspecificacao.CarregarRotogramasPorLinha(linhaBanco.Codigo);


                // Links (with their itineraries), entities and rotogramas are each loaded by their
                // own specification and assigned to the stored line. The helpers below rely on
                // these loaded lists to find stored rows by Codigo.
                linhaBanco.LinhasEnlaces = _servicoConsulta.CarregarPorEspecificacoes(especificacaoEnlaces, 
                    le => le.LinhasEnlacesItinerarios).ToList();
                linhaBanco.LinhasEntidades = _servicoConsulta.CarregarPorEspecificacoes(especificacaoEntidades).ToList();
                linhaBanco.Rotogramas = _servicoConsulta.CarregarPorEspecificacoes(especificacaoRotogramas).ToList();

                if (linhaBanco == null)
                    return null;

                // Only the scalar fields of the mapped line are used afterwards. Its collections
                // are cleared, and entities are taken straight from the command's own
                // LinhaEntidade list, while links are read later from comando.Linha.Enlaces.
                Linha linhaAtual = comando.Linha.MapearPara<Linha>();

                linhaAtual.LinhasEnlaces = null;
                linhaAtual.LinhasEntidades = null;
                linhaAtual.Rotogramas = null;

                linhaAtual.LinhasEntidades = comando.Linha.LinhasEntidades;
                // Point-control entities flagged as being edited also get their description
                // rewritten through raw SQL. atualizaPontoDescricao catches its own errors, so a
                // failure there does not stop the update.
                List<LinhaEntidade> alterarPonto = comando.Linha.LinhasEntidades
                    .Where(x => x.Tipo == (int)EntidadeClienteTipo.PontoControle && x.IsEditando).ToList();
                if (alterarPonto.Any())
                    atualizaPontoDescricao(alterarPonto);

                // Scalar fields go first, then entities; both work on linhaBanco, which is the
                // object finally passed to repositorioLinha.
                atualizarValoresLinhaNovo(linhaAtual, linhaBanco);
                AtualizarLinhasEntidades(linhaAtual, linhaBanco);

                if (comando.Linha.Enlaces != null)
                {
                    // Uses the stored Ativo value, already overwritten by
                    // atualizarValoresLinhaNovo with the incoming Ativo. With "F" the links are
                    // changed in place; otherwise each changed link is versioned.
                    if (linhaBanco.Ativo == "F")
                    {
                        atualizarEnlaceNovo(linhaBanco, comando);
                    }
                    else
                    {
                        AtualizarEnlaceLinhaAtivaNovo(comando, linhaBanco);
                    }
                }

                repositorioLinha.Atualizar(linhaBanco);
                repositorioLinha.SaveChanges();
                resposta = new RespostaComando
                {
                    Objeto = linhaBanco,
                    Sucesso = true,
                    MensagemSucesso = "OK"
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                resposta = null;
            }
            

            return resposta;
        }

        /// <summary>
        /// Used for lines whose Ativo is not "F". Existing links with EnlaceAlterado false are left
        /// untouched. A changed link is closed, its rotogramas are recreated as new rows, it is
        /// inserted again as a new version with its desvios, and the rotogramas its old version no
        /// longer uses are marked deleted. One SaveChanges at the end writes the closed and new
        /// link rows.
        /// </summary>
        private void AtualizarEnlaceLinhaAtivaNovo(AtualizarLinhaComando comando, Linha linhaBanco)
        {
            RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas> repositorio = 
                new RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas>(_servicoBD);

            if (comando.Linha.Enlaces != null && comando.Linha.Enlaces.Count > 0)
            {
                foreach (LinhaEnlaceOV enlaceOV in comando.Linha.Enlaces)
                {
                    // A new link has no stored version to close, so it is inserted as on a line
                    // not yet active.
                    if (enlaceOV.Codigo <= 0)
                        InsereEnlaceNovo(enlaceOV, linhaBanco);
                    //se o enlace foi alterado inserir o anterior como inativo e inserir o novo enlace
                    else if (enlaceOV.EnlaceAlterado)
                    {
                        // The stored link is found in linhaBanco.LinhasEnlaces loaded by
                        // AtualizarLinha; First throws if the OV's Codigo is not among them.
                        LinhaEnlace linhaEnlaceBanco = linhaBanco.LinhasEnlaces.First(e => e.Codigo == enlaceOV.Codigo);
                        // Closing sets Ativo "F", and VigenciaAte and DataFinalizado to the
                        // current time, which keeps the old version as history. CodigoUsuario is
                        // only overwritten when the command carries a positive user code.
                        linhaEnlaceBanco.Ativo = "F";
                        linhaEnlaceBanco.VigenciaAte = DateTime.Now;
                        linhaEnlaceBanco.DataFinalizado = DateTime.Now;

                        if (comando.CodigoUsuario > 0)
                            linhaEnlaceBanco.CodigoUsuario = comando.CodigoUsuario;
                        repositorio.Atualizar(linhaEnlaceBanco);

                        // Runs before the OV is mapped, so the newly saved rotogramas are already
                        // set on the OV's itineraries when novoEnlace is built from it.
                        SetarRotogramasEnlaceItinerarioLinhaAtiva(enlaceOV, linhaBanco);

                        LinhaEnlace novoEnlace = enlaceOV.MapearPara<LinhaEnlace>();
                        // Codigo is reset to 0 so the mapped link is added as a new row rather
                        // than matched to the closed one. The new version becomes valid from now.
                        novoEnlace.Codigo = 0;
                        novoEnlace.Ativo = "T";
                        novoEnlace.VigenciaDe = DateTime.Now;

                        if (enlaceOV.Desvios != null && enlaceOV.Desvios.Count > 0)
                        {
                            // Desvio rotogramas are likewise saved as new rows and set on the OV's
                            // desvio points before MapearListaPara builds the desvios. Each mapped
                            // desvio is then marked not deleted.
                            SetarRotogramasEnlaceItinerarioDesvioLinhaAtiva(enlaceOV, linhaBanco);

                            novoEnlace.EnlacesDesvios = enlaceOV.Desvios.MapearListaPara<EnlaceDesvio>().ToList();
                            novoEnlace.EnlacesDesvios.Each(ed => ed.Apagado = "F");
                        }

                        repositorio.Adicionar(novoEnlace);
                        // Receives the OV, whose Codigo is still the closed link's code, so the
                        // stored itineraries compared are those of the old version.
                        RemoveRotogramasLinhaEnlace(enlaceOV, linhaBanco);
                    }
                }
                repositorio.SaveChanges();
            }
        }

        /// <summary>
        /// Compares the rotograma codes used by the link's stored itineraries with those on the
        /// OV's itineraries, and marks the stored ones no longer used as deleted, with VigenciaAte
        /// now. Example: stored codes {5, 7, 9} and OV codes {7} mark 5 and 9. When the OV has no
        /// itinerary list at all, every stored code is marked.
        /// </summary>
        private void RemoveRotogramasLinhaEnlace(LinhaEnlaceOV enlace, Linha linhaBanco)
        {
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio = 
                new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            List<int> rotogramasBD = new List<int>();
            IEnumerable<LinhaEnlaceItinerario> itinerarios = 
                _servicoConsulta.CarregarPorEspecificacoes(
                    EditorLinhasEspecificacao.CarregarItinerarioPorEnlace(enlace.Codigo));

            if (itinerarios != null)
            {
                // Itineraries without a rotograma are skipped and repeated codes collapse, so each
                // rotograma is handled once.
                rotogramasBD = itinerarios.ToList()
                    .Where(a => a.CodigoRotograma != null).Select(a => a.CodigoRotograma.Value)
                    .Distinct().ToList();
            }

            if (rotogramasBD != null && rotogramasBD.Count > 0)
            {
                if (enlace.LinhasEnlacesItinerarios != null)
                {
                    List<int> rotogramasTela = enlace.LinhasEnlacesItinerarios
                    .Where(a => a.CodigoRotograma != null).Select(a => a.CodigoRotograma.Value).ToList();

                    List<int> rotogramasExcluir = rotogramasBD.Where(a => !rotogramasTela.Contains(a)).ToList();

                    if (rotogramasExcluir != null)
                    {
                        rotogramasExcluir.ForEach(r =>
                        {
                            // Rotogramas are looked up in linhaBanco.Rotogramas, and a code not
                            // found there is skipped silently.
                            Rotograma rotograma = linhaBanco.Rotogramas.FirstOrDefault(c => c.Codigo == r);
                            if (rotograma != null)
                            {
                                rotograma.Apagado = "T";
                                rotograma.VigenciaAte = DateTime.Now;

                                repositorio.Atualizar(rotograma);
                            }
                        });
                    }
                }
                else
                {
                    // In this branch each rotograma is reloaded by code instead of taken from the
                    // line's loaded list.
                    rotogramasBD.ForEach(r => {
                        Rotograma rotograma = _servicoConsulta.CarregarPorCodigo<Rotograma>(r);
                        rotograma.Apagado = "T";
                        rotograma.VigenciaAte = DateTime.Now;
                    repositorio.Atualizar(rotograma);
                });
                }

                repositorio.SaveChanges();
            }
        }

        /// <summary>
        /// Saves the OV link's rotogramas as new rows via AdicionarRotogramasLinhaAtiva, then
        /// assigns to each OV itinerary the first saved rotograma whose range contains its
        /// Sequencia. When no rotogramas are saved, the itineraries keep whatever Rotograma they
        /// already had.
        /// </summary>
        private void SetarRotogramasEnlaceItinerarioLinhaAtiva(LinhaEnlaceOV enlaceOV, Linha linhaBanco)
        {
            List<Rotograma> rotogramas = AdicionarRotogramasLinhaAtiva(enlaceOV.Rotogramas, linhaBanco);

            if (rotogramas.Count > 0)
            {
                if (enlaceOV.LinhasEnlacesItinerarios != null && enlaceOV.LinhasEnlacesItinerarios.Count > 0)
                {
                    // The parallel loop writes only each itinerary's own Rotograma and reads the
                    // shared list.
                    Parallel.ForEach(enlaceOV.LinhasEnlacesItinerarios, ponto => {
                        ponto.Rotograma = rotogramas.FirstOrDefault(r => r.SequenciaInicial <= ponto.Sequencia && r.SequenciaFinal >= ponto.Sequencia);
                    });
                }
            }
        }

        /// <summary>
        /// Per desvio, the desvio's rotogramas are saved as new rows and matched to that desvio's
        /// own points by sequence range. A desvio without rotogramas leaves its points as they are.
        /// enlaceOV.Desvios must not be null; the caller checks that first.
        /// </summary>
        private void SetarRotogramasEnlaceItinerarioDesvioLinhaAtiva(LinhaEnlaceOV enlaceOV, Linha linhaBanco)
        {
            foreach (EnlaceDesvioOV desvioOV in enlaceOV.Desvios)
            {
                List<Rotograma> rotogramas = AdicionarRotogramasLinhaAtiva(desvioOV.Rotogramas, linhaBanco);

                if (rotogramas.Count > 0)
                {
                    foreach (EnlaceDesvioPonto ponto in desvioOV.Pontos)
                    {
                        ponto.Rotograma = rotogramas.FirstOrDefault(r => r.SequenciaInicial <= ponto.Sequencia && r.SequenciaFinal >= ponto.Sequencia);
                    }
                }  
            }
        }

        /// <summary>Adicionar rotogramas do enlace e desvios a linha ativa.</summary>
        /// <param name="rotogramas">The rotogramas.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        /// <returns></returns>
        private List<Rotograma> AdicionarRotogramasLinhaAtiva(ICollection<RotogramaOV> rotogramas, Linha linhaBanco)
        {
            // Every OV rotograma is copied field by field into a new Rotograma, without its
            // Codigo, so an active line never reuses a stored rotograma row. The returned list
            // holds the objects Adicionar returned. A null or empty input returns an empty list
            // and skips SaveChanges.
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio =
            new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);
            List<Rotograma> resposta = new List<Rotograma>();

            if (rotogramas != null && rotogramas.Count > 0)
            {
                foreach (RotogramaOV rotogramaAtual in rotogramas)
                {
                    // Only the fields listed are carried over; vigencia and origin fields are left
                    // at their defaults. CodigoLinha is set by code, not by navigation property.
                    Rotograma rotogramaNovo = new Rotograma();
                    rotogramaNovo.CodigoLinha = linhaBanco.Codigo;
                    rotogramaNovo.Apagado = "F";
                    rotogramaNovo.Descricao = rotogramaAtual.Descricao;
                    rotogramaNovo.ParadaPermitida = rotogramaAtual.ParadaPermitida;
                    rotogramaNovo.PossuiRestricaoHorario = rotogramaAtual.PossuiRestricaoHorario;
                    if (rotogramaAtual.RestricaoDe.HasValue)
                        rotogramaNovo.RestricaoDe = DateTime.Now.Date.Add(rotogramaAtual.RestricaoDe.Value);
                    if (rotogramaAtual.RestricaoAte.HasValue)
                        rotogramaNovo.RestricaoAte = DateTime.Now.Date.Add(rotogramaAtual.RestricaoAte.Value);
                    rotogramaNovo.VelocidadeComChuva = rotogramaAtual.VelocidadeComChuva;
                    rotogramaNovo.VelocidadeSemChuva = rotogramaAtual.VelocidadeSemChuva;
                    rotogramaNovo.SequenciaInicial = rotogramaAtual.SequenciaInicial;
                    rotogramaNovo.SequenciaFinal = rotogramaAtual.SequenciaFinal;

                    resposta.Add(repositorio.Adicionar(rotogramaNovo));
                }
                repositorio.SaveChanges();
            }

            return resposta;
        }

        /// <summary>
        /// Gathers the rotogramas of every link in the command, plus those of every desvio when the
        /// command's line carries its own non-empty Rotogramas list, and passes each mapped one to
        /// Adicionar before one SaveChanges.
        /// </summary>
        private void AdicionarRotogramasEnlacesEDesvios(
            AtualizarLinhaComando comando, LinhaEnlaceOV enlaceOV, Linha linhaBanco)
        {
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio =
                    new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            List<Rotograma> listaRotogramas = new List<Rotograma>();

            IEnumerable<RotogramaOV> rotogramas = comando.Linha.Enlaces.SelectMany(le => le.Rotogramas);
            if (rotogramas != null && rotogramas.Any())
            {
                listaRotogramas.AddRange(rotogramas.MapearListaPara<Rotograma>().ToList());
            }

            // The desvio rotogramas are only added when comando.Linha.Rotogramas is non-empty,
            // even if the desvios carry rotogramas of their own.
            List<EnlaceDesvioOV> desvios = comando.Linha.Enlaces.SelectMany(le => le.Desvios).ToList();
            if (desvios != null && desvios.Count > 0)
            {
                rotogramas = desvios.SelectMany(d => d.Rotogramas);
                if (comando.Linha.Rotogramas != null && comando.Linha.Rotogramas.Count > 0)
                {
                    listaRotogramas.AddRange(rotogramas.MapearListaPara<Rotograma>().ToList());
                }
            }

            foreach (Rotograma item in listaRotogramas)
            {
                if (linhaBanco.Rotogramas.Count(i => i.Codigo == item.Codigo) == 0)
                    repositorio.Adicionar(item);
                else
                    repositorio.Adicionar(item);
            }

            repositorio.SaveChanges();
        }

        /// <summary>Atualizar enlace novo.</summary>
        /// <param name="linhaBanco">The linha banco.</param>
        /// <param name="comando">The comando.</param>
        private void atualizarEnlaceNovo(Linha linhaBanco, AtualizarLinhaComando comando) {
            // Used when the stored line is inactive. Links with a positive Codigo are updated in
            // place against their stored row, found by code in linhaBanco.LinhasEnlaces (First
            // throws if it is missing); any other link is inserted as new.
            if (comando.Linha.Enlaces != null)
            {
                foreach (LinhaEnlaceOV enlaceOV in comando.Linha.Enlaces)
                {
                    if (enlaceOV.Codigo > 0)
                        AtualizaEnlaceExistente(enlaceOV, linhaBanco.LinhasEnlaces.First(c => c.Codigo == enlaceOV.Codigo), linhaBanco);
                    else
                        InsereEnlaceNovo(enlaceOV, linhaBanco);
                }
            }
        }

        /// <summary>
        /// Inserts one new link and then its children. The OV is stamped first (line code, Ativo
        /// "T", Apagado "F", new GUID) so the mapped entity carries those values. The link row is
        /// added and saved on its own before itineraries, desvios, exclusions and PontosOnibus are
        /// written from the OV by their own methods.
        /// </summary>
        private void InsereEnlaceNovo(LinhaEnlaceOV enlaceOV, Linha linhaBanco)
        {
            RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas> repositorio = 
                new RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas>(_servicoBD);

            enlaceOV.CodigoLinha = linhaBanco.Codigo;
            enlaceOV.Ativo = "T";
            enlaceOV.Apagado = "F";
            enlaceOV.IdentificadorGuid = Guid.NewGuid().ToString();

            LinhaEnlace enlaceNovo = enlaceOV.MapearPara<LinhaEnlace>();
            // The mapped child collections are replaced with empty lists, so the link row is added
            // without children. This also makes AtualizaDesviosNovo and AtualizaListaPontosOnibus
            // see an empty stored list, so nothing is marked deleted or removed for a new link.
            enlaceNovo.LinhasEnlacesItinerarios = new List<LinhaEnlaceItinerario>();
            enlaceNovo.LinhasEnlacesExclusao = new List<LinhaEnlaceExclusao>();
            enlaceNovo.EnlacesDesvios = new List<EnlaceDesvio>();
            enlaceNovo.LinhasEnlacesPontosOnibus = new List<LinhaEnlacePontoOnibus>();
            enlaceNovo = repositorio.Adicionar(enlaceNovo);
            repositorio.SaveChanges();

            // Each of these uses enlaceNovo as returned by Adicionar, and checks its Codigo to
            // choose between setting a foreign-key code and setting a navigation property.
            InsereItinerarioNovo(enlaceOV, enlaceNovo, linhaBanco);
            AtualizaDesviosNovo(enlaceOV, enlaceNovo, linhaBanco);
            SalvarLinhaEnlacesExclusao(enlaceNovo, enlaceOV);
            AtualizaListaPontosOnibus(enlaceOV, enlaceNovo);
        }
        
        /// <summary>Insere itinerários novos.</summary>
        /// <param name="enlaceOV">The enlace ov.</param>
        /// <param name="enlaceNovo">The enlace novo.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        private void InsereItinerarioNovo(LinhaEnlaceOV enlaceOV, LinhaEnlace enlaceNovo, Linha linhaBanco)
        {
            // Only when the OV has itineraries: saves the link's rotogramas (updating stored ones,
            // inserting new ones), then ties each itinerary to the new link and to the rotograma
            // covering its Sequencia and adds it. With no itineraries, the link's rotogramas are
            // not saved here at all.
            RepositorioComandoDominio<LinhaEnlaceItinerario, ContextoEditorLinhas> repositorio = 
                new RepositorioComandoDominio<LinhaEnlaceItinerario, ContextoEditorLinhas>(_servicoBD);

            if (enlaceOV.LinhasEnlacesItinerarios != null && enlaceOV.LinhasEnlacesItinerarios.Count > 0)
            {
                List<Rotograma> listaRotogramasEnlace = SalvarLinhasRotogramasNovo(enlaceOV.Rotogramas, linhaBanco);

                // ToList takes a snapshot of the OV's collection before it is walked with ForEach.
                enlaceOV.LinhasEnlacesItinerarios.ToList().ForEach(itinerario => {
                    itinerario.LinhaEnlace = enlaceNovo;

                    if (listaRotogramasEnlace.Count > 0)
                        itinerario.Rotograma = listaRotogramasEnlace.FirstOrDefault(r => r.SequenciaInicial <= itinerario.Sequencia && r.SequenciaFinal >= itinerario.Sequencia);

                    repositorio.Adicionar(itinerario);
                });

                repositorio.SaveChanges();
            }
        }

        /// <summary>Atualiza enlace existente novo.</summary>
        /// <param name="enlaceOV">The enlace ov.</param>
        /// <param name="linhaEnlace">The linha enlace.</param>
        private void AtualizaEnlaceExistente(LinhaEnlaceOV enlaceOV, LinhaEnlace linhaEnlace, Linha linhaBanco)
        {
            // Does nothing unless EnlaceAlterado is true. Order matters: rotograma cleanup reads
            // the stored itineraries before AtualizaItinerarioNovo deletes and rewrites them. The
            // stored desvios are reloaded with their Pontos before
            // ExcluirRotogramasAtualizacaoEnlaceDesvioNovo reads them. The reloaded desvios,
            // exclusions and PontosOnibus are the stored lists that the last three calls compare
            // against.
            try {
                if (enlaceOV.EnlaceAlterado)
                {
                    RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas> repositorio = new RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas>(_servicoBD);
                    RepositorioComandoDominio<LinhaEnlaceExclusao, ContextoEditorLinhas> repositorioLinhaEnlaceExclusao = new RepositorioComandoDominio<LinhaEnlaceExclusao, ContextoEditorLinhas>(_servicoBD);
                    RepositorioComandoDominio<LinhaEnlacePontoOnibus, ContextoEditorLinhas> repositorioLinhaEnlacePontoOnibus = new RepositorioComandoDominio<LinhaEnlacePontoOnibus, ContextoEditorLinhas>(_servicoBD);
                    RepositorioComandoDominio<EnlaceDesvio, ContextoEditorLinhas> repositorioEnlaceDesvio = new RepositorioComandoDominio<EnlaceDesvio, ContextoEditorLinhas>(_servicoBD);
                    RepositorioComandoDominio<EnlaceDesvioPonto, ContextoEditorLinhas> repositorioEnlaceDesvioPonto = new RepositorioComandoDominio<EnlaceDesvioPonto, ContextoEditorLinhas>(_servicoBD);

                    // Copies the OV's link fields (descriptions, tolerances, compressions,
                    // vigencia, entity groups, terminal) onto the tracked stored link.
                    setarValoresEnlace(enlaceOV, linhaEnlace);
                    ExcluirRotogramasAtualizacaoEnlaceNovo(enlaceOV, linhaEnlace, linhaBanco);
                    // Itineraries are fully replaced here: every stored itinerary of the link is
                    // deleted by procedure and the OV's itineraries are inserted again by raw SQL.
                    AtualizaItinerarioNovo(enlaceOV, linhaEnlace, linhaBanco);

                    repositorio.Atualizar(linhaEnlace);

                    // The desvios, exclusions and PontosOnibus are read fresh from the database,
                    // and each row is passed to NaoModificado on its matching repository before
                    // the saves below.
                    linhaEnlace.EnlacesDesvios = _servicoConsulta.CarregarPorEspecificacoes(EditorLinhasEspecificacao.CarregarDesviosPorEnlace(linhaEnlace.Codigo), t => t.Pontos).ToList();
                    linhaEnlace.EnlacesDesvios.Each(ed => {
                        repositorioEnlaceDesvio.NaoModificado(ed);
                        ed.Pontos.Each(p => repositorioEnlaceDesvioPonto.NaoModificado(p));
                    });
                    
                    linhaEnlace.LinhasEnlacesExclusao = _servicoConsulta.CarregarPorEspecificacoes(EditorLinhasEspecificacao.CarregarListaExclusaoPorEnlace(linhaEnlace.Codigo)).ToList(); 
                    linhaEnlace.LinhasEnlacesExclusao.Each(ed => repositorioLinhaEnlaceExclusao.NaoModificado(ed));

                    linhaEnlace.LinhasEnlacesPontosOnibus = _servicoConsulta.CarregarPorEspecificacoes(EditorLinhasEspecificacao.CarregarListaPontoOnibusPorEnlace(linhaEnlace.Codigo)).ToList();
                    linhaEnlace.LinhasEnlacesPontosOnibus.Each(ed => repositorioLinhaEnlacePontoOnibus.NaoModificado(ed));

                    // Needs linhaEnlace.EnlacesDesvios loaded with Pontos, which is why it comes
                    // after the reload above.
                    ExcluirRotogramasAtualizacaoEnlaceDesvioNovo(enlaceOV, linhaEnlace, linhaBanco);

                    
                    // The five repositories are saved one after another, link first; each
                    // SaveChanges is a separate call.
                    repositorio.SaveChanges();
                    repositorioLinhaEnlaceExclusao.SaveChanges();
                    repositorioLinhaEnlacePontoOnibus.SaveChanges();
                    repositorioEnlaceDesvio.SaveChanges();
                    repositorioEnlaceDesvioPonto.SaveChanges();

                    // These three run after the saves above and write their own changes, each with
                    // its own SaveChanges.
                    AtualizaDesviosNovo(enlaceOV, linhaEnlace, linhaBanco);
                    SalvarLinhaEnlacesExclusao(linhaEnlace, enlaceOV);
                    AtualizaListaPontosOnibus(enlaceOV, linhaEnlace);
                }
            } catch(Exception ex)
            {
                // A failure anywhere in this method is passed to Logger.Info with only its message
                // and is not rethrown. AtualizarLinha then carries on with the other links and
                // still saves the line and reports success.
                Logger.Info("Erro ao salvar linha: " + ex.Message, TipoInfoLogger.Geral);
            }

        }
        
        /// <summary>Atualiza desvio novo.</summary>
        /// <param name="enlaceOV">The enlace ov.</param>
        /// <param name="linhaEnlace">The linha enlace.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        private void AtualizaDesviosNovo(LinhaEnlaceOV enlaceOV, LinhaEnlace linhaEnlace, Linha linhaBanco)
        {
            // Merges the OV desvios into the link's stored ones. A desvio with a Codigo is found
            // in the stored list, taken out of it, given the new description and index range, and
            // has its points rewritten. A desvio without a Codigo is created. Whatever remains in
            // the stored list afterwards is marked Apagado "T". Example: stored {3, 4} and OV {3,
            // new} update 3, add one and mark 4.
            RepositorioComandoDominio<EnlaceDesvio, ContextoEditorLinhas> repositorio = 
                new RepositorioComandoDominio<EnlaceDesvio, ContextoEditorLinhas>(_servicoBD);

            List<EnlaceDesvio> desviosBanco = linhaEnlace.EnlacesDesvios != null ? linhaEnlace.EnlacesDesvios.ToList() : new List<EnlaceDesvio>();

            if (enlaceOV.Desvios != null && enlaceOV.Desvios.Count > 0)
            {
                foreach (EnlaceDesvioOV desvio in enlaceOV.Desvios)
                {
                    // First throws when the code is not among the stored desvios, for example a
                    // desvio of another link.
                    if (desvio.Codigo > 0)
                    {
                        EnlaceDesvio desvioBanco = desviosBanco.First(c => c.Codigo == desvio.Codigo);
                        desviosBanco.Remove(desvioBanco);
                        desvioBanco.Descricao = desvio.Descricao;
                        desvioBanco.IndexInicial = desvio.IndexInicial;
                        desvioBanco.IndexFinal = desvio.IndexFinal;
                        DesvioPontos(desvioBanco, desvio, linhaBanco);
                        repositorio.Atualizar(desvioBanco);
                    }
                    else
                    {
                        EnlaceDesvio desvioNovo = new EnlaceDesvio();
                        desvioNovo.Apagado = "F";
                        desvioNovo.Descricao = desvio.Descricao;
                        desvioNovo.IndexInicial = desvio.IndexInicial;
                        desvioNovo.IndexFinal = desvio.IndexFinal;

                        // A stored link is referenced by its code; a link not yet given a Codigo
                        // is referenced by the object itself, so the relation can be resolved when
                        // it is saved.
                        if (linhaEnlace.Codigo > 0)
                        {
                            desvioNovo.CodigoEnlace = linhaEnlace.Codigo;
                        }
                        else
                        {
                            desvioNovo.LinhaEnlace = linhaEnlace;
                        }

                        repositorio.Adicionar(desvioNovo);
                        // Called after Adicionar, so DesvioPontos receives the same tracked desvio
                        // object its points will point to.
                        DesvioPontos(desvioNovo, desvio, linhaBanco);
                    }
                }
            }

            // A null or empty OV desvio list leaves every stored desvio in this list, so all of
            // them get marked deleted.
            foreach (EnlaceDesvio desvio in desviosBanco)
            {
                desvio.Apagado = "T";
                repositorio.Atualizar(desvio);
            }

            repositorio.SaveChanges();
        }

        /// <summary>Desvios the pontos.</summary>
        /// <param name="desvioAtual">The desvio atual.</param>
        /// <param name="desvio">The desvio.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        private void DesvioPontos(EnlaceDesvio desvioAtual, EnlaceDesvioOV desvio, Linha linhaBanco) {
            // Replaces a desvio's points wholesale. It saves the desvio's rotogramas first
            // (updating stored ones and inserting new ones), removes every point currently on
            // desvioAtual, then adds each OV point tied to the desvio and to the rotograma
            // covering its Sequencia.
            RepositorioComandoDominio<EnlaceDesvioPonto, ContextoEditorLinhas> repositorio = 
                new RepositorioComandoDominio<EnlaceDesvioPonto, ContextoEditorLinhas>(_servicoBD);

            List<Rotograma> listaRotogramasEnlace = SalvarLinhasRotogramasNovo(desvio.Rotogramas, linhaBanco);

            if (desvioAtual.Pontos != null && desvioAtual.Pontos.Count > 0)
            {
                // The stored points are copied into a list before removal, so Remover is not
                // called while the desvio's own collection is being enumerated.
                List<EnlaceDesvioPonto> pontos = desvioAtual.Pontos.ToList();
                foreach (EnlaceDesvioPonto pt in pontos)
                    repositorio.Remover(pt);
            }

            foreach (EnlaceDesvioPonto ponto in desvio.Pontos)
            {
                // As with desvios and links, a desvio with a Codigo is referenced by code and one
                // without by navigation property.
                if (desvioAtual.Codigo > 0)
                    ponto.CodigoDesvio = desvioAtual.Codigo;
                else
                    ponto.Desvio = desvioAtual;

                if (listaRotogramasEnlace.Count > 0)
                    ponto.Rotograma = listaRotogramasEnlace.FirstOrDefault(r => r.SequenciaInicial <= ponto.Sequencia && r.SequenciaFinal >= ponto.Sequencia);

                repositorio.Adicionar(ponto);
            }
            repositorio.SaveChanges();
        }
        
        /// <summary>Salvar rotogramas do desvio novo.</summary>
        /// <param name="rotogramas">The rotogramas.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        /// <returns></returns>
        private List<Rotograma> SalvarLinhasRotogramasNovo(ICollection<RotogramaOV> rotogramas, Linha linhaBanco) { 
            // Rotogramas with a positive Codigo are taken from linhaBanco.Rotogramas, overwritten
            // field by field and saved one at a time. Others are created with the line's code and
            // saved together at the end. The returned list keeps the OV order and mixes updated
            // and new rows; callers use it for sequence matching.
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio = 
                new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            List<Rotograma> resposta = new List<Rotograma>();
            if (rotogramas != null && rotogramas.Count > 0)
            {
                foreach (RotogramaOV rotograma in rotogramas)
                {
                    if (rotograma.Codigo > 0)
                    {
                        // First throws when the code is not in the rotogramas AtualizarLinha
                        // loaded for the line.
                        Rotograma rotogramaBanco = linhaBanco.Rotogramas.First(r => r.Codigo == rotograma.Codigo);
                        rotogramaBanco.Descricao = rotograma.Descricao;
                        rotogramaBanco.ParadaPermitida = rotograma.ParadaPermitida;
                        rotogramaBanco.PossuiRestricaoHorario = rotograma.PossuiRestricaoHorario;
                        if (rotograma.RestricaoDe.HasValue)
                            rotogramaBanco.RestricaoDe = DateTime.Now.Date.Add(rotograma.RestricaoDe.Value);
                        if (rotograma.RestricaoAte.HasValue)
                            rotogramaBanco.RestricaoAte = DateTime.Now.Date.Add(rotograma.RestricaoAte.Value);
                        rotogramaBanco.VelocidadeComChuva = rotograma.VelocidadeComChuva;
                        rotogramaBanco.VelocidadeSemChuva = rotograma.VelocidadeSemChuva;
                        rotogramaBanco.SequenciaInicial = rotograma.SequenciaInicial;
                        rotogramaBanco.SequenciaFinal = rotograma.SequenciaFinal;
                        repositorio.Atualizar(rotogramaBanco);
                        resposta.Add(rotogramaBanco);
                        repositorio.SaveChanges();
                    }
                    else {
                        // A new rotograma gets CodigoLinha from the stored line and Apagado "F";
                        // its restriction times are combined with today's date as in the other
                        // save paths.
                        Rotograma novoRotograma = new Rotograma();
                        novoRotograma.Apagado = "F";
                        novoRotograma.Descricao = rotograma.Descricao;
                        novoRotograma.CodigoLinha = linhaBanco.Codigo;
                        novoRotograma.ParadaPermitida = rotograma.ParadaPermitida;
                        novoRotograma.PossuiRestricaoHorario = rotograma.PossuiRestricaoHorario;
                        if (rotograma.RestricaoDe.HasValue)
                            novoRotograma.RestricaoDe = DateTime.Now.Date.Add(rotograma.RestricaoDe.Value);
                        if (rotograma.RestricaoAte.HasValue)
                            novoRotograma.RestricaoAte = DateTime.Now.Date.Add(rotograma.RestricaoAte.Value);
                        novoRotograma.VelocidadeComChuva = rotograma.VelocidadeComChuva;
                        novoRotograma.VelocidadeSemChuva = rotograma.VelocidadeSemChuva;
                        novoRotograma.SequenciaInicial = rotograma.SequenciaInicial;
                        novoRotograma.SequenciaFinal = rotograma.SequenciaFinal;
                        resposta.Add(repositorio.Adicionar(novoRotograma));
                    }   
                }
                repositorio.SaveChanges();
            }

            return resposta;
        }

        /// <summary>Excluirs the rotogramas atualizacao enlace novo.</summary>
        /// <param name="linhaEnlaceOV">The linha enlace ov.</param>
        /// <param name="linhaEnlace">The linha enlace.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        private void ExcluirRotogramasAtualizacaoEnlaceNovo(LinhaEnlaceOV linhaEnlaceOV, LinhaEnlace linhaEnlace, Linha linhaBanco)
        {
            // Marks as deleted the rotogramas that the stored link's itineraries use but that the
            // OV link no longer lists. Example: itineraries use {2, 6} and the OV lists {2, 0} (0
            // being a new one), so rotograma 6 is marked. If the OV lists no rotogramas at all,
            // nothing is marked. SaveChanges runs in every case.
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio = new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            if (linhaBanco.Rotogramas != null && linhaBanco.Rotogramas.Count > 0)
            {
                // Codes come from the stored itineraries, so this must run before
                // AtualizaItinerarioNovo replaces them.
                IEnumerable<int> rotogramasBD = linhaEnlace.LinhasEnlacesItinerarios
                    .Where(r => r.CodigoRotograma != null).Select(r => r.CodigoRotograma.Value).Distinct();
                if (rotogramasBD != null && rotogramasBD.Any())
                {
                    if (linhaEnlaceOV.Rotogramas != null && linhaEnlaceOV.Rotogramas.Count > 0)
                    {
                        IEnumerable<int> rotogramasEnlaceAtual = linhaEnlaceOV.Rotogramas.Select(r => r.Codigo);
                        IEnumerable<int> rotogramasExcluir =
                            rotogramasBD.Where(r => !rotogramasEnlaceAtual.Contains(r));

                        if (rotogramasExcluir.Any())
                        {
                            foreach (Rotograma rotograma in linhaBanco.Rotogramas)
                            {
                                if (rotogramasExcluir.Contains(rotograma.Codigo))
                                {
                                    rotograma.Apagado = "T";
                                    repositorio.Atualizar(rotograma);
                                }
                            }
                        }
                    }
                }
            }

            repositorio.SaveChanges();
        }

        /// <summary>Excluira rotogramas atualizacao enlace desvio novo.</summary>
        /// <param name="linhaEnlaceOV">The linha enlace ov.</param>
        /// <param name="linhaEnlace">The linha enlace.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        private void ExcluirRotogramasAtualizacaoEnlaceDesvioNovo(LinhaEnlaceOV linhaEnlaceOV, LinhaEnlace linhaEnlace, 
            Linha linhaBanco)
        {
            // Same rule for desvios: rotogramas used by the stored desvio points are compared with
            // the union of the rotogramas of all OV desvios of the link, and those absent from the
            // union are marked deleted. Nothing is marked when the OV has no desvios or none of
            // them carries rotogramas.
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio = new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            if (linhaBanco.Rotogramas != null && linhaBanco.Rotogramas.Count > 0)
            {
                // linhaEnlace.EnlacesDesvios and each desvio's Pontos must be loaded;
                // AtualizaEnlaceExistente reloads them just before this call.
                IEnumerable<EnlaceDesvioPonto> pontosDesvio = linhaEnlace.EnlacesDesvios.SelectMany(r => r.Pontos);
                IEnumerable<int> rotogramasBD = pontosDesvio.Where(r => r.CodigoRotograma != null)
                    .Select(r => r.CodigoRotograma.Value).Distinct();

                if (rotogramasBD != null && rotogramasBD.Any())
                {
                    if (linhaEnlaceOV.Desvios != null && linhaEnlaceOV.Desvios.Count > 0)
                    {
                        IEnumerable<RotogramaOV> rotogramasDesvioOV = linhaEnlaceOV.Desvios.Where(r => r.Rotogramas != null).SelectMany(r => r.Rotogramas);
                        if (rotogramasDesvioOV != null && rotogramasDesvioOV.Any())
                        {
                            IEnumerable<int> codigosRotogramasEnlaceAtual = rotogramasDesvioOV.Select(r => r.Codigo);
                            IEnumerable<int> rotogramasExcluir =
                                rotogramasBD.Where(r => !codigosRotogramasEnlaceAtual.Contains(r));

                            foreach (Rotograma rotograma in linhaBanco.Rotogramas)
                            {
                                if (rotogramasExcluir.Contains(rotograma.Codigo))
                                {
                                    rotograma.Apagado = "T";
                                    repositorio.Atualizar(rotograma);
                                }
                            }
                        }
                    }
                }
            }

            repositorio.SaveChanges();
        }

        /// <summary>Atualizars the itinerario novo.</summary>
        /// <param name="enlaceOV">The enlace ov.</param>
        /// <param name="linhaEnlace">The linha enlace.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        private void AtualizaItinerarioNovo(LinhaEnlaceOV enlaceOV, LinhaEnlace linhaEnlace, Linha linhaBanco)
        {
            // Rewrites a link's itineraries outside the repositories. Existing ones are deleted
            // through PROC_DELETARITINERARIOS_ENLACE, then the OV's itineraries, plus any
            // rotograma rows that still have no code, are inserted as one batch of parameterized
            // SQL through Dapper. If the OV has no itineraries, the stored ones are deleted and
            // none are written.
            RepositorioComandoDominio<LinhaEnlaceItinerario, ContextoEditorLinhas> repositorio = 
                new RepositorioComandoDominio<LinhaEnlaceItinerario, ContextoEditorLinhas>(_servicoBD);
            
            if (linhaEnlace.LinhasEnlacesItinerarios != null)
            {
                List<LinhaEnlaceItinerario> itinerarios = linhaEnlace.LinhasEnlacesItinerarios.ToList();
                if (itinerarios != null && itinerarios.Any())
                {
                    // The procedure receives the OV's Codigo, which for this caller equals the
                    // stored link's code. The procedure's integer result is not used.
                    FbParameter pCodigoEnlace = new FbParameter("CODIGO_ENLACE", enlaceOV.Codigo);
                    int resposta = _servicoBD.ExecutarProcedure<int>("PROC_DELETARITINERARIOS_ENLACE", pCodigoEnlace);
                }
            }

            if (enlaceOV.LinhasEnlacesItinerarios != null && enlaceOV.LinhasEnlacesItinerarios.Count > 0)
            {
                // Rotogramas are saved before the batch, so most of them already carry a Codigo
                // that the itinerary can reference directly.
                List<Rotograma> rotogramas = SalvarLinhasRotogramasNovo(enlaceOV.Rotogramas, linhaBanco);

                Stopwatch sw = new Stopwatch();
                sw.Start();

                // The two lists grow in step: every SQL string added to comandosSql is followed by
                // its parameter object in listaParametros, so entry i of one belongs to entry i of
                // the other when the batch runs.
                List<object> listaParametros = new List<object>();
                List<string> comandosSql = new List<string>();
                

                foreach (LinhaEnlaceItinerario itinerario in enlaceOV.LinhasEnlacesItinerarios)
                {
                    if (rotogramas.Count > 0)
                        itinerario.Rotograma = rotogramas.FirstOrDefault(r => r.SequenciaInicial <= itinerario.Sequencia && r.SequenciaFinal >= itinerario.Sequencia);

                    itinerario.CodigoEnlace = linhaEnlace.Codigo;
                    
                    // A code is only filled in when the itinerary has a rotograma object but no
                    // CodigoRotograma yet (null or 0); an existing CodigoRotograma is kept even if
                    // the range match picked another rotograma.
                    if (itinerario.Rotograma != null && (itinerario.CodigoRotograma == null || itinerario.CodigoRotograma == 0))
                    {
                        if (itinerario.Rotograma.Codigo != 0)
                        {
                            itinerario.CodigoRotograma = itinerario.Rotograma.Codigo;
                        }
                        else
                        {
                            // GEN_ID with increment 1 advances the Firebird generator and returns
                            // the new value; RDB$DATABASE has a single row, so exactly one value
                            // comes back. That value becomes the rotograma's code, and the row is
                            // inserted in the same batch before the itinerary that references it.
                            int codigoRotograma = _repositoryDapper.GetOne<int>("select GEN_ID(GEN_LINHAS_ROTOGRAMAS,1) FROM RDB$DATABASE");
                            itinerario.CodigoRotograma = codigoRotograma;

                            listaParametros.Add(new
                            {
                                codigo = itinerario.CodigoRotograma,
                                codigo_linha = itinerario.Rotograma.CodigoLinha,
                                descricao = itinerario.Rotograma.Descricao,
                                velocidademaxima_semchuva = itinerario.Rotograma.VelocidadeSemChuva,
                                velocidademaxima_comchuva = itinerario.Rotograma.VelocidadeComChuva,
                                parada_permitida = itinerario.Rotograma.ParadaPermitida,
                                restricaohorario_possui = itinerario.Rotograma.PossuiRestricaoHorario,
                                restricaohorario_de = itinerario.Rotograma.RestricaoDe,
                                restricaohorario_ate = itinerario.Rotograma.RestricaoAte,
                                apagado = itinerario.Rotograma.Apagado,
                                vigencia_de = itinerario.Rotograma.VigenciaDe,
                                vigencia_ate = itinerario.Rotograma.VigenciaAte,
                                codigo_rotograma_origem = itinerario.Rotograma.CodigoRotogramaOrigem,
                                sequencia_inicial = itinerario.Rotograma.SequenciaInicial,
                                sequencia_final = itinerario.Rotograma.SequenciaFinal
                            });

                            comandosSql.Add(@"INSERT INTO LINHAS_ROTOGRAMAS
                            (codigo, codigo_linha, descricao, velocidademaxima_semchuva, velocidademaxima_comchuva, parada_permitida, restricaohorario_possui, restricaohorario_de, restricaohorario_ate, apagado, vigencia_de, vigencia_ate, codigo_rotograma_origem, sequencia_inicial, sequencia_final)
                            VALUES(@codigo, @codigo_linha, @descricao, @velocidademaxima_semchuva, @velocidademaxima_comchuva, @parada_permitida, @restricaohorario_possui, @restricaohorario_de, @restricaohorario_ate, @apagado, @vigencia_de, @vigencia_ate, @codigo_rotograma_origem, @sequencia_inicial, @sequencia_final);");
                        }
                    }

                    // Each itinerary is inserted with its link code, coordinates, distances,
                    // sequence and rotograma code; the row's own Codigo is not supplied here.
                    listaParametros.Add(new
                    {
                        codigoenlace = itinerario.CodigoEnlace,
                        latitude = itinerario.Latitude,
                        longitude = itinerario.Longitude,
                        distancia = itinerario.Distancia,
                        distanciapercentual = itinerario.DistanciaPercentual,
                        sequencia = itinerario.Sequencia,
                        codigorotograma = itinerario.CodigoRotograma
                    });

                    comandosSql.Add(@"
                        INSERT INTO LINHAS_ENLACES_ITINERARIOS
                        (codigoenlace, latitude, longitude, distancia, distanciapercentual, sequencia, codigorotograma)
                        VALUES(@codigoenlace, @latitude, @longitude, @distancia, @distanciapercentual, @sequencia, @codigorotograma);");

                }

                // All queued statements go to ExecutaMultiplosSqlTransaction in a single call,
                // with arrays built from the two paired lists.
                _repositoryDapper.ExecutaMultiplosSqlTransaction(comandosSql.ToArray(), listaParametros.ToArray());
                sw.Stop();
            }
        }

        /// <summary>
        /// Copies the editable scalar fields of the incoming line onto the tracked stored line.
        /// Codigo, vigencia, origin line, Screenshot and all collections on linhaBanco are left as
        /// loaded.
        /// </summary>
        private void atualizarValoresLinhaNovo(Linha atual, Linha linhaBanco)
        {
            linhaBanco.Apagado = atual.Apagado;
            linhaBanco.Descricao = atual.Descricao;
            linhaBanco.Codigoempresa = atual.Codigoempresa;
            linhaBanco.Atualizado = atual.Atualizado;
            linhaBanco.Ativo = atual.Ativo;
            linhaBanco.Identificador = atual.Identificador;
            linhaBanco.CriarItinerarioAutomatico = atual.CriarItinerarioAutomatico;
            linhaBanco.CriarPontoOnibusAutomatico = atual.CriarPontoOnibusAutomatico;
            linhaBanco.HomologarPontoOnibusAutomatico = atual.HomologarPontoOnibusAutomatico;
            linhaBanco.AtivoANTT = atual.AtivoANTT;
        }
        
        /// <summary>
        /// Loads the line by code, copies six scalar fields onto it and marks it for update through
        /// repositorioLinha. Saving is left to whoever calls it.
        /// </summary>
        private Linha atualizarValoresLinha(Linha atual)
        {
            Linha linha = _servicoConsulta.CarregarPorCodigo<Linha>(atual.Codigo);
            linha.Apagado = atual.Apagado;
            linha.Descricao = atual.Descricao;
            linha.Codigoempresa = atual.Codigoempresa;
            linha.Atualizado = atual.Atualizado;
            linha.Ativo = atual.Ativo;
            linha.Identificador = atual.Identificador;
            repositorioLinha.Atualizar(linha);
            return linha;
        }

        /// <summary>Atualizars the linhas entidades.</summary>
        /// <param name="linhaAtualizar">The linha atualizar.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        private void AtualizarLinhasEntidades(Linha linhaAtualizar, Linha linhaBanco)
        {
            // Syncs the line's entities. Matched ones are overwritten; group codes not stored yet
            // are added. Stored active entities whose group no longer appears are marked Apagado
            // "T". Example: stored groups 10 and 11 active and 12 deleted, input new entities for
            // 10 and 12: 10 is left as it is, 12 is revived with the input values, and 11 is
            // marked deleted. A null input list changes nothing.
            RepositorioComandoDominio<LinhaEntidade, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<LinhaEntidade, ContextoEditorLinhas>(_servicoBD);

            if (linhaAtualizar.LinhasEntidades != null)
            {
                foreach (LinhaEntidade entidade in linhaAtualizar.LinhasEntidades)
                {
                    // A stored entity is matched by its own code, so its group can change. A new one
                    // is matched by group code, so a group that was deleted before is revived
                    // instead of duplicated.
                    LinhaEntidade linhaEntidade = linhaBanco.LinhasEntidades.FirstOrDefault(c => entidade.Codigo > 0 ? c.Codigo == entidade.Codigo : c.CodigoGrupoEntidade == entidade.CodigoGrupoEntidade);
                    // Overwrites a stored entity when the input names it by Codigo, or when the
                    // group match found a deleted one. A new input whose group is already active
                    // on the line falls through and is neither updated nor duplicated.
                    if (entidade.Codigo > 0 || (linhaEntidade != null && linhaEntidade.Apagado == "T"))
                    {
                        linhaEntidade.CodigoGrupoEntidade = entidade.CodigoGrupoEntidade;
                        linhaEntidade.Apagado = entidade.Apagado;
                        linhaEntidade.PossuiPontoControle = entidade.PossuiPontoControle;
                        linhaEntidade.PossuiRegraSentido = entidade.PossuiRegraSentido;
                        linhaEntidade.CodigoRotograma = entidade.CodigoRotograma;
                        linhaEntidade.PontoControleLatitude = entidade.PontoControleLatitude;
                        linhaEntidade.PontoControleLongitude = entidade.PontoControleLongitude;
                        linhaEntidade.PontoControleRaio = entidade.PontoControleRaio;
                        linhaEntidade.Tipo = entidade.Tipo;
                        linhaEntidade.VigenciaAte = entidade.VigenciaAte;
                        linhaEntidade.VigenciaDe = entidade.VigenciaDe;

                        repositorio.Atualizar(linhaEntidade);
                    }
                    else
                    {
                        // A new entity copies the point-control and rule fields but not
                        // CodigoRotograma or the vigencia dates, which the update branch does
                        // copy.
                        if (linhaEntidade == null)
                        {
                            LinhaEntidade novaLinhaEntidade = new LinhaEntidade();
                            novaLinhaEntidade.CodigoGrupoEntidade = entidade.CodigoGrupoEntidade;
                            novaLinhaEntidade.CodigoLinha = linhaBanco.Codigo;
                            novaLinhaEntidade.Apagado = "F";
                            novaLinhaEntidade.PontoControleLatitude = entidade.PontoControleLatitude;
                            novaLinhaEntidade.PontoControleLongitude = entidade.PontoControleLongitude;
                            novaLinhaEntidade.PontoControleRaio = entidade.PontoControleRaio;
                            novaLinhaEntidade.PossuiPontoControle = entidade.PossuiPontoControle;
                            novaLinhaEntidade.PossuiRegraSentido = entidade.PossuiRegraSentido;
                            novaLinhaEntidade.Tipo = entidade.Tipo;

                            repositorio.Adicionar(novaLinhaEntidade);
                        }
                    }
                }

                // Removal is decided by group code only: any stored row with Codigo not 0 and
                // Apagado "F" whose group is absent from the input is marked deleted.
                IEnumerable<int> codigosEntidades = linhaAtualizar.LinhasEntidades.Select(e => e.CodigoGrupoEntidade);
                IEnumerable<LinhaEntidade> excluir = linhaBanco.LinhasEntidades.Where(c => 
                !codigosEntidades.Contains(c.CodigoGrupoEntidade) &&  c.Codigo != 0 && c.Apagado.Equals("F"));

                foreach (LinhaEntidade remove in excluir)
                {
                    LinhaEntidade excluded = linhaBanco.LinhasEntidades.FirstOrDefault(c => c.Codigo == remove.Codigo);
                    excluded.Apagado = "T";
                    repositorio.Atualizar(excluded);
                }

                repositorio.SaveChanges();
            }
        }

        /// <summary>Atualiza rotogramas.</summary>
        /// <param name="enlaceBD">The enlace bd.</param>
        /// <param name="rotogramas">The rotogramas.</param>
        /// <returns></returns>
        private IList<Rotograma> atualizarRotogramas(Linha linhaBanco, LinhaEnlace enlaceBD, ICollection<RotogramaOV> rotogramas, Linha atualizada)
        {
            // Reconciles a link's rotogramas. OV rotogramas already used by the link's stored
            // itineraries are reloaded and overwritten; the rest are mapped and inserted for the
            // line. Then, among the line's current rotogramas, those missing from the OV list are
            // marked deleted, or all of them when the OV list is empty. The returned list holds
            // the updated and inserted rows.
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            IList<Rotograma> lista = new List<Rotograma>();
            List<int> listaCodigos = null;
            // Codes are taken from stored itineraries, deduplicated, and skip itineraries without
            // a rotograma. An empty or null itinerary list gives an empty code list, which makes
            // every OV rotograma an insert.
            if (enlaceBD.LinhasEnlacesItinerarios != null && enlaceBD.LinhasEnlacesItinerarios.Count > 0)
                listaCodigos = enlaceBD.LinhasEnlacesItinerarios
                    .Where(r => r.CodigoRotograma != null).Select(x => x.CodigoRotograma.Value).Distinct().ToList();

            if (listaCodigos == null)
                listaCodigos = new List<int>();

            if (rotogramas != null && rotogramas.Count > 0)
            {
                if (listaCodigos != null && listaCodigos.Count > 0)
                {
                    // A rotograma is only updated when its code is already used by this link; a
                    // code used elsewhere on the line is treated as new and inserted again as a
                    // mapped copy.
                    IEnumerable<RotogramaOV> rotogramasAlterar = rotogramas.Where(le => listaCodigos.Contains(le.Codigo));
                    foreach (RotogramaOV atualizacao in rotogramasAlterar)
                    {
                        Rotograma rotograma = _servicoConsulta.CarregarPorCodigo<Rotograma>(atualizacao.Codigo);
                        if (rotograma != null)
                        {
                            rotograma = setarValoresRotograma(rotograma, atualizacao, atualizada);
                            repositorio.Atualizar(rotograma);
                            lista.Add(rotograma);
                        }
                    }
                }

                IEnumerable<RotogramaOV> rotogramasAdicionar = rotogramas.Where(le =>
                    !listaCodigos.Contains(le.Codigo)).Distinct();

                foreach (RotogramaOV adicionar in rotogramasAdicionar)
                {
                    Rotograma insert = adicionar.MapearPara<Rotograma>();
                    insert.Linha = atualizada;
                    insert.Apagado = "F";
                    Rotograma r = repositorio.Adicionar(insert);
                    lista.Add(r);
                }
            }

            if (listaCodigos == null)
                listaCodigos = new List<int>();

            // The deletion pass covers every currently valid rotograma of the line, not only this
            // link's. A rotograma kept by another link but absent from this OV list is therefore
            // marked deleted too.
            if (linhaBanco.Rotogramas != null && linhaBanco.Rotogramas.Count > 0)
            {
                IEspecificacao<Rotograma> especificacao = EditorLinhasEspecificacao.CarregarRotogramasVigentesPorLinha(linhaBanco.Codigo);
                List<Rotograma> rotogramasBanco = _servicoConsulta.CarregarPorEspecificacoes(especificacao).ToList();

                if (rotogramas != null && rotogramas.Count > 0)
                {
                    if (rotogramasBanco != null && rotogramasBanco.Count > 0)
                    {
                        // Example: line currently has {1, 2, 3} and the OV lists {2, 0}, so 1 and
                        // 3 are marked Apagado "T"; the new one with code 0 was inserted above.
                        List<int> codigosRotogramasRemover = rotogramas.Select(r => r.Codigo).Distinct().ToList();
                        IEnumerable<Rotograma> rotogramasExcluir = rotogramasBanco
                            .Where(c => !codigosRotogramasRemover.Contains(c.Codigo)).Distinct();

                        foreach (Rotograma excluir in rotogramasExcluir)
                        {
                            excluir.Apagado = "T";
                            repositorio.Atualizar(excluir);
                        }
                    }
                }
                else
                {
                    if (rotogramasBanco != null && rotogramasBanco.Count > 0)
                    {
                        foreach (Rotograma excluir in rotogramasBanco)
                        {
                            excluir.Apagado = "T";
                            repositorio.Atualizar(excluir);
                        }
                    }
                }
            }
            repositorio.SaveChanges();

            return lista;
        }

        /// <summary>Atualiza rotogramas desvios.</summary>
        /// <param name="desvioBD">The desvio bd.</param>
        /// <param name="rotogramas">The rotogramas.</param>
        /// <returns></returns>
        private IList<Rotograma> atualizarRotogramasDesvios(Linha linhaBanco, EnlaceDesvio desvioBD, ICollection<RotogramaOV> rotogramas, Linha atualizada)
        {
            // Same reconciliation as atualizarRotogramas, but the codes that count as already in
            // use come from the desvio's stored points instead of a link's itineraries. The
            // deletion pass again spans every currently valid rotograma of the line.
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            IList<Rotograma> lista = new List<Rotograma>();
            List<int> listaCodigos = null;
            if (desvioBD.Pontos != null && desvioBD.Pontos.Count > 0)
                listaCodigos = desvioBD.Pontos.Where(r => r.CodigoRotograma != null).Select(x => x.CodigoRotograma.Value).Distinct().ToList();

            if (listaCodigos == null)
                listaCodigos = new List<int>();

            if (rotogramas != null && rotogramas.Count > 0)
            {
                if (listaCodigos != null && listaCodigos.Count > 0)
                {
                    IEnumerable<RotogramaOV> rotogramasAlterar = rotogramas.Where(le => listaCodigos.Contains(le.Codigo));
                    foreach (RotogramaOV atualizacao in rotogramasAlterar)
                    {
                        Rotograma rotograma = _servicoConsulta.CarregarPorCodigo<Rotograma>(atualizacao.Codigo);
                        if (rotograma != null)
                        {
                            rotograma = setarValoresRotograma(rotograma, atualizacao, atualizada);
                            repositorio.Atualizar(rotograma);
                            lista.Add(rotograma);
                        }
                    }
                }

                IEnumerable<RotogramaOV> rotogramasAdicionar = rotogramas.Where(le =>
                    !listaCodigos.Contains(le.Codigo)).Distinct();
                foreach (RotogramaOV adicionar in rotogramasAdicionar)
                {
                    Rotograma insert = adicionar.MapearPara<Rotograma>();
                    insert.Linha = atualizada;
                    insert.Apagado = "F";
                    Rotograma r = repositorio.Adicionar(insert);
                    lista.Add(r);
                }
            }

            if (listaCodigos == null)
                listaCodigos = new List<int>();

            if (linhaBanco.Rotogramas != null && linhaBanco.Rotogramas.Count > 0)
            {
                IEspecificacao<Rotograma> especificacao = EditorLinhasEspecificacao.CarregarRotogramasVigentesPorLinha(linhaBanco.Codigo);
                List<Rotograma> rotogramasBanco = _servicoConsulta.CarregarPorEspecificacoes(especificacao).ToList();

                if (rotogramas != null && rotogramas.Count > 0)
                {
                    if (rotogramasBanco != null && rotogramasBanco.Count > 0)
                    {
                        List<int> codigosRotogramasRemover = rotogramas.Select(r => r.Codigo).Distinct().ToList();
                        IEnumerable<Rotograma> rotogramasExcluir = rotogramasBanco
                            .Where(c => !codigosRotogramasRemover.Contains(c.Codigo)).Distinct();

                        foreach (Rotograma excluir in rotogramasExcluir)
                        {
                            excluir.Apagado = "T";
                            repositorio.Atualizar(excluir);
                        }
                    }
                }
                else
                {
                    if (rotogramasBanco != null && rotogramasBanco.Count > 0)
                    {
                        foreach (Rotograma excluir in rotogramasBanco)
                        {
                            excluir.Apagado = "T";
                            repositorio.Atualizar(excluir);
                        }
                    }
                }
            }
            repositorio.SaveChanges();

            return lista;
        }

        /// <summary>Atualiza lista exclusao.</summary>
        /// <param name="enlaceAtual">The enlace atual.</param>
        /// <param name="enlaceBanco">The enlace banco.</param>
        /// <param name="listaExclusaoBanco">The lista exclusao banco.</param>
        private void atualizaListaExclusao(LinhaEnlace enlaceAtual, LinhaEnlace enlaceBanco, List<LinhaEnlaceExclusao> listaExclusaoBanco)
        {
            // Syncs a link's exclusion list against the stored list. Input entries whose Codigo is
            // not stored are attached to enlaceBanco and added. Stored entries present in the
            // input are passed to Atualizar. Stored entries missing from the input are marked
            // Apagado "T". Example: stored {4, 5}, input {5, 0} adds 0, updates 5, marks 4.
            RepositorioComandoDominio<LinhaEnlaceExclusao, ContextoEditorLinhas> repositorio = 
                new RepositorioComandoDominio<LinhaEnlaceExclusao, ContextoEditorLinhas>(_servicoBD);

            if (enlaceAtual.LinhasEnlacesExclusao != null)
            {
                List<LinhaEnlaceExclusao> insert = new List<LinhaEnlaceExclusao>();
                if (listaExclusaoBanco != null)
                {
                    List<int> codigosListaExclusao = listaExclusaoBanco.Select(e => e.Codigo).ToList();
                    // With no stored list, every input entry is inserted, whatever its Codigo.
                    insert = enlaceAtual.LinhasEnlacesExclusao.Where(le => !codigosListaExclusao.Contains(le.Codigo)).ToList();
                }
                else
                    insert = enlaceAtual.LinhasEnlacesExclusao.ToList();

                foreach (LinhaEnlaceExclusao e in insert)
                {
                    e.LinhaEnlace = enlaceBanco;
                    repositorio.Adicionar(e);
                }
            }


            // The update and delete passes read enlaceAtual.LinhasEnlacesExclusao even when the
            // insert pass above skipped it for being null.
            if (listaExclusaoBanco != null)
            {
                List<int> codigosListaExclusao = enlaceAtual.LinhasEnlacesExclusao.Select(e => e.Codigo).ToList();
                IEnumerable<LinhaEnlaceExclusao> atualizar = listaExclusaoBanco.Where(le => codigosListaExclusao.Contains(le.Codigo));
                foreach (LinhaEnlaceExclusao e in atualizar)
                {
                    repositorio.Atualizar(e);
                }

                codigosListaExclusao = enlaceAtual.LinhasEnlacesExclusao.Select(c => c.Codigo).ToList();
                IEnumerable<LinhaEnlaceExclusao> apagar = listaExclusaoBanco.Where(c => !codigosListaExclusao.Contains(c.Codigo));
                foreach (LinhaEnlaceExclusao e in apagar)
                {
                    e.Apagado = "T";
                    repositorio.Atualizar(e);
                }
            }
            repositorio.SaveChanges();
        }

        private void AtualizaListaPontosOnibus(LinhaEnlaceOV enlaceAtual, LinhaEnlace enlaceBanco)
        {
            // Syncs a link's PontosOnibus rows with the OV. Codes already stored are updated and
            // taken out of the working copy; rows without a code are created, tied by link code or
            // navigation property. Stored rows left over are removed outright, not marked deleted.
            // Example: stored {8, 9}, OV {9, 0} updates 9, adds one and removes 8.
            RepositorioComandoDominio<LinhaEnlacePontoOnibus, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<LinhaEnlacePontoOnibus, ContextoEditorLinhas>(_servicoBD);

            List<LinhaEnlacePontoOnibus> listaBanco = enlaceBanco.LinhasEnlacesPontosOnibus == null ? new List<LinhaEnlacePontoOnibus>() : enlaceBanco.LinhasEnlacesPontosOnibus.ToList();
            if (enlaceAtual.PontosOnibus != null && enlaceAtual.PontosOnibus.Count > 0)
            {
                foreach (PontoOnibusOV item in enlaceAtual.PontosOnibus)
                {
                    if (item.Codigo > 0)
                    {
                        // First throws when the OV names a code that is not among the link's
                        // stored rows.
                        LinhaEnlacePontoOnibus linhaEnlacePontoOnibus = listaBanco.First(c => c.Codigo == item.Codigo);

                        listaBanco.Remove(linhaEnlacePontoOnibus);

                        linhaEnlacePontoOnibus.Sequencia = item.Sequencia;
                        linhaEnlacePontoOnibus.Distancia = item.Distancia;
                        linhaEnlacePontoOnibus.DistanciaPercentual = item.DistanciaPercentual;
                        linhaEnlacePontoOnibus.CodigoGrupoEntidade = item.CodigoGrupoEntidade;
                        repositorio.Atualizar(linhaEnlacePontoOnibus);
                    }
                    else
                    {
                        LinhaEnlacePontoOnibus linhaEnlacePontoOnibus = new LinhaEnlacePontoOnibus();
                        if (enlaceBanco.Codigo > 0)
                            linhaEnlacePontoOnibus.CodigoEnlace = enlaceBanco.Codigo;
                        else
                            linhaEnlacePontoOnibus.LinhaEnlace = enlaceBanco;

                        linhaEnlacePontoOnibus.Sequencia = item.Sequencia;
                        linhaEnlacePontoOnibus.Distancia = item.Distancia;
                        linhaEnlacePontoOnibus.DistanciaPercentual = item.DistanciaPercentual;
                        linhaEnlacePontoOnibus.CodigoGrupoEntidade = item.CodigoGrupoEntidade;
                        repositorio.Adicionar(linhaEnlacePontoOnibus);
                    }
                }
            }

            // A null or empty OV list removes every stored row of the link.
            foreach (LinhaEnlacePontoOnibus item in listaBanco)
            {
                repositorio.Remover(item);
            }
            repositorio.SaveChanges();
        }

        /// <summary>Atualizar itinerário lista da Jornada ativa</summary>
        /// <param name="enlaceAtual">The enlace atual.</param>
        /// <param name="enlaceBanco">The enlace banco.</param>
        /// <param name="rotogramas">The rotogramas.</param>
        private void atualizaItinerario(LinhaEnlace enlaceAtual, LinhaEnlace enlaceBanco, IList<Rotograma> rotogramas) {
            // Rewrites a link's itineraries unless they are unchanged. The stored itineraries'
            // codes, ordered by Sequencia, are compared with the incoming codes in their given
            // order. When equal, the method returns without writing anything. Otherwise every
            // stored itinerary is removed and each incoming one is added under enlaceBanco with
            // the rotograma covering its Sequencia.
            RepositorioComandoDominio<LinhaEnlaceItinerario, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<LinhaEnlaceItinerario, ContextoEditorLinhas>(_servicoBD);

            IEspecificacao<LinhaEnlaceItinerario> especificacao = EditorLinhasEspecificacao.CarregarItinerarioPorEnlace(enlaceAtual.Codigo);
            IEnumerable<LinhaEnlaceItinerario> todosItinerarios = _servicoConsulta.CarregarPorEspecificacoes(especificacao);
            if (todosItinerarios != null)
            {
                IEnumerable<int> codigoItinerarioBanco = todosItinerarios.OrderBy(i => i.Sequencia)
                    .Select(c => c.Codigo).Distinct();
                IEnumerable<int> codigoItinerario = enlaceAtual.LinhasEnlacesItinerarios
                    .Select(c => c.Codigo).Distinct();

                // SequenceEqual compares order as well as content: stored [4, 5, 6] against
                // incoming [4, 6, 5] is unequal and triggers the full rewrite, as does any added
                // or removed itinerary.
                bool itinerarioSequenciaIgual = codigoItinerarioBanco.SequenceEqual(codigoItinerario);
                if (enlaceAtual.LinhasEnlacesItinerarios != null && itinerarioSequenciaIgual)
                {
                    // Não atualiza por enquanto por que se atualizar o índices do desvio são perdidos!
                    return;
                }
                
                List<LinhaEnlaceItinerario> excluir = todosItinerarios.CloneList().ToList();
                foreach (LinhaEnlaceItinerario e in excluir)
                {
                    repositorio.Remover(e);
                }
            }

            foreach (LinhaEnlaceItinerario itinerario in enlaceAtual.LinhasEnlacesItinerarios)
            {
                Rotograma rotograma = null;

                // A rotograma list that is empty, or has no range containing the Sequencia, leaves
                // the itinerary with a null Rotograma.
                if (rotogramas.Count > 0)
                    rotograma = rotogramas.FirstOrDefault(r => r.SequenciaInicial <= itinerario.Sequencia && r.SequenciaFinal >= itinerario.Sequencia);

                itinerario.LinhaEnlace = enlaceBanco;
                itinerario.Rotograma = rotograma;
                repositorio.Adicionar(itinerario);
            }
            repositorio.SaveChanges();
        }

        /// <summary>Seta valores ao enlace.</summary>
        /// <param name="linhaEnlace">The linha enlace.</param>
        /// <param name="enlace">The enlace.</param>
        private void setarValoresEnlace(LinhaEnlace linhaEnlace, LinhaEnlace enlace) {
            // Copies from the first argument onto the second: state, compression, description,
            // distances, identifier, platform, the four tolerances, vigencia dates, start and end
            // entity groups and the departure terminal. Codigo, Linha, Ativo and the child
            // collections are not touched.
            enlace.Apagado = linhaEnlace.Apagado;
            enlace.CompressaoEntradaAtiva = linhaEnlace.CompressaoEntradaAtiva;
            enlace.CompressaoEntradaInativa = linhaEnlace.CompressaoEntradaInativa;
            enlace.CompressaoSaida = linhaEnlace.CompressaoSaida;
            enlace.Descricao = linhaEnlace.Descricao;
            enlace.DistanciaAfastamento = linhaEnlace.DistanciaAfastamento;
            enlace.DistanciaTotal = linhaEnlace.DistanciaTotal;
            enlace.Identificador = linhaEnlace.Identificador;
            enlace.Plataforma = linhaEnlace.Plataforma;
            enlace.ToleranciaChegadaAdiantada = linhaEnlace.ToleranciaChegadaAdiantada;
            enlace.ToleranciaChegadaAtrasada = linhaEnlace.ToleranciaChegadaAtrasada;
            enlace.ToleranciaSaidaAdiantada = linhaEnlace.ToleranciaSaidaAdiantada;
            enlace.ToleranciaSaidaAtrasada = linhaEnlace.ToleranciaSaidaAtrasada;
            enlace.VigenciaAte = linhaEnlace.VigenciaAte;
            enlace.VigenciaDe = linhaEnlace.VigenciaDe;

            enlace.CodigoGrupoEntidadeFim = linhaEnlace.CodigoGrupoEntidadeFim;
            enlace.CodigoGrupoEntidadeIni = linhaEnlace.CodigoGrupoEntidadeIni;
            enlace.TerminalSaida = linhaEnlace.TerminalSaida;
        }

        /// <summary>Setar valores ao rotograma.</summary>
        /// <param name="atual">The atual.</param>
        /// <param name="rotogramaBanco">The rotograma banco.</param>
        private Rotograma setarValoresRotograma(Rotograma atual, RotogramaOV rotogramaBanco, Linha linha) {
            // Overwrites a stored rotograma with the OV's values and ties it to the given line. A
            // restriction missing on the OV clears the stored one; a present one becomes today's
            // date plus the OV time. The returned object always ends with Apagado "F", whatever
            // the OV said.
            atual.Apagado = rotogramaBanco.Apagado;
            atual.Descricao = rotogramaBanco.Descricao;
            atual.ParadaPermitida = rotogramaBanco.ParadaPermitida;
            atual.PossuiRestricaoHorario = rotogramaBanco.PossuiRestricaoHorario;
            if (rotogramaBanco.RestricaoAte.HasValue)
                atual.RestricaoAte = DateTime.Now.Date.Add(rotogramaBanco.RestricaoAte.Value);
            else
                atual.RestricaoAte = null;

            if (rotogramaBanco.RestricaoDe.HasValue)
                atual.RestricaoDe = DateTime.Now.Date.Add(rotogramaBanco.RestricaoDe.Value);
            else
                atual.RestricaoDe = null;

            atual.SequenciaFinal = rotogramaBanco.SequenciaFinal;
            atual.SequenciaInicial = rotogramaBanco.SequenciaInicial;
            atual.VelocidadeComChuva = rotogramaBanco.VelocidadeComChuva;
            atual.VelocidadeSemChuva = rotogramaBanco.VelocidadeSemChuva;

            atual.Linha = linha;
            atual.Apagado = "F";
            return atual;
        }        

        /// <summary>Atualizars the desvio.</summary>
        /// <param name="desviosOV">The desvios ov.</param>
        /// <param name="enlaceBanco">The enlace banco.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        private void atualizaDesvios(List<EnlaceDesvioOV> desviosOV, LinhaEnlace enlaceBanco, Linha linhaBanco, Linha atualizada)
        {

            // Syncs a link's desvios against the rows stored for it (loaded with Pontos). Matched
            // desvios are kept active, get their rotogramas reconciled, and have their points
            // removed and re-added from the OV. OV desvios whose code is not stored are created
            // under the link with their points. Stored desvios absent from the OV and still active
            // are marked Apagado "T".
            RepositorioComandoDominio<EnlaceDesvio, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<EnlaceDesvio, ContextoEditorLinhas>(_servicoBD);
            RepositorioComandoDominio<EnlaceDesvioPonto, ContextoEditorLinhas> repositorioPontos =
                new RepositorioComandoDominio<EnlaceDesvioPonto, ContextoEditorLinhas>(_servicoBD);

            IEspecificacao<EnlaceDesvio> especificacao = EditorLinhasEspecificacao.CarregarDesviosPorEnlace(enlaceBanco.Codigo);
            List<EnlaceDesvio> desviosBanco = _servicoConsulta.CarregarPorEspecificacoes(especificacao, d => d.Pontos).ToList();

            IEnumerable<int> codigosTela = desviosOV.Select(c => c.Codigo);

            if (desviosOV.Count > 0)
            {
                List<EnlaceDesvio> atualizacao = desviosOV.MapearListaPara<EnlaceDesvio>().ToList();
                // Only stored desvios whose code appears in the OV list are updated; the OV's
                // description is not copied in this branch.
                List<EnlaceDesvio> atualizar = desviosBanco.Where(d => codigosTela.Contains(d.Codigo)).ToList();
                foreach (EnlaceDesvio desvio in atualizar)
                {
                    EnlaceDesvio desvioBanco = desviosBanco.Where(d => d.Codigo == desvio.Codigo).FirstOrDefault();
                    if (desvioBanco != null)
                    {
                        EnlaceDesvioOV desvioOV = desviosOV.FirstOrDefault(c => c.Codigo == desvio.Codigo);
                        desvioBanco.Apagado = "F";
                        repositorio.Atualizar(desvioBanco);
                        IList<Rotograma> rotogramas = atualizarRotogramasDesvios(linhaBanco, desvioBanco, desvioOV.Rotogramas, atualizada);
                        // The stored points are taken into a separate list before removal, so the
                        // desvio's own collection is not enumerated while Remover runs.
                        List<EnlaceDesvioPonto> listaPontos = desvioBanco.Pontos.CloneList().ToList();
                        foreach (EnlaceDesvioPonto ponto in listaPontos)
                            repositorioPontos.Remover(ponto);

                        foreach (EnlaceDesvioPonto ponto in desvioOV.Pontos)
                        {
                            ponto.Desvio = desvioBanco;
                            Rotograma rotograma = null;
                            // A point keeps whatever Rotograma it already had when no rotograma
                            // range contains its Sequencia, unlike atualizaDesviosLinhaAtiva,
                            // which sets it to null.
                            if (rotogramas.Count > 0)
                                rotograma = rotogramas.FirstOrDefault(r => r.SequenciaInicial <= ponto.Sequencia && r.SequenciaFinal >= ponto.Sequencia);
                            if (rotograma != null)
                            {
                                ponto.Rotograma = rotograma;
                            }
                            repositorioPontos.Adicionar(ponto);
                        }
                    }
                }

                List<int> codigosbanco = desviosBanco.Select(d => d.Codigo).ToList();
                // A desvio counts as new when its code matches no stored desvio of this link; a
                // code of 0 qualifies unless a stored row has Codigo 0.
                List<EnlaceDesvioOV> inserir = desviosOV.Where(d => !codigosbanco.Contains(d.Codigo)).ToList();
                foreach (EnlaceDesvioOV desvioOV in inserir)
                {
                    EnlaceDesvio desvio = new EnlaceDesvio();
                    desvio.Apagado = "F";
                    desvio.LinhaEnlace = enlaceBanco;
                    desvio.Descricao = desvioOV.Descricao;
                    EnlaceDesvioOV desvioAtual = desviosOV.FirstOrDefault(c => c.Codigo == desvio.Codigo);
                    EnlaceDesvio desvioNovo = repositorio.Adicionar(desvio);
                    IList<Rotograma> rotogramas = atualizarRotogramasDesvios(linhaBanco, desvioNovo, desvioAtual.Rotogramas, atualizada);

                    foreach (EnlaceDesvioPonto ponto in desvioOV.Pontos)
                    {
                        ponto.Desvio = desvioNovo;
                        Rotograma rotograma = null;
                        if (rotogramas.Count > 0)
                            rotograma = rotogramas.FirstOrDefault(r => r.SequenciaInicial <= ponto.Sequencia && r.SequenciaFinal >= ponto.Sequencia);
                        if (rotograma != null)
                        {
                            ponto.Rotograma = rotograma;
                        }
                        repositorioPontos.Adicionar(ponto);
                    }
                }
            }

            // Only desvios still marked "F" are switched, so already deleted ones are not updated
            // again. An empty OV list marks every active stored desvio.
            IEnumerable<EnlaceDesvio> excluir = desviosBanco.Where(c => !codigosTela.Contains(c.Codigo) && c.Apagado.Equals("F"));
            foreach (EnlaceDesvio desvio in excluir)
            {
                desvio.Apagado = "T";
                repositorio.Atualizar(desvio);
            }

            repositorio.SaveChanges();
            repositorioPontos.SaveChanges();
        }

        /// <summary>Atualizarenlace linhaativa.</summary>
        /// <param name="linhaAtualizar">The linha atualizar.</param>
        /// <param name="linhaBanco">The linha banco.</param>
        /// <param name="comando">The comando.</param>
        private void atualizarEnlaceLinhaAtiva(Linha linhaAtualizar, Linha linhaBanco, 
            AtualizarLinhaComando comando, Linha objLinha)
        {
            // Versioned update for an active line. Each link of linhaAtualizar is paired with the
            // OV of the same Codigo. When that OV is marked changed, the stored link is closed
            // (VigenciaAte and DataFinalizado now, Ativo "F", user code if positive). A new link
            // is created for objLinha valid from now, with new rotogramas, and then receives the
            // itineraries, exclusion entries and rebuilt desvios.
            RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas> repositorio =
               new RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas>(_servicoBD);

            if (linhaAtualizar.LinhasEnlaces != null)
            {
                List<LinhaEnlace> linhasBanco = linhaAtualizar.LinhasEnlaces.ToList();

                foreach (LinhaEnlace linhaEnlace in linhasBanco)
                {
                    LinhaEnlaceOV enlaceOV = comando.Linha.Enlaces.Where(e => e.Codigo == linhaEnlace.Codigo).FirstOrDefault();

                    //se o enlace foi alterado inserir o anterior como inativo e inserir o novo enlace
                    if (enlaceOV.EnlaceAlterado)
                    {
                        // The stored link is reloaded by link and line code together, with its
                        // itineraries and desvios included.
                        IEspecificacao<LinhaEnlace> especificacao = EditorLinhasEspecificacao.CarregarEnlacePorCodigo(linhaEnlace.Codigo, comando.Linha.Codigo);
                        LinhaEnlace linhaEnlaceBanco = _servicoConsulta.CarregarPorEspecificacoes(especificacao, 
                            t => t.LinhasEnlacesItinerarios, t => t.EnlacesDesvios).FirstOrDefault();

                        IEspecificacao<LinhaEnlacePontoOnibus> especificacaoPontosOnibus = EditorLinhasEspecificacao.CarregarListaPontoOnibusPorEnlace(linhaEnlace.Codigo);
                        List<LinhaEnlacePontoOnibus> listaEnlacePontoOnibusBanco = _servicoConsulta.CarregarPorEspecificacoes(especificacaoPontosOnibus).ToList();
                        
                        linhaEnlaceBanco.VigenciaAte = DateTime.Now;
                        linhaEnlaceBanco.Ativo = "F";

                        if(comando.CodigoUsuario > 0)
                            linhaEnlaceBanco.CodigoUsuario = comando.CodigoUsuario;
                        linhaEnlaceBanco.DataFinalizado = DateTime.Now;

                        repositorio.Atualizar(linhaEnlaceBanco);
                        //inserindo novo na vigencia // ja colocar nova vigencia
                        ICollection<RotogramaOV> rotogramaOVs = enlaceOV.Rotogramas;
                        // Rotogramas for the new version are always new rows built from the OV;
                        // stored ones are left as they are.
                        IList<Rotograma> listaRotogramasEnlace = atualizarRotogramasLinhaAtiva(objLinha, rotogramaOVs);

                        LinhaEnlace novoEnlace = new LinhaEnlace();
                        setarValoresEnlace(novoEnlace, linhaEnlace);
                        // VigenciaAte is cleared so the new version has no end date; it starts at
                        // the current time and is active.
                        novoEnlace.VigenciaAte = null;
                        novoEnlace.VigenciaDe = DateTime.Now;
                        novoEnlace.Linha = objLinha;
                        novoEnlace.Ativo = "T";
                        LinhaEnlace novoEnlaceAdicionado = repositorio.Adicionar(novoEnlace);

                        // The itineraries of linhaEnlace, not of the OV, are moved onto the new
                        // link, paired with the rotogramas just created.
                        atualizaItinerarioLinhaAtiva(linhaEnlace, novoEnlaceAdicionado, listaRotogramasEnlace);

                        if (enlaceOV.LinhasEnlacesExclusao != null)
                            atualizaListaExclusaoLinhaAtiva(novoEnlaceAdicionado, enlaceOV.LinhasEnlacesExclusao.ToList());
                        
                        atualizaDesviosLinhaAtiva(novoEnlaceAdicionado, enlaceOV.Desvios, objLinha);
                    }
                }
            }

            repositorio.SaveChanges();
        }

        /// <summary>Atualizars the rotograma.</summary>
        /// <param name="linhaBanco">The linha banco.</param>
        /// <param name="rotogramas">The rotogramas.</param>
        /// <returns></returns>
        private IList<Rotograma> atualizarRotogramasLinhaAtiva(Linha linhaBanco, ICollection<RotogramaOV> rotogramas)
        {
            // Builds a new Rotograma for every OV entry from its descriptive, speed, stop,
            // restriction and sequence fields, tied to the given line and not deleted. Codes on
            // the OV are ignored. SaveChanges runs even when the input is null or empty, and an
            // empty list is then returned.
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            IList<Rotograma> listaRotogramas = new List<Rotograma>();

            if (rotogramas != null && rotogramas.Count > 0)
            {
                foreach (RotogramaOV r in rotogramas)
                {
                    Rotograma rotograma = new Rotograma();
                    rotograma.Descricao = r.Descricao;
                    rotograma.VelocidadeComChuva = r.VelocidadeComChuva;
                    rotograma.VelocidadeSemChuva = r.VelocidadeSemChuva;
                    rotograma.ParadaPermitida = r.ParadaPermitida;
                    rotograma.PossuiRestricaoHorario = r.PossuiRestricaoHorario;
                    if (r.RestricaoAte.HasValue)
                        rotograma.RestricaoAte = DateTime.Now.Date.Add(r.RestricaoAte.Value);
                    if (r.RestricaoDe.HasValue)
                        rotograma.RestricaoDe = DateTime.Now.Date.Add(r.RestricaoDe.Value);
                    rotograma.SequenciaFinal = r.SequenciaFinal;
                    rotograma.SequenciaInicial = r.SequenciaInicial;
                    rotograma.Linha = linhaBanco;
                    rotograma.Apagado = "F";
                    Rotograma novoRotograma = repositorio.Adicionar(rotograma);
                    listaRotogramas.Add(novoRotograma);
                }
                
            }

            repositorio.SaveChanges();

            return listaRotogramas;
        }

        /// <summary>Atualizars the rotograma desvios.</summary>
        /// <param name="linhaBanco">The linha banco.</param>
        /// <param name="rotogramas">The rotogramas.</param>
        /// <returns></returns>
        private IList<Rotograma> atualizarRotogramasLinhaAtivaDesvios(Linha linhaBanco, ICollection<RotogramaOV> rotogramas)
        {
            // Same construction as atualizarRotogramasLinhaAtiva, used for a desvio's rotogramas:
            // every entry becomes a new row for the line and the added objects are returned in
            // input order.
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            IList<Rotograma> listaRotogramas = new List<Rotograma>();

            if (rotogramas != null && rotogramas.Count > 0)
            {
                foreach (RotogramaOV r in rotogramas)
                {
                    Rotograma rotograma = new Rotograma();
                    rotograma.Descricao = r.Descricao;
                    rotograma.VelocidadeComChuva = r.VelocidadeComChuva;
                    rotograma.VelocidadeSemChuva = r.VelocidadeSemChuva;
                    rotograma.ParadaPermitida = r.ParadaPermitida;
                    rotograma.PossuiRestricaoHorario = r.PossuiRestricaoHorario;
                    if (r.RestricaoAte.HasValue)
                        rotograma.RestricaoAte = DateTime.Now.Date.Add(r.RestricaoAte.Value);
                    if (r.RestricaoDe.HasValue)
                        rotograma.RestricaoDe = DateTime.Now.Date.Add(r.RestricaoDe.Value);
                    rotograma.SequenciaFinal = r.SequenciaFinal;
                    rotograma.SequenciaInicial = r.SequenciaInicial;
                    rotograma.Linha = linhaBanco;
                    rotograma.Apagado = "F";
                    Rotograma novoRotograma = repositorio.Adicionar(rotograma);
                    listaRotogramas.Add(novoRotograma);
                }

            }

            repositorio.SaveChanges();

            return listaRotogramas;
        }

        /// <summary>Atualiza Itinerario Linha Ativa.</summary>
        /// <param name="enlaceAtual">The enlace atual.</param>
        /// <param name="novoEnlace">The novo enlace.</param>
        /// <param name="rotogramas">The rotogramas.</param>
        private void atualizaItinerarioLinhaAtiva(LinhaEnlace enlaceAtual, LinhaEnlace novoEnlace, IList<Rotograma> rotogramas)
        {
            // Walks the given link's itineraries in ascending Sequencia, points each one at
            // novoEnlace and at the rotograma covering its Sequencia (null when none does), and
            // adds it. A single SaveChanges writes them all.
            RepositorioComandoDominio<LinhaEnlaceItinerario, ContextoEditorLinhas> repositorio =
               new RepositorioComandoDominio<LinhaEnlaceItinerario, ContextoEditorLinhas>(_servicoBD);

            var itinerariosOrdenados = enlaceAtual.LinhasEnlacesItinerarios.OrderBy(e => e.Sequencia);
            foreach (LinhaEnlaceItinerario itinerario in itinerariosOrdenados)
            {
                Rotograma novoRotograma = null;
                if (rotogramas.Count > 0)
                    novoRotograma = rotogramas.FirstOrDefault(r => r.SequenciaInicial <= itinerario.Sequencia && r.SequenciaFinal >= itinerario.Sequencia);

                itinerario.LinhaEnlace = novoEnlace;
                itinerario.Rotograma = novoRotograma;
                repositorio.Adicionar(itinerario);
            }
            repositorio.SaveChanges();
        }

        /// <summary>Atualizars the desvio linha ativa.</summary>
        /// <param name="novoEnlace">The novo enlace.</param>
        /// <param name="desvios">The desvios.</param>
        /// <param name="objLinha">The objet linha.</param>
        private void atualizaDesviosLinhaAtiva(LinhaEnlace novoEnlace, IEnumerable<EnlaceDesvioOV> desvios, Linha objLinha)
        {
            // Creates every OV desvio anew under novoEnlace, with Apagado "F" and the OV's
            // description. Each desvio gets fresh rotogramas for the line, and its OV points are
            // tied to it and to the rotograma covering their Sequencia. A null desvio list adds
            // nothing, but both repositories still save.
            RepositorioComandoDominio<EnlaceDesvio, ContextoEditorLinhas> repositorio =
               new RepositorioComandoDominio<EnlaceDesvio, ContextoEditorLinhas>(_servicoBD);
            RepositorioComandoDominio<EnlaceDesvioPonto, ContextoEditorLinhas> repositorioPontos =
                new RepositorioComandoDominio<EnlaceDesvioPonto, ContextoEditorLinhas>(_servicoBD);

            if (desvios != null)
            {
                foreach (EnlaceDesvioOV enlaceDesvioOV in desvios)
                {
                    List<EnlaceDesvioPonto> pontos = new List<EnlaceDesvioPonto>();
                    if (enlaceDesvioOV.Codigo > 0)
                    {
                        IEspecificacao<EnlaceDesvio> especificacao = EditorLinhasEspecificacao.CarregarDesvioPorCodigo(enlaceDesvioOV.Codigo);
                        EnlaceDesvio banco = _servicoConsulta.CarregarPorEspecificacoes(especificacao, d => d.Pontos).FirstOrDefault();
                        if (banco != null)
                            pontos = banco.Pontos.ToList();
                    }

                    EnlaceDesvio desvioAtualizar = new EnlaceDesvio();
                    desvioAtualizar.LinhaEnlace = novoEnlace;
                    desvioAtualizar.Apagado = "F";
                    desvioAtualizar.Descricao = enlaceDesvioOV.Descricao;
                    EnlaceDesvio desvioNovo = repositorio.Adicionar(desvioAtualizar);
                    IList<Rotograma> rotogramas = atualizarRotogramasLinhaAtivaDesvios(objLinha, enlaceDesvioOV.Rotogramas);

                    foreach (EnlaceDesvioPonto ponto in enlaceDesvioOV.Pontos)
                    {
                        ponto.Desvio = desvioNovo;
                        Rotograma rotograma = null;
                        if (rotogramas.Count > 0)
                            rotograma = rotogramas.FirstOrDefault(r => r.SequenciaInicial <= ponto.Sequencia && r.SequenciaFinal >= ponto.Sequencia);

                        // The assignment is unconditional, so a point whose Sequencia falls in no
                        // range gets a null Rotograma even if it had one before.
                        ponto.Rotograma = rotograma;
                        
                        repositorioPontos.Adicionar(ponto);
                    }
                }
            }

            repositorio.SaveChanges();
            repositorioPontos.SaveChanges();
        }

        /// <summary>Atualizars the lista exclusao desvio.</summary>
        /// <param name="enlaceAtual">The enlace atual.</param>
        private void atualizaListaExclusaoLinhaAtiva(LinhaEnlace enlaceAtual, List<LinhaEnlaceExclusao> listaExclusaoBanco)
        {
            // Every given exclusion entry is re-pointed to enlaceAtual and passed to Adicionar; a
            // null list only triggers the SaveChanges.
            RepositorioComandoDominio<LinhaEnlaceExclusao, ContextoEditorLinhas> repositorio =
                new RepositorioComandoDominio<LinhaEnlaceExclusao, ContextoEditorLinhas>(_servicoBD);

            if (listaExclusaoBanco != null)
            {
                foreach (LinhaEnlaceExclusao e in listaExclusaoBanco)
                {
                    e.LinhaEnlace = enlaceAtual;
                    repositorio.Adicionar(e);
                }
            }
            repositorio.SaveChanges();
        }

        /// <summary>Atualiza PontoDescricao</summary>
        /// <param name="pontos">Pontos</param>
        private void atualizaPontoDescricao(List<LinhaEntidade> pontos)
        {
            // For every point-control entity, queues two UPDATE statements with the same
            // parameters: the string value of the field named 'DESCRICAO' in that group's
            // TAB_VERT_REPOSITORIO rows, and the DESCRICAO of the FORMAS row linked to the group
            // through TAB_VERT_REP_FORMAS. Statements and parameter objects are appended in pairs,
            // so index i of one list matches index i of the other.
            try
            {
                List<string> comandosSql = new List<string>();
                List<object> listaParametros = new List<object>();
                foreach(LinhaEntidade o in pontos)
                {
                    comandosSql.Add(
                        @"
                                    UPDATE TAB_VERT_REPOSITORIO 
                                    SET Valor_STRING = @descricao 
                                    WHERE CODIGO_GRUPO = @codigoGrupo AND CODIGO_CAMPO = (
                                                                    SELECT TVC.CODIGO FROM TAB_VERT_CAMPOS AS tvc
                                                                    INNER JOIN TAB_VERT_REPOSITORIO TVR ON TVR.CODIGO_CAMPO = TVC.CODIGO 
                                                                    WHERE TVR.CODIGO_GRUPO = @codigoGrupo AND TVC.DESCRICAO = 'DESCRICAO')");
                    listaParametros.Add(new { descricao = o.Descricao, codigoGrupo = o.CodigoGrupoEntidade });

                    comandosSql.Add(
                        @"
                                   UPDATE FORMAS 
                                    SET DESCRICAO = @descricao  
                                    WHERE CODIGO = (
                                                 SELECT TVRF.CODIGO_FORMA FROM TAB_VERT_REP_FORMAS AS tvrf 
                                                 WHERE TVRF.CODIGO_GRUPO = @codigoGrupo);");
                    listaParametros.Add(new { descricao = o.Descricao, codigoGrupo = o.CodigoGrupoEntidade });
                }
                // Both statements for all points are sent in one call. Any exception is passed to
                // Logger.Error and not rethrown, so AtualizarLinha continues either way.
                _repositoryDapper.ExecutaMultiplosSqlTransaction(comandosSql.ToArray(), listaParametros.ToArray());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Activates an inactive line. A line already active returns an error response without
        /// changes. Otherwise the line becomes active from now and needs a TAB_VERT repository row,
        /// either its own or its origin line's. If it has an origin line, that line is closed one
        /// second before activation with all its objects. Then journey tables are moved, the line's
        /// own objects are stamped, and repositorioLinha is saved.
        /// </summary>
        public RespostaComando AtivarLinha(AtivarLinhaComando comando)
        {
            Linha linhaBanco = _servicoConsulta.CarregarPorCodigo<Linha>(comando.CodigoLinha);
            RepositorioComandoDominio<TabelaVerticalRepositorioLinha, ContextoEditorLinhas> repositorioTabVert =
                new RepositorioComandoDominio<TabelaVerticalRepositorioLinha, ContextoEditorLinhas>(_servicoBD);

            if (linhaBanco.Ativo == "T")
                return new RespostaComando()
                {
                    Sucesso = false,
                    MensagemErro = Dominio.EditorLinhas.App_GlobalResources.EditorLinhas.MensagemErroLinhaJaEstaAtiva
                };

            try
            {
                // One timestamp is used throughout, so the line, its links, entities and
                // rotogramas all share the same VigenciaDe. The origin line ends exactly one
                // second earlier: activating at 10:00:00 closes it at 09:59:59.
                DateTime dtAtivacao = DateTime.Now;
                linhaBanco.VigenciaDe = dtAtivacao;
                linhaBanco.Ativo = "T";

                repositorioLinha.Atualizar(linhaBanco);

                TabelaVerticalRepositorioLinha tabVertRepositorioLinha = null;
                // The line's own row is tried first; when there is none, the row of
                // CodigoLinhaOrigem is used. The lifted comparison with null skips that fallback
                // for a line without an origin.
                IEspecificacao<TabelaVerticalRepositorioLinha> especificacao = EditorLinhasEspecificacao.CarregarTabVertRepLinhasPorLinha(linhaBanco.Codigo);
                tabVertRepositorioLinha = _servicoConsulta.CarregarPorEspecificacoes(especificacao).FirstOrDefault();

                if (tabVertRepositorioLinha == null && linhaBanco.CodigoLinhaOrigem != null)
                    tabVertRepositorioLinha = _servicoConsulta.CarregarPorEspecificacoes(
                        EditorLinhasEspecificacao.CarregarTabVertRepLinhasPorLinha(linhaBanco.CodigoLinhaOrigem.Value)).FirstOrDefault();

                if (tabVertRepositorioLinha != null)
                {
                    // A row belonging to another line means it came from the origin. All of the
                    // origin's rows are then reassigned to this line and saved right away by their
                    // own repository.
                    if (tabVertRepositorioLinha.CodigoLinha != linhaBanco.Codigo)
                    {
                        IEnumerable<TabelaVerticalRepositorioLinha> lista =
                            _servicoConsulta.CarregarPorEspecificacoes(
                                EditorLinhasEspecificacao.CarregarTabVertRepLinhasPorLinha(linhaBanco.CodigoLinhaOrigem.Value));
                        foreach (TabelaVerticalRepositorioLinha item in lista)
                        {
                            item.CodigoLinha = linhaBanco.Codigo;
                            repositorioTabVert.Atualizar(item);
                        }
                        repositorioTabVert.SaveChanges();
                    }

                    if (linhaBanco.CodigoLinhaOrigem != null)
                    {
                        Linha linhaOrigem = _servicoConsulta.CarregarPorCodigo<Linha>(linhaBanco.CodigoLinhaOrigem.Value);
                        if (linhaOrigem != null)
                        {
                            linhaOrigem.Ativo = "F";
                            linhaOrigem.VigenciaAte = dtAtivacao.AddSeconds(-1);
                            // The origin's links, entities and current rotogramas are closed and
                            // saved inside this call, before the origin line itself is passed to
                            // Atualizar.
                            InativarObjetosDaLinha(linhaOrigem, dtAtivacao.AddSeconds(-1));
                            repositorioLinha.Atualizar(linhaOrigem);
                        }
                        else {
                            // Reached when the origin code is set but no line with that code
                            // loads. The error response is returned after the TAB_VERT rows may
                            // already have been saved above.
                            return new RespostaComando()
                            {
                                Sucesso = false,
                                MensagemErro = Dominio.EditorLinhas.App_GlobalResources.EditorLinhas.MensagemErroRegNotFoundLinhaPai
                            };
                        }      
                    }    
                }
                else {
                    // Activation is refused when no TAB_VERT repository row exists for the line or
                    // its origin.
                    return new RespostaComando()
                    {
                        Sucesso = false,
                        MensagemErro = Dominio.EditorLinhas.App_GlobalResources.EditorLinhas.MensagemErroRegNotFoundTabVert
                    };
                }
                
                // A line activated as a clone takes over the journey tables of its origin line.
                // The codes are integers formatted into the SQL text. It is written on a connection of
                // its own, so only once the activation can no longer be refused.
                if (linhaBanco.Ativo == "T" && linhaBanco.Codigo > 0 && linhaBanco.CodigoLinhaOrigem > 0)
                {
                    _repositoryDapper.Execute($"UPDATE LINHAS_TABELAS_JORNADAS SET CODIGO_LINHA = {linhaBanco.Codigo} WHERE CODIGO_LINHA = {linhaBanco.CodigoLinhaOrigem}");
                }

                // The line's objects are stamped and saved before repositorioLinha.SaveChanges
                // writes the line and its origin.
                AtivarObjetosDaLinha(linhaBanco, dtAtivacao);
                repositorioLinha.SaveChanges();
            }
            catch (Exception ex)
            {
                // Any exception returns Sucesso false with the exception's own message as
                // MensagemErro.
                Logger.Error(ex);
                return new RespostaComando()
                {
                    Sucesso = false,
                    MensagemErro = ex.Message
                };
            }

            return new RespostaComando()
            {
                Sucesso = true,
                MensagemSucesso = Dominio.EditorLinhas.App_GlobalResources.EditorLinhas.MensaegmSucessoAtivacaoLinha
            };
        }
        
        /// <summary>Ativar linha enlaces, entidades e rotogramas.</summary>
        /// <param name="linha">The linha.</param>
        /// <param name="dtAtivacao">The dt ativacao.</param>
        private void AtivarObjetosDaLinha(Linha linha, DateTime dtAtivacao)
        {
            // Loads the line's links, entities and currently valid rotogramas, and stamps
            // dtAtivacao as their VigenciaDe. Links are also set to Ativo "T". Each group is saved
            // by its own repository, in the order links, entities, rotogramas.
            RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas> repositorioLinhaEnlace =
               new RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas>(_servicoBD);
            RepositorioComandoDominio<LinhaEntidade, ContextoEditorLinhas> repositorioLinhaEntidade =
               new RepositorioComandoDominio<LinhaEntidade, ContextoEditorLinhas>(_servicoBD);
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorioRotograma =
               new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            IEnumerable<LinhaEnlace> linhasEnlaces = _servicoConsulta.CarregarPorEspecificacoes(
                EditorLinhasEspecificacao.CarregarEnlacesPorLinha(linha.Codigo));
            linhasEnlaces.Each(el => {
                el.VigenciaDe = dtAtivacao;
                el.Ativo = "T";
                repositorioLinhaEnlace.Atualizar(el);
            });
            repositorioLinhaEnlace.SaveChanges();

            IEnumerable<LinhaEntidade> entidades = _servicoConsulta.CarregarPorEspecificacoes(
                   EditorLinhasEspecificacao.CarregarEntidadesPorLinha(linha.Codigo));
            // Entities and rotogramas only get the start date; their Apagado and other flags are
            // left as they are.
            entidades.Each(et =>
            {
                et.VigenciaDe = dtAtivacao;
                repositorioLinhaEntidade.Atualizar(et);
            });
            repositorioLinhaEntidade.SaveChanges();


            IEnumerable<Rotograma> rotogramas = _servicoConsulta.CarregarPorEspecificacoes(
                   EditorLinhasEspecificacao.CarregarRotogramasVigentesPorLinha(linha.Codigo));
            rotogramas.Each(et =>
            {
                et.VigenciaDe = dtAtivacao;
                repositorioRotograma.Atualizar(et);
            });
            repositorioRotograma.SaveChanges();
        }

        /// <summary>Inativar linha enlaces, entidades e rotogramas.</summary>
        /// <param name="linha">The linha.</param>
        /// <param name="dtInativacao">The dt inativacao.</param>
        private void InativarObjetosDaLinha(Linha linha, DateTime dtInativacao)
        {
            // Mirror of AtivarObjetosDaLinha: the line's links get VigenciaAte and Ativo "F",
            // while entities and currently valid rotogramas only get VigenciaAte. The three groups
            // are saved separately in the same order.
            RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas> repositorioLinhaEnlace =
               new RepositorioComandoDominio<LinhaEnlace, ContextoEditorLinhas>(_servicoBD);
            RepositorioComandoDominio<LinhaEntidade, ContextoEditorLinhas> repositorioLinhaEntidade =
               new RepositorioComandoDominio<LinhaEntidade, ContextoEditorLinhas>(_servicoBD);
            RepositorioComandoDominio<Rotograma, ContextoEditorLinhas> repositorioRotograma =
               new RepositorioComandoDominio<Rotograma, ContextoEditorLinhas>(_servicoBD);

            IEnumerable<LinhaEnlace> linhasEnlaces = _servicoConsulta.CarregarPorEspecificacoes(
                EditorLinhasEspecificacao.CarregarEnlacesPorLinha(linha.Codigo));
            linhasEnlaces.Each(el =>
            {
                el.VigenciaAte = dtInativacao;
                el.Ativo = "F";
                repositorioLinhaEnlace.Atualizar(el);
            });
            repositorioLinhaEnlace.SaveChanges();

            IEnumerable<LinhaEntidade> entidades = _servicoConsulta.CarregarPorEspecificacoes(
                   EditorLinhasEspecificacao.CarregarEntidadesPorLinha(linha.Codigo));
            entidades.Each(et =>
            {
                et.VigenciaAte = dtInativacao;
                repositorioLinhaEntidade.Atualizar(et);
            });
            repositorioLinhaEntidade.SaveChanges();


            IEnumerable<Rotograma> rotogramas = _servicoConsulta.CarregarPorEspecificacoes(
                   EditorLinhasEspecificacao.CarregarRotogramasVigentesPorLinha(linha.Codigo));
            rotogramas.Each(et =>
            {
                et.VigenciaAte = dtInativacao;
                repositorioRotograma.Atualizar(et);
            });
            repositorioRotograma.SaveChanges();
        }
        
        /// <summary>
        /// Marks the line Apagado "T" and saves it first, then marks each TAB_VERT repository row
        /// of the line deleted and saves those. Because the two saves are separate, a failure in
        /// the second part still leaves the line marked deleted, and the caller gets Sucesso false
        /// with the exception message.
        /// </summary>
        public RespostaComando ExcluirLinha(ExcluirLinhaComando comando)
        {
            Linha linhaBanco = _servicoConsulta.CarregarPorCodigo<Linha>(comando.CodigoLinha);
            RepositorioComandoDominio<Linha, ContextoEditorLinhas> repositorio =
               new RepositorioComandoDominio<Linha, ContextoEditorLinhas>(_servicoBD);
            try
            {
                linhaBanco.Apagado = "T";
                repositorio.Atualizar(linhaBanco);
                repositorio.SaveChanges();

                List<TabelaVerticalRepositorioLinha> tabelasVerticais = null;
                RepositorioComandoDominio<TabelaVerticalRepositorioLinha, ContextoEditorLinhas> repositorioTabVert =
                           new RepositorioComandoDominio<TabelaVerticalRepositorioLinha, ContextoEditorLinhas>(_servicoBD);

                // These rows are loaded through the command repository itself rather than through
                // _servicoConsulta.
                tabelasVerticais = repositorioTabVert.CarregarPorEspecificacoes(
                    EditorLinhasEspecificacao.CarregarTabVertRepLinhasPorLinha(linhaBanco.Codigo)).ToList();

                if (tabelasVerticais != null && tabelasVerticais.Count > 0)
                {
                    foreach (TabelaVerticalRepositorioLinha tab in tabelasVerticais)
                    {
                        tab.Apagado = "T";
                        repositorioTabVert.Atualizar(tab);
                    }
                    repositorioTabVert.SaveChanges();
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando()
                {
                    Sucesso = false,
                    MensagemErro = ex.Message
                };
            }

            return new RespostaComando()
            {
                Sucesso = true,
                MensagemSucesso = Dominio.EditorLinhas.App_GlobalResources.EditorLinhas.MensagemSucessoExcluirLinha
            };
        }

        #region VERIFICACAO

        /// <summary>
        /// Builds a probe Linha from the command and looks for stored lines matching its identifier
        /// or description through a specification. Any match gives Sucesso false with the resource
        /// message; no match gives Sucesso true with "OK".
        /// </summary>
        public RespostaComando VerificarIdentificadorDescricaoLinha(VerificacaoLinhaComando comando)
        {
            Linha linha = new Linha();
            // A null Codigo or CodigoEmpresa becomes 0 on the probe.
            linha.Codigo = comando.Codigo ?? 0;
            linha.Identificador = comando.Identificador;
            linha.Descricao = comando.Descricao;
            linha.CodigoLinhaOrigem = null;
            linha.Codigoempresa = comando.CodigoEmpresa ?? 0;

            // For an existing line, PROC_CONSULTALINHA is called with its code, and a positive
            // result is placed in the probe's CodigoLinhaOrigem before the specification is built
            // from the probe. With a null Codigo the procedure is not called and CodigoLinhaOrigem
            // stays null.
            if (comando.Codigo != null)
            {
                FbParameter pCodigoLinha = new FbParameter("CODIGO_LINHA", comando.Codigo.Value);
                int codigoLinha = _servicoBD.ExecutarProcedure<int>("PROC_CONSULTALINHA", pCodigoLinha);
                if (codigoLinha > 0)
                    linha.CodigoLinhaOrigem = codigoLinha;
            }

            IEspecificacao<Linha> especificacao = EditorLinhasEspecificacao.CarregarLinhasPorIdentificadorOUDescricao(linha);
            List<Linha> linhasBanco = _servicoConsulta.CarregarPorEspecificacoes(especificacao).ToList();
            if (linhasBanco != null)
            {
                if (linhasBanco.Count() > 0)
                {
                    return new RespostaComando()
                    {
                        Sucesso = false,
                        MensagemErro = Dominio.EditorLinhas.App_GlobalResources.EditorLinhas.MensagemErroVerificarIdentificadorDescricao
                    };
                }
            }

            return new RespostaComando()
            {
                Sucesso = true,
                MensagemSucesso = "OK"
            };
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// Disposes the injected _servicoBD, so disposing this service also disposes the context it
        /// was given and every repository built over it.
        /// </summary>
        public void Dispose()
        {
            _servicoBD.Dispose();
        }
        #endregion IDisposable
    }
}
