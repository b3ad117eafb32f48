/*
 * Serves read-only queries about terminals, panels, devices, filters and panel configuration,
 * mostly by passing each call straight to an inner ITerminaisConsultaServico. That inner service
 * is a TerminaisConsultaServicoCache built in the constructor from the injected cache and client.
 * A few methods add their own behaviour on top: some catch exceptions, log them and return a
 * fallback value; one rejects a device that belongs to another company; and two consult or update
 * the process-wide SalvarConfiguracao singleton to track panels being configured. Disposing this
 * object disposes both the inner service and the client.
 */
using System.Collections.Generic;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.Contratos.Aplicacao;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.Helpers;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using Dominio.Terminais.Servicos.Aplicacao.Cache;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Utils;

namespace Dominio.Terminais.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class TerminaisConsultaServico : ITerminaisConsultaServico
    {
        /// <summary>
        /// The client is handed to the caching service as well as stored here, so it is released by
        /// this class's Dispose after the inner service.
        /// </summary>
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Holds the cache-backed implementation of the same interface, which does the real work
        /// for nearly every public method below.
        /// </summary>
        private readonly ITerminaisConsultaServico _servico;

        public TerminaisConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            // Both dependencies are used only through this wrapper; this class never calls the
            // cache directly.
            _servico = new TerminaisConsultaServicoCache(cache, client);
        }

        public IEnumerable<Template> CarregarTemplates(int codigoEmpresa)
        {
            return _servico.CarregarTemplates(codigoEmpresa);
        }

        /// <summary>
        /// The paging and ordering values are passed through unchanged; the overload below takes no
        /// paging arguments.
        /// </summary>
        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            return _servico.CarregarPaineis(codEmpresa, take, skip, typeOrder, asc);
        }

        public IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa)
        {
            return _servico.CarregarPaineis(codEmpresa);
        }

        public DispositivoGrid CarregarDispositivos(int codigoEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            return _servico.CarregarDispositivos(codigoEmpresa, take, skip, typeOrder, asc);
        }

        public DispositivoGrid CarregarDispositivos(int codigoEmpresa)
        {
            return _servico.CarregarDispositivos(codigoEmpresa);
        }

        /// <summary>
        /// Exceptions from the inner service are logged and turned into false, so callers get a
        /// failure flag instead of an exception.
        /// </summary>
        public bool AplicarFiltro(ObjetoFiltro filtro, int codigoUsuario)
        {
            try
            {
                return _servico.AplicarFiltro(filtro, codigoUsuario);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Any exception is logged and reported as a null filter.
        /// </summary>
        public ObjetoFiltro CarregarFiltroCache(int codigoUsuario)
        {
            try
            {
                return _servico.CarregarFiltroCache(codigoUsuario);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// As with AplicarFiltro, a thrown exception becomes a logged false result.
        /// </summary>
        public bool LimparFiltro(int codigoUsuario)
        {
            try
            {
                return _servico.LimparFiltro(codigoUsuario);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Checks that the device belongs to the caller's company before returning it to the
        /// caller.
        /// </summary>
        public RespostaConsulta<DispositivoEdicao> CarregarDispositivoPorCodigo(int codigoDispositivo, int codigoEmpresaUsuario)
        {
            var resposta = _servico.CarregarDispositivoPorCodigo(codigoDispositivo, codigoEmpresaUsuario);

            // For example, if the device's CodigoEmpresa is 7 and codigoEmpresaUsuario is 3, a
            // failed response with null data and the resource message for that validation is
            // returned. A response whose Data is null passes through as the inner service produced
            // it.
            if (resposta.Data != null && !resposta.Data.CodigoEmpresa.Equals(codigoEmpresaUsuario))
                return new RespostaConsulta<DispositivoEdicao>(false, null, XMLResourceReader.ReadXML(EMensagensRetornoDispositivo
                    .DispositivoValidacaoEmpresaPertencente));

            return resposta;
        }

        public IEnumerable<DispositivoEdicao> CarregarTodosDispositivos(int codigoEmpresa)
        {
            return _servico.CarregarTodosDispositivos(codigoEmpresa);
        }

        public IEnumerable<ObjetoValor.Terminais> CarregarTerminais(int codigoEmpresa)
        {
            return _servico.CarregarTerminais(codigoEmpresa);
        }

        public IEnumerable<LinhaTerminal> CarregarLinhasTerminais(int codigoEmpresa, string terminal)
        {
            return _servico.CarregarLinhasTerminais(codigoEmpresa, terminal);
        }

        public RespostaConsulta<PainelAdministrativo> CarregarPainelPorCodigo(int codigoPainel, int codigoEmpresa)
        {
            return _servico.CarregarPainelPorCodigo(codigoPainel, codigoEmpresa);
        }

        #region dispose

        /// <summary>
        /// The finalizer calls Dispose(false), which returns at once, so the inner service and
        /// client are released only through an explicit Dispose call.
        /// </summary>
        ~TerminaisConsultaServico()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Once managed members have been released, the finalizer is suppressed so it does not
            // run later.
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // The inner service is disposed without a null check, while the client is checked with
            // the null-conditional operator.
            _servico.Dispose();
            _client?.Dispose();
        }

        #endregion

        public int CarregarTotalPaineis(int codigoEmpresa)
        {
            return _servico.CarregarTotalPaineis(codigoEmpresa);
        }

        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal, int take, int skip, string typeOrder,
            bool asc)
        {
            return _servico.CarregarDispositivosInstalador(codigoEmpresa, codigoLocal, take, skip, typeOrder, asc);
        }

        public IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            return _servico.CarregarDispositivosInstalador(codigoEmpresa, codigoLocal);
        }

        public int CarregarTotalDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            return _servico.CarregarTotalDispositivosInstalador(codigoEmpresa, codigoLocal);
        }

        public IEnumerable<ObjetoValor.Terminais> CarregarLocaisInstalador(int codigoEmpresa)
        {
            return _servico.CarregarLocaisInstalador(codigoEmpresa);
        }

        public ConfiguracaoColunas CarregarConfiguracaoColunasPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoColunasPorCodigoPainel(codigoPainel);
        }

        /// <summary>
        /// Records the panel code in the shared SalvarConfiguracao instance before reading its
        /// configuration, so the record is made even if the read below throws.
        /// </summary>
        public PainelTemplate ConsultaConfiguracoesPainel(int codigoPainel)
        {
            SalvarConfiguracao.Instance().Salvo(codigoPainel);

            return _servico.ConsultaConfiguracoesPainel(codigoPainel);
        }

        public ConfiguracaoEmpresa CarregarConfiguracaoEmpresaPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoEmpresaPorCodigoPainel(codigoPainel);
        }

        public ConfiguracaoVisualizacao CarregarConfiguracaoVisualizacaoPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoVisualizacaoPorCodigoPainel(codigoPainel);
        }

        public IEnumerable<ConfiguracaoPlataforma> CarregarConfiguracaoPlataformaPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoPlataformaPorCodigoPainel(codigoPainel);
        }

        public ConfiguracaoRodaPe CarregarConfiguracaoRodaPePorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoRodaPePorCodigoPainel(codigoPainel);
        }

        public ConfiguracaoLayout CarregarConfiguracaoLayoutPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarConfiguracaoLayoutPorCodigoPainel(codigoPainel);
        }

        public List<LinhaPlataforma> CarregarPlataformas()
        {
            return _servico.CarregarPlataformas();
        }

        public byte[] CarregarImagemEmpresaConfig(int codigoPainel)
        {
            return _servico.CarregarImagemEmpresaConfig(codigoPainel);
        }

        public byte[] CarregarImagemTipoVeiculo(int codigoTipoVeiculo, int codigoEmpresa)
        {
            return _servico.CarregarImagemTipoVeiculo(codigoTipoVeiculo, codigoEmpresa);
        }

        public byte[] CarregarImagemRodaPe(int img, int codigoPainel)
        {
            return _servico.CarregarImagemRodaPe(img, codigoPainel);
        }

        public IEnumerable<PainelLinha> CarregarLinhasPainel(int codigoPainel)
        {
            return _servico.CarregarLinhasPainel(codigoPainel);
        }

        /// <summary>
        /// Tries to mark a panel as being configured using only the SalvarConfiguracao singleton,
        /// without the inner service.
        /// </summary>
        public RespostaComando TravarPainelConfiguracao(int codigoPainel)
        {
            var retorno = new RespostaComando();

            // When ValidaInstalacao reports true for this panel, the call fails with the resource
            // message for saving panel configuration and nothing is registered.
            if (SalvarConfiguracao.Instance().ValidaInstalacao(codigoPainel))
            {
                retorno.MensagemErro = XMLResourceReader.ReadXML(EMensagensRetornoPainel.SalvarConfiguracaoPainel);
                retorno.Sucesso = false;
            }
            else
            {
                // Otherwise the panel is registered through NovoPainel and success is returned
                // with no error message set.
                SalvarConfiguracao.Instance().NovoPainel(codigoPainel);
                retorno.Sucesso = true;
            }

            return retorno;
        }

        public byte[] CarregarImagemTipoVeiculoPainel(int codigoTipoVeiculo, int codigoPainel)
        {
            return _servico.CarregarImagemTipoVeiculoPainel(codigoTipoVeiculo, codigoPainel);
        }

        public string CarregarIdentificadorPainelPorCodigoPainel(int codigoPainel)
        {
            return _servico.CarregarIdentificadorPainelPorCodigoPainel(codigoPainel);
        }

        /// <summary>
        /// A failed lookup is logged and yields null rather than an exception.
        /// </summary>
        public LinhaModelTerminais CarregarDescricaoLinha(int codigoEmpresa, string identificadorLinha)
        {
            try
            {
                return _servico.CarregarDescricaoLinha(codigoEmpresa, identificadorLinha);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Errors are logged and reported as false, which the caller cannot tell apart from a
        /// genuine false answer.
        /// </summary>
        public bool CarregarETerminal(string identificadorProximoTerminal)
        {
            try
            {
                return _servico.CarregarETerminal(identificadorProximoTerminal);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// On failure an empty list is returned instead of null, so callers can enumerate the
        /// result without a null check.
        /// </summary>
        public IEnumerable<ObjetoValor.Terminais> CarregarConfiguracoes(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarConfiguracoes(codigoEmpresa);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return new List<ObjetoValor.Terminais>();
            }
        }
    }
}
