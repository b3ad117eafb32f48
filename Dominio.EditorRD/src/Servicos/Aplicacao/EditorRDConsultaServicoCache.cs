/*
 * Implements IEditorRDConsultaServico in two ways: most methods pack their arguments into a string
 * dictionary and forward them to _client under an "EditorRD/Consulta/..." path, returning the
 * client's result unchanged, while AplicarFiltroRD, LimparFiltro and CarregarFiltroCache keep a
 * per-user ObjetoFiltro in _cache under the key from GerarChaveCache.ChaveFiltroUsuarioCodigo. A
 * filter saved by AplicarFiltroRD is read back by CarregarFiltroCache and removed by LimparFiltro.
 * Numbers and booleans travel as ToString text, dates as UTC text, TipoOrigem values as numbers.
 * Dispose clears _cache, so no filter method may be called after it.
 */
using Dominio.EditorRD.Contratos.Aplicacao;
using Dominio.EditorRD.Especificacao;
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;
using InfraEstrutura.Geral;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Dominio.EditorRD.Servicos.Aplicacao
{
    public sealed class EditorRDConsultaServicoCache : IEditorRDConsultaServico
    {
        /// <summary>
        /// Not readonly because Dispose sets it to null; the cache object itself is never disposed
        /// here.
        /// </summary>
        private ICache _cache;
        /// <summary>
        /// Owned by this instance: Dispose disposes it, and every query method depends on it.
        /// </summary>
        private readonly IClienteGenerico _client;

        public EditorRDConsultaServicoCache(ICache cache, IClienteGenerico client)
        {
            _cache = cache;
            _client = client;
        }

        public ItemGridCount<RDItemGrid> CarregarRelatoriosDiarios(int codigoEmpresa, int take, int skip, ObjetoFiltro filtroCache, TiposOrdenacaoGrid ordenacao, bool asc, int codigoUsuario)
        {
            // Booleans become "True" or "False" and ordenacao is sent by its enum name, unlike the
            // TipoOrigem arguments elsewhere, which are sent as numbers.
            var parametros = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() },
                { "take", take.ToString() },
                { "skip", skip.ToString() },
                { "ordenacao", ordenacao.ToString() },
                { "asc", asc.ToString() },
                { "codigoUsuario", codigoUsuario.ToString() }
            };

            // This overload also receives filtroCache, and its result is handled as JSON text
            // rather than as a typed object.
            var retorno = _client.GetObject<ObjetoFiltro>("EditorRD/Consulta/CarregarRelatoriosDiarios", filtroCache, parametros);

            // A JSON "null" deserializes to null, which the return passes through unchanged.
            var lista = JsonConvert.DeserializeObject<ItemGridCount<RDItemGrid>>(retorno);

            return lista != null ? lista : null;
        }

        public IEnumerable<RDVeiculos> CarregarVeiculos(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            // List endpoints go through GetListaObjeto and single values through GetObject; this
            // method follows the list pattern.
            return _client.GetListaObjeto<RDVeiculos>("EditorRD/Consulta/CarregarVeiculos", parametros);
        }

        public IEnumerable<RDApontamento> CarregarFuncoes(int codigoMacro)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoMacro", codigoMacro.ToString() }
            };

            return _client.GetListaObjeto<RDApontamento>("EditorRD/Consulta/CarregarFuncoes", parametros);
        }

        public IEnumerable<RDApontamento> CarregarAtividadesPorPosicao(int codigoMacro, string posicao)
        {
            // posicao is put in unchanged, so a null argument becomes a null value in the
            // dictionary.
            var parametros = new Dictionary<string, string>
            {
                { "codigoMacro", codigoMacro.ToString() },
                { "posicao", posicao }
            };

            return _client.GetListaObjeto<RDApontamento>("EditorRD/Consulta/CarregarAtividadesPorPosicao", parametros);
        }

        /// <summary>
        /// Disposes _client and drops the cache reference; _client is readonly and stays set, so a
        /// second call disposes it again.
        /// </summary>
        public void Dispose()
        {
            if (_client != null)
                _client.Dispose();
            if (_cache != null)
                _cache = null;
        }

        /// <summary>
        /// todas travels as "True" or "False" text.
        /// </summary>
        public IEnumerable<ItemCheckbox> CarregarMacros(int codigoOperacao, bool todas)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoOperacao", codigoOperacao.ToString() },
                { "todas", todas.ToString() }
            };

            return _client.GetListaObjeto<ItemCheckbox>("EditorRD/Consulta/CarregarMacros", parametros);
        }

        public IEnumerable<ItemCheckbox> CarregarOperacoes(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            return _client.GetListaObjeto<ItemCheckbox>("EditorRD/Consulta/CarregarOperacoes", parametros);
        }

        /// <summary>
        /// Converts to UTC before formatting because the "u" format appends Z without converting;
        /// ToUniversalTime treats a Kind of Unspecified as local time. The text has the form
        /// yyyy-MM-dd HH:mm:ssZ.
        /// </summary>
        public string GerarCodigoUnicoPorRD(int codigoVeiculo, DateTime dataExecucao)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataExecucao", string.Format("{0:u}", dataExecucao.ToUniversalTime()) }
            };

            return _client.GetObject<string>("EditorRD/Consulta/GerarCodigoUnicoPorRD", parametros);
        }

        /// <summary>
        /// origem.GetHashCode() yields the enum's numeric value when its underlying type is int, so
        /// renumbering TipoOrigem changes what is sent.
        /// </summary>
        public VeiculoApontamentos CarregarApontamentosPorVeiculo(int codigo, int codigoEmpresa, TipoOrigem origem)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigo", codigo.ToString() },
                { "codigoEmpresa", codigoEmpresa.ToString() },
                { "origem", origem.GetHashCode().ToString() }
            };

            return _client.GetObject<VeiculoApontamentos>("EditorRD/Consulta/CarregarApontamentosPorVeiculo", parametros);
        }

        public RDItemFiltro CarregarItensFiltro(int codigoUsuario, int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() },
                { "codigoUsuario", codigoUsuario.ToString() }
            };

            return _client.GetObject<RDItemFiltro>("EditorRD/Consulta/CarregarItensFiltro", parametros);
        }

        /// <summary>
        /// Always returns true. If the user already has a cached filter, every criterion of filtro
        /// is copied onto that loaded instance, which is never stored back with Adicionar, so the
        /// update relies on the cache handing out a shared instance; otherwise filtro itself is
        /// stored under the user's key.
        /// </summary>
        public bool AplicarFiltroRD(ObjetoFiltro filtro, int codigoUsuario)
        {
            var filtroOV = _cache.Carregar<ObjetoFiltro>(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            if (filtroOV != null)
            {
                filtroOV.ExisteFiltro = filtro.ExisteFiltro;
                filtroOV.FimRD = filtro.FimRD;
                filtroOV.Frota = filtro.Frota;
                filtroOV.InicioRD = filtro.InicioRD;
                filtroOV.ModificadoEm = filtro.ModificadoEm;
                filtroOV.Motorista = filtro.Motorista;
                filtroOV.NumeroRD = filtro.NumeroRD;
                filtroOV.Origem = filtro.Origem;
                filtroOV.Placa = filtro.Placa;
                filtroOV.Setor = filtro.Setor;
                filtroOV.Status = filtro.Status;
                filtroOV.Turno = filtro.Turno;
                filtroOV.Regional = filtro.Regional;
                // The only field kept when the incoming value is null: a cached DataExecucao stays
                // if filtro.DataExecucao is null, so this method can replace it but never clear
                // it.
                filtroOV.DataExecucao = filtro.DataExecucao != null ? filtro.DataExecucao : filtroOV.DataExecucao;
                filtroOV.Finalizada = filtro.Finalizada;
                filtroOV.Homologada = filtro.Homologada;
                filtroOV.NaoHomologada = filtro.NaoHomologada;
                filtroOV.Reprovada = filtro.Reprovada;
                filtroOV.NaoReprovada = filtro.NaoReprovada;
            }
            else
                _cache.Adicionar(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario), filtro);

            return true;
        }

        /// <summary>
        /// Returns true whether or not a filter was cached for the user.
        /// </summary>
        public bool LimparFiltro(int codigoUsuario)
        {
            _cache.RemoverCache(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));

            return true;
        }

        /// <summary>
        /// A cached filter with ExisteFiltro false returns null, the same as no cached filter, so
        /// callers cannot tell the two cases apart.
        /// </summary>
        public ObjetoFiltro CarregarFiltroCache(int codigoUsuario)
        {
            var filtro = _cache.Carregar<ObjetoFiltro>(GerarChaveCache.ChaveFiltroUsuarioCodigo(codigoUsuario));
            if (filtro != null)
                if (filtro.ExisteFiltro)
                    return filtro;
            return null;

        }

        public IEnumerable<ItemCheckbox> CarregarMacroArvore(int codigoMacro)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoMacro", codigoMacro.ToString() }
            };

            return _client.GetListaObjeto<ItemCheckbox>("EditorRD/Consulta/CarregarMacroArvore", parametros);
        }

        public IEnumerable<ConfiguracaoRD> CarregarConfiguracoes(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            return _client.GetListaObjeto<ConfiguracaoRD>("EditorRD/Consulta/CarregarConfiguracoes", parametros);
        }

        /// <summary>
        /// The TipoOrigem value goes under the key "origim", not "origem" as in the other methods,
        /// so the key and the endpoint must change together.
        /// </summary>
        public RDEdicao CarregarRDEdicao(int codigoEmpresa, int codigo, TipoOrigem origim)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() },
                { "codigo", codigo.ToString() },
                { "origim", origim.GetHashCode().ToString() }
            };

            return _client.GetObject<RDEdicao>("EditorRD/Consulta/CarregarRDEdicao", parametros);

        }

        /// <summary>
        /// Returns VeiculoApontamentos like CarregarApontamentosPorVeiculo, but from a separate
        /// path.
        /// </summary>
        public VeiculoApontamentos CarregarVisualizacaoRD(int codigoEmpresa, int codigo, TipoOrigem origem)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() },
                { "codigo", codigo.ToString() },
                { "origem", origem.GetHashCode().ToString() }
            };

            return _client.GetObject<VeiculoApontamentos>("EditorRD/Consulta/CarregarVisualizacaoRD", parametros);
        }

        /// <summary>
        /// Sends codigoSetorManual, while CarregarHistoricoRDAutomatica sends codigoSetorRealizado
        /// to a separate path; both return RDHistorico lists.
        /// </summary>
        public IEnumerable<RDHistorico> CarregarHistoricoRD(int codigoSetorManual)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoSetorManual", codigoSetorManual.ToString() }
            };

            return _client.GetListaObjeto<RDHistorico>("EditorRD/Consulta/CarregarHistoricoRD", parametros);
        }

        public IEnumerable<RDHistorico> CarregarHistoricoRDAutomatica(int codigoSetorRealizado)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoSetorRealizado", codigoSetorRealizado.ToString() }
            };

            return _client.GetListaObjeto<RDHistorico>("EditorRD/Consulta/CarregarHistoricoRDAutomatica", parametros);
        }

        /// <summary>
        /// Both overloads call the same path and differ only in the keys sent; GetObject&lt;int&gt;
        /// yields an int, so the int? result is never null from here.
        /// </summary>
        public int? CarregarCodigoSetor(int codigoSetorRealizado)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoSetorRealizado", codigoSetorRealizado.ToString() }
            };

            return _client.GetObject<int>("EditorRD/Consulta/CarregarCodigoSetor", parametros);
        }

        /// <summary>
        /// setor and regional are sent as given, without conversion.
        /// </summary>
        public int? CarregarCodigoSetor(string setor, string regional)
        {
            var parametros = new Dictionary<string, string>
            {
                { "setor", setor },
                { "regional", regional }
            };

            return _client.GetObject<int>("EditorRD/Consulta/CarregarCodigoSetor", parametros);

        }

        public SetorRealizadoDetalhe CarregarDetalheSetorRealizado(int codigo, TipoOrigem origem)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigo", codigo.ToString() },
                { "origem", origem.GetHashCode().ToString() }
            };

            return _client.GetObject<SetorRealizadoDetalhe>("EditorRD/Consulta/CarregarDetalheSetorRealizado", parametros);

        }


        public bool ValidarFinalizacaoSetor(int codigoSetorRealizado)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoSetorRealizado", codigoSetorRealizado.ToString() }
            };

            return _client.GetObject<bool>("EditorRD/Consulta/ValidarFinalizacaoSetor", parametros);

        }

        /// <summary>
        /// take, skip and useTakeSkip are all sent; this code does not drop take and skip when
        /// useTakeSkip is false.
        /// </summary>
        public ItemGridCount<ModeloRDItemGrid> CarregarModelosItemGrid(int codigoEmpresa, int take, int skip, bool useTakeSkip)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() },
                { "take", take.ToString() },
                { "skip", skip.ToString() },
                { "useTakeSkip", useTakeSkip.ToString() }
            };

            return _client.GetObject<ItemGridCount<ModeloRDItemGrid>>("EditorRD/Consulta/CarregarModelosItemGrid", parametros);
        }

        /// <summary>
        /// Takes the same codigo parameter as CarregarModelo, but calls a different path and
        /// returns ModeloRDEdicao rather than RDEdicao.
        /// </summary>
        public ModeloRDEdicao CarregarModeloRD(int codigo)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigo", codigo.ToString() }
            };

            return _client.GetObject<ModeloRDEdicao>("EditorRD/Consulta/CarregarModeloRD", parametros);
        }

        public RDEdicao CarregarModelo(int codigo)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigo", codigo.ToString() }
            };

            return _client.GetObject<RDEdicao>("EditorRD/Consulta/CarregarModelo", parametros);
        }

        /// <summary>
        /// Uses GetString, so the endpoint's text comes back without typed conversion; data is sent
        /// as UTC, as in GerarCodigoUnicoPorRD.
        /// </summary>
        public string CarregarHodometroHorimetro(int codigoVeiculo, DateTime data)
        {
            var parametros = new Dictionary<string, string>
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "data", string.Format("{0:u}", data.ToUniversalTime()) }
            };

            return _client.GetString("EditorRD/Consulta/CarregarHodometroHorimetro", parametros);

        }
    }
}
