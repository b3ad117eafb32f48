/*
 * Serves the read side for daily reports. Each public query forwards to an
 * EditorRDConsultaServicoCache built in the constructor from the injected cache and client. Any
 * exception becomes a logged error plus a neutral result: null for single objects and codes, an
 * empty list for collections, false for flags. Callers never see exceptions from these methods and
 * must treat null or empty as either no data or a failure. CarregarHodometroHorimetro has its own
 * path, with settings, an optional tracking-history API behind a client-credentials token, and a
 * database fallback.
 */
using Dominio.EditorRD.Contratos.Aplicacao;
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Text;
using RDEdicao = Dominio.EditorRD.ObjetoValor.EdicaoRD.RDEdicao;
using ResultadoAutenticacao = Dominio.EditorRD.ObjetoValor.ResultadoAutenticacao;

namespace Dominio.EditorRD.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public sealed class EditorRDConsultaServico : IEditorRDConsultaServico
    {
        private readonly IClienteGenerico _client;
        /// <summary>
        /// The cache-backed implementation of the same interface. Every query goes through it, and
        /// this class only adds logging and fallback values on top.
        /// </summary>
        private readonly IEditorRDConsultaServico _servico;

        public EditorRDConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            // This object and the inner service receive the same client instance.
            _servico = new EditorRDConsultaServicoCache(cache, client);
        }

        public ItemGridCount<RDItemGrid> CarregarRelatoriosDiarios(int codigoEmpresa, int take, int skip, ObjetoFiltro filtroCache,
                                        TiposOrdenacaoGrid ordenacao, bool asc, int codigoUsuario)
        {
            try
            {
                // take and skip page the grid. They are passed through unchanged together with the
                // filter, sort column, direction and user.
                return _servico.CarregarRelatoriosDiarios(codigoEmpresa, take, skip, filtroCache, ordenacao, asc, codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // On failure this returns null rather than an empty grid, so callers must check
                // for null before reading the count or the items.
                return null;
            }
        }

        public IEnumerable<RDVeiculos> CarregarVeiculos(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarVeiculos(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Collection queries return a new empty list on failure, so a failed lookup looks
                // the same to the caller as one with no rows.
                return new List<RDVeiculos>();
            }
        }

        public IEnumerable<RDApontamento> CarregarFuncoes(int codigoMacro)
        {
            try
            {
                return _servico.CarregarFuncoes(codigoMacro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RDApontamento>();
            }
        }

        public IEnumerable<RDApontamento> CarregarAtividadesPorPosicao(int codigoMacro, string posicao)
        {
            try
            {
                return _servico.CarregarAtividadesPorPosicao(codigoMacro, posicao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RDApontamento>();
            }
        }

        public void Dispose()
        {
            // The inner service is disposed first, then the client.
            _servico.Dispose();

            if (_client != null)
                ((IDisposable)_client).Dispose();
        }

        public IEnumerable<ItemCheckbox> CarregarMacros(int codigoOperacao, bool todas)
        {
            try
            {
                return _servico.CarregarMacros(codigoOperacao, todas);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ItemCheckbox>();
            }
        }

        public IEnumerable<ItemCheckbox> CarregarOperacoes(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarOperacoes(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ItemCheckbox>();
            }
        }

        /// <summary>
        /// Returns null when the inner call throws. Otherwise the caller gets exactly the code the
        /// inner service produced.
        /// </summary>
        public string GerarCodigoUnicoPorRD(int codigoVeiculo, System.DateTime dataExecucao)
        {
            try
            {
                return _servico.GerarCodigoUnicoPorRD(codigoVeiculo, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public VeiculoApontamentos CarregarApontamentosPorVeiculo(int codigo, int codigoEmpresa, TipoOrigem origem)
        {
            try
            {
                return _servico.CarregarApontamentosPorVeiculo(codigo, codigoEmpresa, origem);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public RDItemFiltro CarregarItensFiltro(int codigoUsuario, int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarItensFiltro(codigoUsuario, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public bool AplicarFiltroRD(ObjetoFiltro filtro, int codigoUsuario)
        {
            try
            {
                // Returns false on any exception, so false means either that the filter was not
                // applied or that the call failed.
                return _servico.AplicarFiltroRD(filtro, codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public bool LimparFiltro(int codigoUsuario)
        {
            try
            {
                return _servico.LimparFiltro(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public ObjetoFiltro CarregarFiltroCache(int codigoUsuario)
        {
            try
            {
                return _servico.CarregarFiltroCache(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<ItemCheckbox> CarregarMacroArvore(int codigoMacro)
        {
            try
            {
                return _servico.CarregarMacroArvore(codigoMacro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ItemCheckbox>();
            }
        }

        public IEnumerable<ConfiguracaoRD> CarregarConfiguracoes(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarConfiguracoes(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ConfiguracaoRD>();
            }
        }

        public RDEdicao CarregarRDEdicao(int codigoEmpresa, int codigo, TipoOrigem origim)
        {
            try
            {
                return _servico.CarregarRDEdicao(codigoEmpresa, codigo, origim);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public VeiculoApontamentos CarregarVisualizacaoRD(int codigoEmpresa, int codigo, TipoOrigem origem)
        {
            try
            {
                return _servico.CarregarVisualizacaoRD(codigoEmpresa, codigo, origem);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }


        public IEnumerable<RDHistorico> CarregarHistoricoRD(int codigoSetorManual)
        {
            try
            {
                return _servico.CarregarHistoricoRD(codigoSetorManual);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RDHistorico>();
            }
        }

        public IEnumerable<RDHistorico> CarregarHistoricoRDAutomatica(int codigoSetorRealizado)
        {
            try
            {
                return _servico.CarregarHistoricoRDAutomatica(codigoSetorRealizado);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RDHistorico>();
            }
        }

        /// <summary>
        /// Looks up by setor realizado code, while the overload below looks up by setor and
        /// regional names. Both return null on failure as well as whenever the inner service
        /// returns null.
        /// </summary>
        public int? CarregarCodigoSetor(int codigoSetorRealizado)
        {
            try
            {
                return _servico.CarregarCodigoSetor(codigoSetorRealizado);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public int? CarregarCodigoSetor(string setor, string regional)
        {
            try
            {
                return _servico.CarregarCodigoSetor(setor, regional);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public SetorRealizadoDetalhe CarregarDetalheSetorRealizado(int codigo, TipoOrigem origem)
        {
            try
            {
                return _servico.CarregarDetalheSetorRealizado(codigo, origem);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// take and skip are forwarded even when useTakeSkip is false, so the inner service decides
        /// whether paging applies.
        /// </summary>
        public ItemGridCount<ModeloRDItemGrid> CarregarModelosItemGrid(int codigoEmpresa, int take, int skip, bool useTakeSkip)
        {
            try
            {
                return _servico.CarregarModelosItemGrid(codigoEmpresa, take, skip, useTakeSkip);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public ModeloRDEdicao CarregarModeloRD(int codigo)
        {
            try
            {
                return _servico.CarregarModeloRD(codigo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public bool ValidarFinalizacaoSetor(int codigoSetorRealizado)
        {
            try
            {
                return _servico.ValidarFinalizacaoSetor(codigoSetorRealizado);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public RDEdicao CarregarModelo(int codigo)
        {
            try
            {
                return _servico.CarregarModelo(codigo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public string CarregarHodometroHorimetro(int codigoVeiculo, DateTime data)
        {
            try
            {
                var buscarBanco = false;
                // Boolean.TryParse leaves buscarBanco false when the setting is missing or is not
                // a boolean text.
                Boolean.TryParse(ConfigurationManager.AppSettings["BuscarHistoricoBanco"], out buscarBanco);

                var diferencaMinutos = 60;
                int.TryParse(ConfigurationManager.AppSettings["DiferencaMinutosBuscarBanco"], out diferencaMinutos);

                // buscarBanco is assigned true after the setting is read. The condition below is
                // therefore false, and every call reaches CarregarHodometroHorimetroDB whatever
                // BuscarHistoricoBanco holds.
                buscarBanco = true;

                // Se não forem para buscar do banco o hodometro/horimetro, primeiro tenta buscar na API
                if (!buscarBanco)
                {
                    // The token is requested before the API call. If the login fails, the token is
                    // null and the header below carries "Bearer " with nothing after it.
                    var tokenApiHistorico = CarregarTokenHistoricoRastreamento();

                    // The API takes the moment as Unix seconds in UTC, so the local DateTime is
                    // converted to UTC first.
                    var dataLong = DateTimeHelper.ToUnixTimestampLongSecs(data.ToUniversalTime());

                    // The HistoricoRastreamentoApi base URL is joined directly to the relative
                    // path, so it needs a trailing slash.
                    var urlApiHistorico = ConfigurationManager.AppSettings["HistoricoRastreamentoApi"]
                                          + $"api/v1/historicoRastreamento?codigoVeiculo={codigoVeiculo}&dataLong={dataLong}";

                    using (var client = new WebClient())
                    {
                        client.Encoding = Encoding.UTF8;

                        client.Headers.Add("Authorization", "Bearer " + tokenApiHistorico);

                        try
                        {
                            // Deve retornar o histórico de hodometro/horimetro do veículo na data/hora especificada
                            var resultado = client.DownloadString(urlApiHistorico);

                            // When the answer is accepted, the raw JSON body is returned to the
                            // caller as is, not the parsed HistoricoOV.
                            if (resultado != null)
                            {
                                var hist = resultado.FromJson<HistoricoOV>();

                                // DataHora.Value throws when the API sends no date, and the catch
                                // below then falls back to the database. Example with
                                // diferencaMinutos 60 and data at 10:00 UTC: a reading at 09:30
                                // gives 10:30, which is later than 10:00, so the API answer is
                                // returned. A reading at 08:45 gives 09:45, so control falls
                                // through to the database.
                                var dataHist = hist.DataHora.Value;

                                // Devolver o valor obtido pela API se a diferença de datas não for superior ao limite configurado
                                if (dataHist.AddMinutes(diferencaMinutos) > data.ToUniversalTime())
                                    return resultado;
                            }
                        }
                        catch (Exception)
                        {
                            // Se der erro ao obter a resposta da API, buscará o hodometro e horímetro do banco
                            return CarregarHodometroHorimetroDB(codigoVeiculo, data);
                        }
                    }
                }

                // Reached when the API branch is skipped, when the body is null or when the API
                // reading is too old.
                return CarregarHodometroHorimetroDB(codigoVeiculo, data);


            }
            catch (Exception ex)
            {
                // Covers settings reading and the database query, including the fallback called
                // from the inner catch. In every such case the caller gets null.
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The database path, which asks the inner service's CarregarHodometroHorimetro for the
        /// same vehicle and date.
        /// </summary>
        private string CarregarHodometroHorimetroDB(int codigoVeiculo, DateTime data)
        {
            return _servico.CarregarHodometroHorimetro(codigoVeiculo, data);
        }

        /// <summary>
        /// Gets an OAuth2 access token with the client-credentials grant, using the client id and
        /// secret from application settings and a fixed scope.
        /// </summary>
        private string CarregarTokenHistoricoRastreamento()
        {
            try
            {
                // Requisição para obter o token
                var nvc = new List<KeyValuePair<string, string>>{
                        new KeyValuePair<string, string>("client_id", ConfigurationManager.AppSettings["HistoricoRastreamentoClientId"]),
                        new KeyValuePair<string, string>("client_secret", ConfigurationManager.AppSettings["HistoricoRastreamentoClientSecret"]),
                        new KeyValuePair<string, string>("grant_type", "client_credentials"),
                        new KeyValuePair<string, string>("scope", "Dalnolia.Services.ProCollect.HistoricoRastreamento.Api")
                            };

                using (var client = new HttpClient())
                using (var content = new FormUrlEncodedContent(nvc))
                {
                    // The default content type that FormUrlEncodedContent sets is removed, then
                    // added back explicitly as application/x-www-form-urlencoded.
                    content.Headers.Clear();
                    content.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                    // URL do dominio autenticador
                    var urlAutenticadorApi = ConfigurationManager.AppSettings["AutenticadorApi"];

                    urlAutenticadorApi = urlAutenticadorApi + "connect/token";
                    // Both the POST and the body read block on .Result, so the call is
                    // synchronous. ReadAsAsync parses the body into ResultadoAutenticacao, and
                    // only its access_token is used.
                    var result = client.PostAsync(urlAutenticadorApi, content).Result;

                    var token = result.Content.ReadAsAsync<ResultadoAutenticacao>().Result;

                    return token.access_token;
                }
            }
            catch (Exception ex)
            {
                // Any failure during login is logged, and the caller gets null instead of a token.
                Logger.Error(ex);
                return null;
            }
        }
    }
}
