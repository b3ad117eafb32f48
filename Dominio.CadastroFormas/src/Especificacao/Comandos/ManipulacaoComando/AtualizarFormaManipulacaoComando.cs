/*
 * Updates a stored forma from an AtualizarFormaComando in one of two ways, chosen by the forma's
 * current status. An Ativa forma is left untouched. Instead a new record in Edicao status is built
 * from the command's values, with CodigoFormaOrigem pointing back to the original. The new record
 * gets the command's coordinates and, when the original has live group links, a deleted-marked
 * link. A forma in any other status is overwritten in place and its coordinates are replaced.
 * Either way the result is returned in a RespostaComando and its code is published to a queue so a
 * cache of formas can be refreshed; Executar calls run one at a time per handler instance.
 */
using AutoMapper;
using Contexto.CadastroFormas.DB;
using Contexto.CadastroFormas.Entidades;
using Contexto.CadastroFormas.Tipos;
using Dominio.CadastroFormas.ObjetoValor;
using Dominio.CadastroFormas.ObjetoValor.Eventos;
using Dominio.CadastroFormas.Util;
using Dominio.Geral.Especificacoes;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;
using System.Transactions;

namespace Dominio.CadastroFormas.Especificacao.Comandos.ManipulacaoComando
{
    /// <summary>
    /// Every repository built in Executar wraps the same injected _contextoAtual, and Dispose
    /// disposes that context, so the handler owns it once constructed.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AtualizarFormaManipulacaoComando : IManipuladorComando<AtualizarFormaComando>, IDisposable
    {
        /// <summary>
        /// Holds the producer created by the latest EnviarComandoAtualizarCacheForma call so
        /// Dispose can release it; it stays null until a message is sent.
        /// </summary>
        Produtor _produtor;
        private IContextoComandoDominio<ContextoCadastroFormas> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        /// <summary>
        /// Lock object for Executar; it is per instance, so two handler instances do not block each
        /// other.
        /// </summary>
        private object sync = new object();

        public AtualizarFormaManipulacaoComando(IContextoComandoDominio<ContextoCadastroFormas> contexto)
        {
            _contextoAtual = contexto;
            Mapper.CreateMap<FormaOV, Forma>(); 
        }

        public object Executar(AtualizarFormaComando comando)
        {
            lock (sync)
            {
                try
                {
                    RepositorioComandoDominio<Forma, ContextoCadastroFormas> repositorioForma = new RepositorioComandoDominio<Forma, ContextoCadastroFormas>(_contextoAtual);
                    Forma entidade = repositorioForma.CarregarPorCodigo(comando.Forma.Codigo); // carregar forma atual.///

                    RepositorioComandoDominio<FormaCoordenada, ContextoCadastroFormas> repositorioFormaCo = new RepositorioComandoDominio<FormaCoordenada, ContextoCadastroFormas>(_contextoAtual);
                    // The current coordinates are read up front; only the in-place branch uses
                    // them, removing each one before the command's coordinates are added.
                    var coordenadasAtuais = repositorioFormaCo.CarregarPorEspecificacoes(CadastroFormasEspecificacao.CarregarCoordenadas(entidade.Codigo)).ToList();

                    #region Caso para clonar o registro atual e criar um versionamento para a forma,
                    // A missing forma ends with the same failure message as any exception caught
                    // below.
                    if (entidade != null)
                    {
                        // GetHashCode on an enum value returns its underlying integer, so this
                        // compares the stored int status with the Ativa member; any other status
                        // is edited directly instead of versioned.
                        if (entidade.StatusForma == StatusForma.Ativa.GetHashCode())
                        {
                            Forma versao = new Forma();
                            versao.Apagado = "F";
                            versao.CentroLatitude = comando.Forma.CentroLatitude;
                            versao.CentroLongitude = comando.Forma.CentroLongitude;
                            // Company and reference point are copied from the stored forma, not
                            // from the command; the in-place branch takes the reference point from
                            // the command instead.
                            versao.CodigoEmpresa = entidade.CodigoEmpresa;
                            versao.Cor = comando.Forma.Cor;
                            versao.Descricao = comando.Forma.Descricao;
                            versao.Identificador = comando.Forma.Identificador;
                            versao.Tipo = comando.Forma.Tipo;
                            versao.ReferenciaLatitude = entidade.ReferenciaLatitude;
                            versao.ReferenciaLongitude = entidade.ReferenciaLongitude;
                            versao.CodigoFormaOrigem = entidade.Codigo;
                            versao.StatusForma = StatusForma.Edicao.GetHashCode(); // nova versão inativada.
                            versao.Raio = comando.Forma.Raio;

                            repositorioForma.Adicionar(versao);
                            // Saved now, before coordinates and links are written, because both
                            // use versao.Codigo as their key.
                            repositorioForma.SaveChanges();

                            if (comando.Forma.Coordenadas != null)
                            {
                                foreach (var coord in comando.Forma.Coordenadas)
                                {
                                    // Each coordinate from the command is re-pointed to the new
                                    // version, whatever CodigoForma it arrived with.
                                    coord.CodigoForma = versao.Codigo;
                                    repositorioFormaCo.Adicionar(coord); // salvar coordenadas da nova versão criada.
                                }
                            }

                            #region Migrar forma para a nova versão criada
                            RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas> repositorioTabela = new RepositorioComandoDominio<TabelaVerticalRepositorioForma, ContextoCadastroFormas>(_contextoAtual);
                            var specTabela = CadastroFormasEspecificacao.CarregarVinculoEntidadeFormaPorForma(entidade.Codigo);
                            // Only links not marked deleted ("F") are used. The list is never
                            // null, so the copy is made only when at least one link exists.
                            var listaFormaVinculoTabela = repositorioTabela.CarregarPorEspecificacoes(specTabela).Where(a => a.Apagado == "F");
                            // Example: if the original has two live links, one new link is
                            // written, carrying the first link's CodigoGrupo and Apagado "T", so
                            // the new version is tied to that group but marked deleted.
                            if (listaFormaVinculoTabela.Any())
                            {
                                TabelaVerticalRepositorioForma registroInativa = new TabelaVerticalRepositorioForma();
                                registroInativa.CodigoForma = versao.Codigo;
                                registroInativa.CodigoGrupo = listaFormaVinculoTabela.FirstOrDefault().CodigoGrupo;
                                registroInativa.Apagado = "T";
                                repositorioTabela.Adicionar(registroInativa);
                                repositorioTabela.SaveChanges();
                            }
                            else
                            {
                                // Both repositories use the same _contextoAtual; the coordinate
                                // repository's SaveChanges is called explicitly only when no link
                                // was written.
                                repositorioFormaCo.SaveChanges();
                            }
                            #endregion

                            #region carregar as coordenadas geradas para a entidade, para retornar coordenadas no JSON ao postGravar
                            // Coordinates are read back from storage only for Tipo 1, so the
                            // returned object carries them; other types return without loading
                            // them here.
                            if (versao.Tipo == 1)
                                versao.Coordenadas = repositorioFormaCo.CarregarPorEspecificacoes(CadastroFormasEspecificacao.CarregarCoordenadas(versao.Codigo)).ToList();
                            #endregion

                            // The send result is not checked: a failed send is logged inside and
                            // the response still reports success.
                            EnviarComandoAtualizarCacheForma(versao.Codigo);
                            return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok", Objeto = versao };
                        }
                        else
                        {
                            // atualizar se não for a primeira forma gerada.///
                            entidade.CentroLatitude = comando.Forma.CentroLatitude;
                            entidade.CentroLongitude = comando.Forma.CentroLongitude;
                            entidade.Cor = comando.Forma.Cor;
                            entidade.Raio = comando.Forma.Raio;
                            entidade.Tipo = comando.Forma.Tipo;
                            // Status is forced to Edicao here whatever it was before, so later
                            // updates of this forma also take this in-place branch.
                            entidade.StatusForma = StatusForma.Edicao.GetHashCode();
                            entidade.ReferenciaLatitude = comando.Forma.ReferenciaLatitude;
                            entidade.ReferenciaLongitude = comando.Forma.ReferenciaLongitude;

                            repositorioForma.Atualizar(entidade);
                            // Saved before the coordinates change, which is saved separately
                            // below, so a failure there leaves these forma fields stored unless a
                            // caller has opened a transaction around Executar.
                            repositorioForma.SaveChanges();

                            if (coordenadasAtuais != null)
                            {
                                foreach (var coo in coordenadasAtuais)
                                {
                                    repositorioFormaCo.Remover(coo); // apagar coordenadas atuais para inserir as atualizadas.
                                }
                            }

                            if (comando.Forma.Coordenadas != null)
                            {
                                foreach (var coord in comando.Forma.Coordenadas)
                                {
                                    // Coordinates are added as received; unlike the versioning
                                    // branch, their CodigoForma is not set here.
                                    repositorioFormaCo.Adicionar(coord); // inserir as atualizadas que estão vindo do front.
                                }
                            }
                            repositorioFormaCo.SaveChanges();

                            if (entidade.Tipo == 1)
                            {
                                entidade.Coordenadas = repositorioFormaCo.CarregarPorEspecificacoes(CadastroFormasEspecificacao.CarregarCoordenadas(entidade.Codigo)).ToList();
                            }

                            EnviarComandoAtualizarCacheForma(entidade.Codigo);
                            return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok", Objeto = entidade };
                        }
                    }
                    else
                    {
                        return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar forma." };
                    }
                    #endregion
                }
                catch (Exception exception)
                {
                    // Exceptions are logged and turned into a generic failure response; nothing is
                    // rethrown to the caller.
                    Logger.Error(exception);
                    return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar forma." };
                }
            }
        }

        #region IManipuladorComando<AtualizarFormaComando>

        /// <summary>
        /// Guarda a transação aberta no campo, para PossuiTransacaoAberta.
        /// </summary>
        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            // Isolation defaults to ReadUncommitted; Executar never calls this, so any transaction
            // around an update comes from the caller.
            _transacao = new ContextoTransacao<ContextoCadastroFormas>(_contextoAtual, isolationLevel);

            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // True from the first BeginTransaction call onward, since nothing in this class sets
            // _transacao back to null.
            return _transacao != null;
        }

        #endregion IManipuladorComando<AtualizarFormaComando>

        public void Dispose()
        {
            // The cast requires the injected context to implement IDisposable; the handler
            // disposes a context it received from outside.
            if (_contextoAtual != null)
                ((IDisposable)_contextoAtual).Dispose();

            if (_produtor != null)
                _produtor.Dispose();
        }

        public bool EnviarComandoAtualizarCacheForma(int codigoForma)
        {
            try
            {
                var pacoteAtualizarCache = AtualizarCacheForma.GetPacoteEvento(codigoForma);
                // A new producer is created on every call and kept in _produtor so Dispose can
                // release it.
                _produtor = Produtor.CreateInstance(TipoMQ.RotogramaImportarCacheFormas);
                _produtor.SendMessage(pacoteAtualizarCache.ToJson());

                return true;
            }
            catch (Exception ex)
            {
                // Any failure building or sending the message is logged and reported as false,
                // never thrown.
                Logger.Error(ex);
                return false;
            }
        }
    }
}
