/*
 * Stores operation data in an ICache under keys built by GerarChaveCache: FCV records, each FCV's
 * list of connection identifiers, available-filter objects, date-keyed finished filters and one
 * shared vehicle-to-line dictionary. FiltrarFCVs, CarregarPlanejamentoTempoReal,
 * CarregarCodigosFCV and LimparCacheFCVS load every entry under the FCV key prefix and then filter
 * or group in memory. Changes to the user lists and the vehicle-to-line dictionary follow a load,
 * modify, store-back cycle under the same key. The constructor registers the AutoMapper map from
 * PosicaoAtualizacao to PosicaoOP that AtualizarPosicao uses.
 */
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using Dominio.Comum.Especificacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Especificacao;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using FiltroUsuario = Contexto.Comum.Entidades.FiltroUsuario;

namespace Dominio.Operacao.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class OperacaoCache : IOperacaoCache
    {
        private readonly ICache _cache;

        public OperacaoCache(ICache cache)
        {
            _cache = cache;

            // Static AutoMapper registration that runs each time an instance is built; the
            // Mapper.Map call in AtualizarPosicao depends on it.
            Mapper.CreateMap<PosicaoAtualizacao, PosicaoOP>();
        }

        #region Metodos Generico

        public void RemoverFiltroCache(string connectionId)
        {
            _cache.RemoverCache(GerarChaveCache.ChaveUsuarioFiltros(connectionId));
        }

        #endregion

        #region Metodos FCV

        /// <summary>
        /// Returns FCVs that are not finished, pass the user-filter specification and belong to an
        /// allowed operation. Allowed operations are the keys of operacoesVeiculos named in the
        /// comma-separated filtros.Operacoes. If the filter is blank or matches no key, all keys
        /// are allowed: with keys {3, 5}, "3,7" gives [3] and "9" gives [3, 5].
        /// </summary>
        public IEnumerable<FcvOP> FiltrarFCVs(string connectionId, FiltroUsuario filtros, Dictionary<int, List<Contexto.Comum.Entidades.Veiculo>> operacoesVeiculos, int codigoEmpresa)
        {
            List<FcvOP> fcvsRetorno = new List<FcvOP>();
            int i = 0;

            // An empty suffix turns the FCV key into a prefix, so every cached FCV is loaded.
            IEnumerable<FcvOP> fcvs = _cache.CarregarPorInicioChave<FcvOP>(Comum.Especificacao.GerarChaveCache.ChaveFcvOP(string.Empty));

            if (fcvs != null)
            {
                fcvs = fcvs.Where(f => !f.Status.Equals(Operacao.Enumeradores.StatusFCV.Finalizada));
                List<int> codigosOperacaoFiltro = new List<int>();
                if (!string.IsNullOrWhiteSpace(filtros.Operacoes))
                {
                    // Split does not trim, so "3, 7" yields "3" and " 7", and " 7" matches no key.
                    string[] contratosFilro = filtros.Operacoes.Split(',');
                    List<int> contratos = operacoesVeiculos.Keys.ToList();
                    for (int iContrato = 0; iContrato < contratos.Count; iContrato++)
                    {
                        if (contratosFilro.Contains(contratos[iContrato].ToString()))
                        {
                            codigosOperacaoFiltro.Add(contratos[iContrato]);
                        }
                    }
                }
                if (codigosOperacaoFiltro.Count == 0)
                {
                    codigosOperacaoFiltro = operacoesVeiculos.Keys.ToList();
                }

                var especificacaoFiltroUsuario = OperacaoEspecificacao.VerificarFcvPorFiltroUsuario(filtros, codigoEmpresa);
                // Compiled once and called for each FCV in the loop.
                var delegateFiltroUsuario = especificacaoFiltroUsuario.Satisfeita().Compile();

                // Each loaded entry goes through Clone; a null entry stays null and is skipped by
                // the check below.
                foreach (FcvOP fcv in fcvs.Select(f => f?.Clone()))
                {
                    if (fcv != null && delegateFiltroUsuario(fcv))
                    {
                        i++;
                        // Keeps alarms that have no terminal occurrence, a missing or zero
                        // operation code, or an operation code that is a key of operacoesVeiculos.
                        // This test uses the full key set, not the filtered codes.
                        if (fcv.VeiculosAlarmes != null)
                            fcv.VeiculosAlarmes = fcv.VeiculosAlarmes.Where(va => va.TerminalOcorrencia == null || (!va.TerminalOcorrencia.CodigoOperacao.HasValue || va.TerminalOcorrencia.CodigoOperacao.Value == 0) || (va.TerminalOcorrencia != null && va.TerminalOcorrencia.CodigoOperacao.HasValue && operacoesVeiculos.ContainsKey(va.TerminalOcorrencia.CodigoOperacao.Value))).ToList();
                        // The current link decides first: its operation must be allowed or be 0.
                        // Otherwise the FCV is kept if any code in ListaCodigosOperacao is
                        // allowed. With allowed [3] and a link on operation 5, the list [5, 3]
                        // still includes the FCV.
                        if ((fcv.EnlaceAtual != null && fcv.EnlaceAtual.CodigoOperacao.HasValue && (codigosOperacaoFiltro.Contains(fcv.EnlaceAtual.CodigoOperacao.Value) || fcv.EnlaceAtual.CodigoOperacao.Value.Equals(0))))
                        {
                            fcvsRetorno.Add(fcv);
                        }
                        else if (fcv.ListaCodigosOperacao != null && fcv.ListaCodigosOperacao.Count > 0 && codigosOperacaoFiltro.Any(o => fcv.ListaCodigosOperacao.Contains(o)))
                        {
                            fcvsRetorno.Add(fcv);
                        }
                    }
                }
            }

            return fcvsRetorno;
        }

        public List<string> CarregarUsuariosPorFCV(int codigoFCV)
        {
            var usuarios = _cache.Carregar<List<string>>(GerarChaveCache.ChaveFcvOPUsuario(codigoFCV));
            // Returns null for a missing or empty list; otherwise returns the identifiers without
            // duplicates.
            return (usuarios != null && usuarios.Count > 0) ? usuarios.Distinct().ToList() : null;
        }

        public void AdicionarFCV(FcvOP fcv)
        {
            if (fcv == null)
                return;

            _cache.Adicionar<FcvOP>(GerarChaveCache.ChaveFcvOP(fcv.Codigo), fcv);
        }

        public void AdicionarListaFCV(List<FcvOP> fcvs)
        {
            foreach (var fcv in fcvs)
                _cache.Adicionar<FcvOP>(GerarChaveCache.ChaveFcvOP(fcv.Codigo), fcv);
        }

        public FcvOP CarregarFCVPorCodigo(int codigoFCV)
        {
            return _cache.Carregar<FcvOP>(GerarChaveCache.ChaveFcvOP(codigoFCV));
        }

        public PosicaoOP CarregarPosicaoAtual(int codigoFCV)
        {
            FcvOP fcv = _cache.Carregar<FcvOP>(GerarChaveCache.ChaveFcvOP(codigoFCV));
            return fcv.PosicaoAtual;
        }

        public void RemoverFCV(int codigoFCV)
        {
            _cache.RemoverCache(GerarChaveCache.ChaveFcvOP(codigoFCV));
            InfraEstrutura.Logger.Info(String.Format("Removeu FCV {0} do Cache da Aplicacao ", codigoFCV));
        }

        public List<int> LimparCacheFCVS()
        {
            var result = _cache.CarregarDicionarioPorInicioChave<FcvOP>(GerarChaveCache.ChaveFcvOP(string.Empty));
            // Removes each FCV in parallel, and each removal logs through RemoverFCV.
            result.AsParallel().ForAll(fcv => RemoverFCV(fcv.Value.Codigo));

            // Codes come from the dictionary loaded before removal, so the result lists every FCV
            // that was removed.
            return result.Select(fcv => fcv.Value.Codigo).ToList();
        }

        public void RemoverFCVsPorCodigos(int[] codigosFCV)
        {
            for (int i = 0; i < codigosFCV.Length; i++)
                _cache.RemoverCache(GerarChaveCache.ChaveFcvOP(codigosFCV[i]));
        }

        public void AtualizarPosicao(PosicaoAtualizacao posicao)
        {
            FcvOP fcv = _cache.Carregar<FcvOP>(GerarChaveCache.ChaveFcvOP(posicao.CodigoFCV));

            if (fcv != null)
            {
                // A position of exactly 0/0 counts as having no coordinates, so the previous
                // latitude and longitude are kept while the other fields come from the update.
                if (posicao.Latitude == 0 && posicao.Longitude == 0 && fcv.PosicaoAtual != null)
                {
                    posicao.Latitude = fcv.PosicaoAtual.Latitude;
                    posicao.Longitude = fcv.PosicaoAtual.Longitude;
                }
                // Copies into the existing position object in place, or creates one when there is
                // none. No write back to the cache is done here.
                fcv.PosicaoAtual = Mapper.Map(posicao, fcv.PosicaoAtual);
            }
        }
        #endregion

        #region Metodos Filtros

        public void AdicionarFiltrosDisponiveis(FiltrosDisponiveisOP filtros)
        {
            _cache.Adicionar<FiltrosDisponiveisOP>(GerarChaveCache.ChaveFiltrosDisponiveisTR(), filtros);
        }

        public FiltrosDisponiveisOP CarregarFiltrosDisponiveis()
        {
            FiltrosDisponiveisOP retorno = _cache.Carregar<FiltrosDisponiveisOP>(GerarChaveCache.ChaveFiltrosDisponiveisTR());
            return retorno != null ? retorno : null;
        }
        #endregion

        #region Metodos Manter Usuario

        public List<int> BuscarFcvsPorUsuario(string usuario, List<int> fcvs)
        {
            List<int> retorno = new List<int>();

            fcvs.AsParallel().ForAll(f =>
            {
                // Each FCV's user list is read in parallel. Adds to the shared result are locked
                // because List<T> is not safe for concurrent writes, and the result order can
                // differ from the input order.
                var usuarios = _cache.Carregar<List<string>>(GerarChaveCache.ChaveFcvOPUsuario(f));
                if (usuarios != null && usuarios.Contains(usuario))
                    lock (retorno)
                        retorno.Add(f);
            });

            return retorno;
        }

        public void RemoverUsuarioFCVs(string usuario)
        {
            // Loads every per-FCV user list, removes the user and stores each list back, even
            // lists that did not contain the user.
            var fcvsDefut = _cache.CarregarDicionarioPorInicioChave<List<string>>(GerarChaveCache.ChaveFcvOPUsuario(string.Empty));

            if (fcvsDefut != null)
            {
                fcvsDefut.AsParallel().ForAll(f =>
                {
                    // List.Remove drops only the first occurrence, so a second copy of the same
                    // identifier stays in the list.
                    f.Value.Remove(usuario);
                    _cache.Adicionar<List<string>>(f.Key, f.Value);
                });
            }
        }

        public void ReAssociarGuidUsuario(string lastGuid, string connectionId, List<FcvOP> fcvs)
        {
            if (fcvs != null)
            {
                // Only lists that contain lastGuid are changed and written back; the others are
                // left untouched.
                fcvs.AsParallel().ForAll(f =>
                {
                    var usuarios = _cache.Carregar<List<string>>(GerarChaveCache.ChaveFcvOPUsuario(f.Codigo));

                    if (usuarios != null && usuarios.Contains(lastGuid))
                    {
                        // Replaces the old identifier with the new connectionId.
                        usuarios.Remove(lastGuid);
                        usuarios.Add(connectionId);
                        _cache.Adicionar<List<string>>(GerarChaveCache.ChaveFcvOPUsuario(f.Codigo), usuarios);
                    }
                });
            }
        }
        #endregion

        #region Metodos Linhas e Motoristas ou Cobradores
        public void CarregarVeiculoLinhas(List<FcvOP> listaFcvs)
        {
            if (listaFcvs != null)
            {
                foreach (var fcv in listaFcvs)
                {
                    CarregarVeiculoLinhasPorFCV(fcv);
                }
            }
        }

        public void CarregarVeiculoLinhasPorFCV(FcvOP fcv)
        {
            // Loads the shared vehicle-to-line dictionary, or starts an empty one, and replaces
            // this vehicle's entry. The whole dictionary is then stored back under the same key.
            var veiculoLinhas = _cache.Carregar<ConcurrentDictionary<string, LinhaTabelaAtualInfo>>(GerarChaveCache.ChaveVeiculoLinha());

            if (veiculoLinhas == null)
                veiculoLinhas = new ConcurrentDictionary<string, LinhaTabelaAtualInfo>();
            // With no vehicle identifier, it returns before writing anything to the cache.
            if (fcv?.Veiculo?.IdentificadorVeiculo == null)
                return;

            veiculoLinhas[fcv.Veiculo.IdentificadorVeiculo] = new LinhaTabelaAtualInfo
            {
                IdentificadorVeiculo = fcv.Veiculo.IdentificadorVeiculo,
                CodigoLinha = fcv.EnlaceAtual != null && fcv.EnlaceAtual.CodigoLinha.HasValue ? fcv.EnlaceAtual.CodigoLinha.Value : 0,
                CodigoLinhaTabela = fcv.Codigo,
                QtdAlarmesInvalidos = fcv.QtdAlarmesInvalidos,
                QtdAlarmesPendentes = fcv.QtdAlarmesPendentes,
                QtdAlarmesValidos = fcv.QtdAlarmesValidos,
                InconformidadeChegadaEnlaceVigente = fcv.PosicaoAtual?.InconformidadeChegada,
                IdentificadorLinha = fcv.EnlaceAtual != null ? fcv.EnlaceAtual.IdentificadorLinha : string.Empty,
                DescricaoLinha = fcv.EnlaceAtual != null ? fcv.EnlaceAtual.DescricaoLinha : string.Empty,
                Motorista = getMotorista(fcv),
                Cobrador = getCobrador(fcv)
            };

            _cache.Adicionar<ConcurrentDictionary<string, LinhaTabelaAtualInfo>>(GerarChaveCache.ChaveVeiculoLinha(), veiculoLinhas);
        }

        /// <summary>
        /// Walks the list in order and keeps the last entry whose Entrada is before the current
        /// position time. With entries at 06:00 and 10:00 and a position at 09:00, it picks the
        /// 06:00 driver. It picks by list order, not by the latest Entrada.
        /// </summary>
        private string getMotorista(FcvOP fcv)
        {
            string retorno = string.Empty;
            if (fcv != null && fcv.LinhasMotoristas != null && fcv.LinhasMotoristas.Count > 0 && fcv.PosicaoAtual != null)
            {
                LinhaMotorista lm = null;
                fcv.LinhasMotoristas.ToList().ForEach(lme => { if (lme != null && lme.Entrada < fcv.PosicaoAtual.DataHora) lm = lme; });
                retorno = lm != null ? string.Format("{0}", lm.Descricao) : string.Empty;
            }

            return retorno;
        }

        /// <summary>
        /// Chooses the conductor the same way getMotorista chooses the driver: the last entry in
        /// list order whose Entrada is before the position time.
        /// </summary>
        private string getCobrador(FcvOP fcv)
        {
            string retorno = string.Empty;
            if (fcv != null && fcv.LinhasCobradores != null && fcv.LinhasCobradores.Count > 0 && fcv.PosicaoAtual != null)
            {
                LinhaCobrador lc = null;
                fcv.LinhasCobradores.ToList().ForEach(lco => { if (lco != null && lco.Entrada < fcv.PosicaoAtual.DataHora) lc = lco; });
                retorno = lc != null ? string.Format("{0}", lc.Descricao) : string.Empty;
            }

            return retorno;
        }

        public void ManterFiltroFinalizadoDisponivel(DateTime dataReferencia, FiltrosDisponiveisFI filtro)
        {
            // The key is only the date digits: a four-digit year, then a two-digit month and a
            // two-digit day, so month 3 becomes "03".
            string chave = string.Format("{0}{1:00}{2:00}", dataReferencia.Year, dataReferencia.Month, dataReferencia.Day);
            _cache.Adicionar(chave, filtro);
        }

        public FiltrosDisponiveisFI CarregarFiltroFinalizadoDisponivel(DateTime dataReferencia, int codigoUsuario)
        {
            DateTime dataAtual = dataReferencia.Date;

            // Today's date returns null without reading the cache, and the comparison uses the
            // local DateTime.Now.
            if (!dataAtual.Equals(DateTime.Now.Date))
            {
                string chave = string.Format("{0}{1:00}{2:00}", dataReferencia.Year, dataReferencia.Month, dataReferencia.Day);
                return _cache.Carregar<FiltrosDisponiveisFI>(chave);
            }
            else
                return null;
        }
        #endregion

        /// <summary>
        /// Iterator method: the cache is read only when the result is enumerated, and each new
        /// enumeration reads it again. Active FCVs are grouped by line, journey and table, and FCVs
        /// without a vehicle are left out of Veiculos.
        /// </summary>
        public IEnumerable<PlanejamentoLinhaVeiculosOP> CarregarPlanejamentoTempoReal()
        {
            var fcvsFiltros = _cache.CarregarPorInicioChave<FcvOP>(GerarChaveCache.ChaveFcvOP(string.Empty));
            if (fcvsFiltros != null)
            {
                var linhas = fcvsFiltros.Where(fcv => fcv.Status.Equals(Operacao.Enumeradores.StatusFCV.Ativa)).GroupBy(fcv => new
                {
                    fcv.IdentificadorLinha,
                    fcv.DescricaoLinha,
                    fcv.IdentificadorJornada,
                    fcv.IdentificadorTabela
                });

                foreach (var linha in linhas)
                {
                    var item = new PlanejamentoLinhaVeiculosOP
                    {
                        IdentificadorLinha = linha.Key.IdentificadorLinha,
                        DescricaoLinha = linha.Key.DescricaoLinha,
                        IdentificadorJornada = linha.Key.IdentificadorJornada,
                        IdentificadorTabela = linha.Key.IdentificadorTabela,
                        Veiculos = linha.Where(v => v.Veiculo != null).Select(v => new Contexto.Operacao.Entidades.Veiculo
                        {
                            Identificador = v.Veiculo.IdentificadorVeiculo,
                            Codigo = v.Veiculo.CodigoVeiculo
                        }).ToList()
                    };
                    yield return item;
                }
            }
        }

        public List<int> CarregarCodigosFCV()
        {
            var fcvs = _cache.CarregarPorInicioChave<FcvOP>(GerarChaveCache.ChaveFcvOP(string.Empty));
            // Returns only the codes of active FCVs, or an empty list when the cache returns null.
            return (fcvs != null) ? fcvs.Where(fcv => fcv.Status.Equals(Operacao.Enumeradores.StatusFCV.Ativa)).Select(fcv => fcv.Codigo).ToList() : new List<int>();
        }
    }
}
