using Contexto.RD.Entidades;
using Contexto.RD.Tipos;
using Dominio.EditorRD.Contratos.Dados;
using Dominio.EditorRD.Especificacao;
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.EditorRD.Servicos.Dados
{
    /// <summary>
    /// Apontamentos das RDs por veículo, configurações do setor manual e listagem de modelos.
    /// </summary>
    public sealed partial class EditorRDConsultaServicoDadosBD : IEditorRDConsultaServicoDados, IDisposable
    {
        #region Consultas

        /// <summary>
        /// O que o veículo enviou no período do setor realizado, com a macro árvore do campo e do
        /// valor válido e o último consumo do histórico de rastreamento até cada apontamento.
        /// </summary>
        private const string QueryApontamentosVeiculo = @"SELECT TRC.CODIGO, TR.CODIGOVEICULO, TR.DATAHORA, TR.LATITUDE, TR.LONGITUDE, TR.HORIMETRO,
                                    TR.HODOMETRO AS HODOMETRO1, TR.HODOMETRO_SOBRA AS HODOMETRO2, TR.ID_FUNCAO AS IDFUNCAO,
                                    TRC.CODIGO_MACROS_ARVORE AS CODIGOMACROARVORE, TRC.VALOR_STRING AS VALORSTRING,
                                    TRC.VALOR_INTEIRO AS VALORINTEIRO, TRC.VALOR_FLOAT AS VALORFLOAT, TRC.CODIGO_MACROS_VALORVALIDO AS CODIGOMACROVALIDO,
                                    MA.CODIGO_MACRO AS CODIGOMACRO, MA.DESCRICAO AS DESCRICAOMACROARVORE, MA.POSICAO AS POSICAOMACROARVORE,
                                    MA.STATUS AS STATUSMACROARVORE, MV.DESCRICAO AS DESCRICAOVALORVALIDO, MV.POSICAO AS POSICAOVALORVALIDO,
                                    MV.STATUS AS STATUSVALORVALIDO, MV.VALOR AS VALORVALORVALIDO,
                                    (SELECT FIRST 1 RH.CONSUMO_ABSOLUTO FROM RASTREAMENTO_HISTORICO RH
                                      WHERE RH.CODIGOVEICULO = TR.CODIGOVEICULO AND RH.DATAHORA <= TR.DATAHORA
                                      ORDER BY RH.DATAHORA DESC) AS CONSUMO
                                 FROM TABELAS_REPOSITORIO TR
                                 JOIN TABELAS_REPOSITORIO_CAMPOS TRC ON TRC.CODIGO_TABELAS_REPOSITORIO = TR.CODIGO
                                 JOIN MACROS_ARVORE MA ON MA.CODIGO = TRC.CODIGO_MACROS_ARVORE
                                 LEFT JOIN MACROS_ARVORE MV ON MV.CODIGO = TRC.CODIGO_MACROS_VALORVALIDO
                                 WHERE TR.CODIGOVEICULO = @codigoVeiculo AND TR.DATAHORA BETWEEN @dataInicio AND @dataFim
                                 ORDER BY TR.DATAHORA";

        #endregion

        /// <summary>
        /// A RD original: da manual, a primeira versão dos apontamentos (mesmo os já substituídos
        /// por edições); das automáticas, editadas ou não, o que o veículo enviou.
        /// </summary>
        public VeiculoApontamentos CarregarApontamentosPorVeiculo(int codigo, int codigoEmpresa, TipoOrigem origem)
        {
            // Both branches return null when the RD is not found, and so does an unknown origin.
            if (origem == TipoOrigem.Manual)
            {
                var setorManual = _servicoBD.CarregarPorCodigo<SetorManual>(codigo);
                if (setorManual == null)
                    return null;

                // The enum is cast once, outside the query, so the filter compares plain ints
                // against VersaoRecuperacao.
                var versaoInicial = (int)VersaoRecuperacao.Inicial;
                var apontamentos = _servicoBD.CarregarTodos<SetorManualApontamento>()
                                        .AsQueryable()
                                        .Where(x => x.CodigoSetorManual == setorManual.Codigo && x.VersaoRecuperacao == versaoInicial)
                                        .ToList();

                return CarregarApontamentosManuais(setorManual, apontamentos, codigoEmpresa);
            }
            else if (origem == TipoOrigem.Automatica || origem == TipoOrigem.AutomaticaEditada)
                return CarregarApontamentosAutomaticos(codigo, codigoEmpresa);
            else
                return null;
        }

        /// <summary>
        /// A RD como está agora: a versão viva da RD manual (a da automática editada é achada pelo
        /// setor realizado) ou, da automática, o que o veículo enviou.
        /// </summary>
        public VeiculoApontamentos CarregarVisualizacaoRD(int codigoEmpresa, int codigo, TipoOrigem origem)
        {
            // For AutomaticaEditada, codigo is the setor realizado code and the linked manual RD
            // is looked up from it. No link means null.
            if (origem == TipoOrigem.Manual || origem == TipoOrigem.AutomaticaEditada)
            {
                var setorManual = origem == TipoOrigem.AutomaticaEditada
                    ? _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarSetorManualPorRealizado(codigo)).FirstOrDefault()
                    : _servicoBD.CarregarPorCodigo<SetorManual>(codigo);
                if (setorManual == null)
                    return null;

                // Only the apontamentos of the manual RD's current VersaoRecuperacao are loaded,
                // which is the live version.
                var apontamentos = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarSetorManualApontamento(setorManual.Codigo, setorManual.VersaoRecuperacao)).ToList();

                return CarregarApontamentosManuais(setorManual, apontamentos, codigoEmpresa);
            }
            else if (origem == TipoOrigem.Automatica)
                return CarregarApontamentosAutomaticos(codigo, codigoEmpresa);
            else
                return null;
        }

        /// <summary>
        /// Configurações de setor manual das operações da empresa, com as descrições da operação,
        /// da macro e dos nós da macro árvore.
        /// </summary>
        public IEnumerable<ConfiguracaoRD> CarregarConfiguracoes(int codigoEmpresa)
        {
            var operacoes = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarOperacoes(codigoEmpresa)).ToList();
            var codigosOperacoes = operacoes.Select(o => o.Codigo).ToList();

            // Only configurations of the company's operations are kept. That makes the later
            // operacoes.First lookup always find a match.
            var configuracoes = _servicoBD.CarregarTodos<SetorManualConfiguracao>()
                                    .AsQueryable()
                                    .Where(c => codigosOperacoes.Contains(c.CodigoOperacao))
                                    .ToList();

            var codigosMacros = configuracoes.Select(c => c.CodigoMacro).Distinct().ToList();
            var macros = _servicoBD.CarregarTodos<Macros>().AsQueryable().Where(m => codigosMacros.Contains(m.Codigo)).ToList();

            // Each configuration can point to up to three tree nodes. Unset ones are dropped, and
            // the rest are loaded in a single query.
            var codigosArvore = configuracoes.SelectMany(c => new[] { c.MacroArvoreRegional, c.MacroArvoreSetor, c.MacroArvoreServico })
                                             .Where(c => c.HasValue)
                                             .Select(c => c.Value)
                                             .Distinct()
                                             .ToList();
            var arvores = _servicoBD.CarregarTodos<MacroArvore>().AsQueryable().Where(ma => codigosArvore.Contains(ma.Codigo)).ToList();

            return configuracoes.Select(c =>
            {
                // A macro missing from the load leaves Macro, StatusMacro and DataMacro null
                // instead of failing.
                var macro = macros.FirstOrDefault(m => m.Codigo == c.CodigoMacro);
                return new ConfiguracaoRD
                {
                    Codigo = c.Codigo,
                    CodigoOperacao = c.CodigoOperacao,
                    Operacao = operacoes.First(o => o.Codigo == c.CodigoOperacao).Descricao,
                    CodigoMacro = c.CodigoMacro,
                    Macro = macro?.Descricao,
                    StatusMacro = macro?.Status,
                    DataMacro = macro?.DataHoraAtivacao,
                    MacroArvoreRegional = c.MacroArvoreRegional,
                    Regional = DescricaoMacroArvore(arvores, c.MacroArvoreRegional),
                    MacroArvoreSetor = c.MacroArvoreSetor,
                    Setor = DescricaoMacroArvore(arvores, c.MacroArvoreSetor),
                    MacroArvoreServico = c.MacroArvoreServico,
                    Servico = DescricaoMacroArvore(arvores, c.MacroArvoreServico)
                };
            }).ToList();
        }

        /// <summary>
        /// Modelos das operações da empresa, do mais recente ao mais antigo. Quantidade conta todos;
        /// com useTakeSkip o grid traz só a página pedida.
        /// </summary>
        public ItemGridCount<ModeloRDItemGrid> CarregarModelosItemGrid(int codigoEmpresa, int take, int skip, bool useTakeSkip)
        {
            var operacoes = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarOperacoes(codigoEmpresa)).ToList();
            var codigosOperacoes = operacoes.Select(o => o.Codigo).ToList();

            // The second key, Codigo, gives models with the same DataHora a fixed order, so Skip
            // and Take pages do not overlap or skip rows.
            var modelos = _servicoBD.CarregarTodos<ModeloRD>()
                                .AsQueryable()
                                .Where(m => codigosOperacoes.Contains(m.CodigoOperacao))
                                .OrderByDescending(m => m.DataHora)
                                .ThenByDescending(m => m.Codigo);

            // Counted before paging, so Quantidade is the total. For example, with skip 20 and
            // take 10 the grid holds rows 21 to 30, while Quantidade may be 57.
            var quantidade = modelos.Count();
            var pagina = useTakeSkip ? modelos.Skip(skip).Take(take).ToList() : modelos.ToList();

            var codigosMacros = pagina.Select(m => m.CodigoMacro).Distinct().ToList();
            // Macros are loaded only for the models on the page.
            var macros = _servicoBD.CarregarTodos<Macros>().AsQueryable().Where(m => codigosMacros.Contains(m.Codigo)).ToList();

            return new ItemGridCount<ModeloRDItemGrid>
            {
                Quantidade = quantidade,
                Grid = pagina.Select(m => new ModeloRDItemGrid
                {
                    Codigo = m.Codigo,
                    Descricao = m.Descricao,
                    Operacao = operacoes.First(o => o.Codigo == m.CodigoOperacao).Descricao,
                    Macro = macros.FirstOrDefault(x => x.Codigo == m.CodigoMacro)?.Descricao,
                    DataModificacao = m.DataHora
                }).ToList()
            };
        }

        private static string DescricaoMacroArvore(IEnumerable<MacroArvore> arvores, int? codigo)
        {
            // A null code and a code not present in arvores both give null.
            return codigo.HasValue ? arvores.FirstOrDefault(a => a.Codigo == codigo.Value)?.Descricao : null;
        }

        /// <summary>
        /// Apontamentos do veículo entre o início e o fim do setor realizado (ou agora, se ainda
        /// aberto), agrupados por função e com o motorista de cada um.
        /// </summary>
        private VeiculoApontamentos CarregarApontamentosAutomaticos(int codigoSetorRealizado, int codigoEmpresa)
        {
            var setorRealizado = _servicoBD.CarregarPorCodigo<SetorRealizado>(codigoSetorRealizado);
            // Without a vehicle or a start time there is no period to query, so null is returned.
            if (setorRealizado == null || !setorRealizado.CodigoVeiculo.HasValue || !setorRealizado.DataHoraInicio.HasValue)
                return null;

            // A setor realizado that is still open is searched up to the current local time. The
            // SQL BETWEEN includes both ends.
            var parametros = new
            {
                codigoVeiculo = setorRealizado.CodigoVeiculo.Value,
                dataInicio = setorRealizado.DataHoraInicio.Value,
                dataFim = setorRealizado.DataHoraFim ?? DateTime.Now
            };
            // Rows come back ordered by DATAHORA. An apontamento field without a macro tree node
            // is dropped by the inner join, while one without a valid value stays because of the
            // left join.
            var lista = _repositoryDapper.GetList<ApontamentosVeiculo>(QueryApontamentosVeiculo, parametros).ToList();

            // A macro da RD é a do primeiro apontamento; a operação vem da macro.
            var codigoMacro = lista.Select(x => x.CodigoMacro).FirstOrDefault();
            // An empty list gives codigoMacro 0. In that case nothing more is loaded:
            // DescricaoMacro stays null and CodigoOperacao becomes 0.
            var macro = codigoMacro > 0 ? _servicoBD.CarregarPorCodigo<Macros>(codigoMacro) : null;
            var operacao = macro != null ? _servicoBD.CarregarPorCodigo<Operacoes>(macro.CodigoOperacao) : null;

            // Only tree nodes of type Funcao can name a function position.
            var tipoFuncao = TipoApontamento.Funcao.Descricao();
            var funcoesMacro = codigoMacro > 0
                ? _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarMacrosArvores(codigoMacro)).Where(ma => ma.Tipo == tipoFuncao).ToList()
                : new List<MacroArvore>();

            // Cada função apontada tem a sua descrição; uma posição sem nó de função fica com a
            // própria posição.
            var listaFuncoes = lista.Where(x => !string.IsNullOrEmpty(x.IdFuncao))
                                    .Select(x => x.IdFuncao)
                                    .Distinct()
                                    .ToDictionary(p => p, p => funcoesMacro.FirstOrDefault(f => f.Posicao == p)?.Descricao ?? p);

            // DataExecucao falls back to the date part of DataHoraInicio.
            return MontarVeiculoApontamentos(lista, codigoEmpresa, listaFuncoes, setorRealizado.CodigoVeiculo.Value, new VeiculoApontamentos
            {
                CodigoSetorRealizado = setorRealizado.Codigo,
                Controle = setorRealizado.Controle,
                DataExecucao = setorRealizado.DataExecucao ?? setorRealizado.DataHoraInicio.Value.Date,
                CodigoMacro = codigoMacro,
                DescricaoMacro = macro?.Descricao,
                CodigoOperacao = operacao?.Codigo ?? 0,
                DescricaoOperacao = operacao?.Descricao
            });
        }

        /// <summary>
        /// Apontamentos gravados de uma RD manual, no formato dos apontamentos do veículo.
        /// </summary>
        private VeiculoApontamentos CarregarApontamentosManuais(SetorManual setorManual, List<SetorManualApontamento> apontamentos, int codigoEmpresa)
        {
            // Saved apontamentos are reshaped into the vehicle-query format. Only ValorString is
            // filled, never the integer or float value, and Consumo takes the stored absolute
            // consumption.
            var lista = apontamentos.Select(sma => new ApontamentosVeiculo
            {
                Codigo = sma.Codigo,
                CodigoVeiculo = setorManual.CodigoVeiculo,
                DataHora = sma.DataHoraApontamento,
                IdFuncao = sma.PosicaoMacroFuncao,
                CodigoMacro = setorManual.CodigoMacro,
                CodigoMacroArvore = sma.CodigoMacroArvore,
                DescricaoMacroArvore = sma.MacroDescricaoCampo,
                PosicaoMacroArvore = sma.MacroPosicaoCampo,
                StatusMacroArvore = sma.MacroStatusCampo,
                ValorString = sma.Valor,
                CodigoMacroValido = sma.CodigoValorValido,
                DescricaoValorValido = sma.ValorValidoDescricao,
                PosicaoValorValido = sma.ValorValidoPosicaoCampo,
                StatusValorValido = sma.ValorValidoStatus,
                Latitude = sma.Latitude,
                Longitude = sma.Longitude,
                Horimetro = sma.Horimetro,
                Hodometro1 = sma.Hodometro1,
                Hodometro2 = sma.Hodometro2,
                Consumo = sma.ConsumoAbsoluto,
                KeyBalanca = sma.KeyBalanca
            }).ToList();

            // Each position is named by the first apontamento in its group, and a null name falls
            // back to the position itself, as in the automatic path.
            var listaFuncoes = apontamentos.Where(x => !string.IsNullOrEmpty(x.PosicaoMacroFuncao))
                                           .GroupBy(x => x.PosicaoMacroFuncao)
                                           .ToDictionary(g => g.Key, g => g.First().NomeMacroFuncao ?? g.Key);

            var operacao = _servicoBD.CarregarPorCodigo<Operacoes>(setorManual.CodigoOperacao);

            // A manual RD without a setor realizado reports CodigoSetorRealizado 0.
            return MontarVeiculoApontamentos(lista, codigoEmpresa, listaFuncoes, setorManual.CodigoVeiculo, new VeiculoApontamentos
            {
                CodigoSetorManual = setorManual.Codigo,
                CodigoSetorRealizado = setorManual.CodigoSetorRealizado ?? 0,
                Controle = setorManual.Controle,
                DataExecucao = setorManual.DataExecucao,
                CodigoMacro = setorManual.CodigoMacro,
                DescricaoMacro = setorManual.MacroDescricao,
                CodigoOperacao = setorManual.CodigoOperacao,
                DescricaoOperacao = operacao?.Descricao
            });
        }

        private VeiculoApontamentos MontarVeiculoApontamentos(List<ApontamentosVeiculo> lista, int codigoEmpresa, Dictionary<string, string> listaFuncoes, int codigoVeiculo, VeiculoApontamentos retorno)
        {
            // Drivers are looked up only when there is at least one apontamento.
            if (lista.Any())
                CarregarMotoristaApontamento(lista, codigoEmpresa);

            var veiculo = _servicoBD.CarregarPorCodigo<Veiculo>(codigoVeiculo);

            retorno.CodigoVeiculo = codigoVeiculo;
            // Format "Descricao-Identificador", for example "Caminhao" and "045" give
            // "Caminhao-045". A vehicle that is not found gives an empty string.
            retorno.DescricaoVeiculo = veiculo != null ? string.Format("{0}-{1}", veiculo.Descricao, veiculo.Identificador) : string.Empty;
            retorno.ListaFuncoes = listaFuncoes;
            retorno.Apontamentos = CarregarApontamentosSetor(lista);
            return retorno;
        }
    }
}
