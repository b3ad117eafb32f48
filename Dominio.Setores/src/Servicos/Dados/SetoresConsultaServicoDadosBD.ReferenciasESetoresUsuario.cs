/*
 * Builds read models for the sector screens from the database, mixing two access paths: entity
 * sets loaded through _servicoBD and filtered in memory with LINQ, and raw SQL run through
 * _repositoryDapper. CarregarClientesEReferencias loads references and clients for a set of
 * operations, attaches the drawable area geometry to each one, and returns them split by kind and
 * then by reference type. The other public methods load the status row for one code, the visit
 * period of a sector, and the current user's sectors for the current day. For those user sectors,
 * the matching specific agenda dates are attached after loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aplicacao.Geral;
using Contexto.Setores.DB;
using Dominio.Setores.Especificacao;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Enumeradores;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;
using Dominio.Setores.Query;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Clients and references come back in one shape (ReferenciaForma) and are told apart only
        /// by TipoReferencia, so both lists are merged, enriched with areas and then split again by
        /// grouping.
        /// </summary>
        public Referencias CarregarClientesEReferencias(List<int> listaOperacoes, bool prefeitura, int codigoEmpresa)
        {
            List<ReferenciaForma> referencias = null;
            List<ReferenciaForma> clientes = null;

            // With prefeitura set, only the reference types configured for codigoEmpresa are
            // loaded. The configuration tables are joined in memory, and each type is sorted into
            // the client or reference bucket by comparing its Tipo text with the enum description.
            if (prefeitura)
            {
                var empresasConfiguracao = _servicoBD.CarregarTodos<EmpresaConfiguracao>().AsQueryable();
                var empresaConfigTipoReferencia = _servicoBD.CarregarTodos<EmpresaConfigTipoReferencia>().AsQueryable();

                var tiposReferenciasConfigurados =
                    empresasConfiguracao.Join(empresaConfigTipoReferencia, ce => ce.Codigo, ctr => ctr.CodigoEmpresaConfig, (ce, ctr) => new { ce, ctr })
                        .Where(h => h.ce.CodigoEmpresa == codigoEmpresa)
                        .Select(h => h.ctr).ToList();

                var codigosCliente = tiposReferenciasConfigurados.Where(x => x.Tipo == TipoReferencia.Cliente.GetEnumDescription()).Select(x => x.CodigoTipoReferencia).ToList();
                var codigosReferencias = tiposReferenciasConfigurados.Where(x => x.Tipo == TipoReferencia.Referencia.GetEnumDescription()).Select(x => x.CodigoTipoReferencia).ToList();

                referencias = CarregarReferencias(listaOperacoes, codigosReferencias);
                clientes = CarregarClientes(listaOperacoes, codigosCliente);
            }
            else
            {
                referencias = CarregarReferencias(listaOperacoes);
                clientes = CarregarClientes(listaOperacoes);
            }

            // The merged list is what CarregarAreasReferencias mutates, so clients get their areas
            // in the same pass as references.
            referencias.AddRange(clientes);
            CarregarAreasReferencias(referencias);

            var lista = referencias.GroupBy(x => x.TipoReferencia);
            return new Referencias { Cliente = GetClientesOuReferencias(lista, TipoReferencia.Cliente), Referencia = GetClientesOuReferencias(lista, TipoReferencia.Referencia) };
        }

        public OperacoesStatusSetores CarregaInformacoesStatus(int codigo)
        {
            var query = string.Format(Query.Query.QueryOperacoesStatusSetor, codigo);
            return _repositoryDapper.GetOne<OperacoesStatusSetores>(query);
        }

        /// <summary>
        /// Returns an empty list when no item of the requested kind exists. Otherwise each
        /// reference type becomes one entry, named by the Tipo of its first item, with its items
        /// sorted by Descricao. Example: clients with CodigoTipo 3, 3 and 5 give two entries, one
        /// holding two items and one holding one.
        /// </summary>
        private List<TiposReferencias> GetClientesOuReferencias(IEnumerable<IGrouping<TipoReferencia, ReferenciaForma>> tiposReferencias, TipoReferencia tipo)
        {
            var retorno = new List<TiposReferencias>();
            if (tiposReferencias.FirstOrDefault(x => x.Key == tipo) != null)
            {
                tiposReferencias.FirstOrDefault(x => x.Key == tipo)
                    .GroupBy(x => x.CodigoTipo).ToList()
                    .ForEach(x => retorno.Add(new TiposReferencias(x.Key, x.FirstOrDefault().Tipo, x.OrderBy(y => y.Descricao).ToList())));
            }
            return retorno;
        }

        /// <summary>
        /// Replaces Area on every item, so items with neither code end with an empty list rather
        /// than null. A sector code takes precedence over a macro-sector code. Each sector area and
        /// each macro sector costs its own query, and so does every area's coordinate list.
        /// </summary>
        private void CarregarAreasReferencias(List<ReferenciaForma> lista)
        {
            lista.ForEach(x =>
            {
                x.Area = new List<SetorArea>();
                if (x.CodigoSetor != null && x.CodigoSetor > 0)
                {
                    var setoresArea = _servicoBD.CarregarPorEspecificacoes<SetorArea>(SetoresEspecificacao.CarregarAreaSetores(x.CodigoSetor.Value)).ToList();

                    setoresArea.ForEach(area =>
                    {
                        List<SetorAreaCoordenada> coordenadas =
                            _servicoBD.CarregarPorEspecificacoes<SetorAreaCoordenada>(SetoresEspecificacao.CarregarCoordenadaPorArea(area.Codigo)).OrderBy(y => y.Codigo).ToList();
                        area.Coordenadas = coordenadas;
                        x.Area.Add(area);
                    });
                }
                else if (x.CodigoMacroSetor != null && x.CodigoMacroSetor > 0)
                {
                    var macroSetoreCoordenada = _servicoBD.CarregarPorEspecificacoes<MacroSetorCoordenada>(SetoresEspecificacao.CarregarMacroSetorCoordenadas(x.CodigoMacroSetor.Value)).OrderBy(y => y.Codigo).ToList();
                    // A macro sector has no area record of its own, so its coordinates are wrapped
                    // in a single SetorArea whose Codigo is the macro-sector code.
                    x.Area.Add(new SetorArea { Codigo = x.CodigoMacroSetor.Value, Coordenadas = macroSetoreCoordenada.MapearListaPara<SetorAreaCoordenada>().ToList() });
                }
            });
        }

        private List<ReferenciaForma> CarregarReferencias(IEnumerable<int> listaOperacoes)
        {
            const int tipoReferencia = (int)TipoReferencia.Referencia;

            // Operation codes are de-duplicated before being joined into the IN list below.
            listaOperacoes = listaOperacoes.Distinct();

            // The CASE expressions turn NULL or empty text into '' so the mapped strings are never
            // null. The LEFT JOIN keeps references that have no area, leaving CODIGOSETOR and
            // CODIGOMACROSETOR null for them. TIPOREFERENCIA is a constant column so the grouping
            // in CarregarClientesEReferencias can tell these rows from client rows.
            var query = $@"
                SELECT DISTINCT R.CODIGO CODIGO, R.DESCRICAO, R.RAIO, R.LONGITUDE, R.LATITUDE, R.ENDERECO, R.BAIRRO, R.OBSERVACAO, RT.CODIGO CODIGOTIPO, RT.DESCRICAO TIPO,
                    CASE WHEN ((R.CONTATO IS NULL) OR ((CHAR_LENGTH(R.CONTATO)) = 0)) THEN '' ELSE R.CONTATO END AS CONTATO,
                    CASE WHEN ((R.CONTATO_FONE IS NULL) OR ((CHAR_LENGTH(R.CONTATO_FONE)) = 0)) THEN '' ELSE R.CONTATO_FONE END AS TELEFONE,
                    CASE WHEN ((R.CIDADE IS NULL) OR ((CHAR_LENGTH(R.CIDADE)) = 0)) THEN '' ELSE R.CIDADE END AS CIDADE,
                    CASE WHEN ((R.CHAVEESTRANGEIRA IS NULL) OR ((CHAR_LENGTH(R.CHAVEESTRANGEIRA)) = 0)) THEN '' ELSE R.CHAVEESTRANGEIRA END AS IDENTIFICADOR,
                    CASE WHEN (RA.CODIGO IS NOT NULL) THEN RA.CODIGOSETOR END AS CODIGOSETOR,
                    CASE WHEN (RA.CODIGO IS NOT NULL) THEN RA.CODIGOMACROSETOR END AS CODIGOMACROSETOR,
                    {tipoReferencia} TIPOREFERENCIA
                FROM OPERACOES_TIPOSREFERNCIAS AS OTR
                INNER JOIN REFERENCIAS AS R ON OTR.CODIGOTIPOSREFENCIAS = R.CODIGOTIPOREFERNCIA AND R.APAGADO = 'F'
                INNER JOIN REFERENCIAS_TIPO AS RT ON R.CODIGOTIPOREFERNCIA = RT.CODIGO AND RT.APAGADO = 'F'
                LEFT OUTER JOIN REFERENCIAS_AREAS AS RA ON RA.APAGADO = 'F' AND R.CODIGO = RA.CODIGOREFERENCIA
                WHERE (OTR.CODIGOOPERACOES IN ({string.Join(",", listaOperacoes)}))";

            var referencias = _repositoryDapper.GetList<ReferenciaForma>(query);
            return referencias.ToList();
        }

        private List<SetorEvento> CarregarSetoresPlanejados(DateTime dataAtual)
        {
            // The status descriptions, the date (day only and full timestamp), the flag
            // description, the colour and the weekday fragment fill the positional placeholders of
            // QueryCacheSetores in this order.
            var query = string.Format(Query.Query.QueryCacheSetores,
                TipoSituacaoSetor.ForaDaAgenda.Descricao(),
                TipoSituacaoSetor.Ativo.Descricao(),
                TipoSituacaoSetor.Executado.Descricao(),
                TipoSituacaoSetor.Aguardando.Descricao(),
                dataAtual.ToString("yyyy-MM-dd"),
                dataAtual.ToString("yyyy-MM-dd HH:mm:ss"),
                ProcessadoFlagSetorRealizado.FinalizadaPorHoraMaxima.Descricao(),
                CorBranca,
                GetDayOfWeekQuery(dataAtual));

            var setores = _repositoryDapper.GetList<SetorEvento>(query);
            var setoresPlanejados = setores.Where(x => x.TipoAtrasoInicio.HasValue).ToList();
            var setoresExibir = new List<SetorEvento>();

            // A sector is kept when no historical group row matches its sector and group, or when
            // VerificarSeSetorPodeSerExibido allows it for dataAtual. If there are no historical
            // rows at all, every loaded sector is kept.
            if (setores != null && setores.Any())
            {
                var gruposSetoresHistoricos = CarregarSetorGrupoSetorHistorico(setores);

                if (gruposSetoresHistoricos != null && gruposSetoresHistoricos.Any())
                {
                    foreach (var setor in setores)
                    {
                        var grupoSetorHistorico = gruposSetoresHistoricos.Where(x => x.CodigoSetor == setor.CodigoSetor && x.CodigoGrupo == setor.CodigoGrupoSetor);

                        if (grupoSetorHistorico == null || !grupoSetorHistorico.Any() || VerificarSeSetorPodeSerExibido(grupoSetorHistorico, dataAtual))
                            setoresExibir.Add(setor);
                    }
                }
                else
                    setoresExibir = setores.ToList();
            }

            return setoresExibir;
        }

        public PeriodoVisita CarregarPeriodoVisita(int codigoSetor)
        {
            // Both entity sets are loaded in full and filtered in memory. The first visit period
            // whose Codigo matches an operation's CodigoAgenda is returned, or null when none
            // matches.
            var operacaoSetor = _servicoBD.CarregarTodos<OperacaoSetor>().AsQueryable().Where(x => x.CodigoSetor == codigoSetor);
            var periodoVisita = _servicoBD.CarregarTodos<PeriodoVisita>().AsQueryable();

            return operacaoSetor.Join(periodoVisita, os => os.CodigoAgenda, pv => pv.Codigo, (os, pv) => pv).FirstOrDefault();
        }

        public IEnumerable<SetorUsuario> CarregarSetoresUsuarioCodigo(int codigoUsuario)
        {
            DateTime dataAtual = DateTime.Now.Date;
            // The window covers the current local day from 00:00 to 23:59, formatted to the minute
            // for the query.
            DateTime horarioFinal = dataAtual.AddDays(1).AddMinutes(-1);

            var query = string.Format(Query.Query.QuerySetoresUsuarios, codigoUsuario, dataAtual.ToString("yyyy-MM-dd HH:mm"), horarioFinal.ToString("yyyy-MM-dd HH:mm"));
            var lista = _repositoryDapper.GetList<SetorPermissaoUsuario>(query)?.ToList();

            // Contestation data is applied before agendas, so the agenda step receives the list
            // already produced by CarregarContestacaoSetoresUsuarios.
            var setoresUsuarios = CarregarContestacaoSetoresUsuarios(lista, codigoUsuario);
            return VerificaSetoresAgendaEspecificaSetores(setoresUsuarios);
        }

        private IEnumerable<SetorUsuario> VerificaSetoresAgendaEspecificaSetores(IEnumerable<SetorUsuario> lista)
        {
            // Entries without a sector code are left out of the agenda lookup, and repeated sector
            // codes are loaded only once.
            var setoresAInserirAgendas = lista.Where(x => x.CodigoSetor.HasValue).Select(x => x.CodigoSetor.Value).Distinct();
            var setoresAgendas = CarregarAgendaEspecificaSetores(setoresAInserirAgendas);

            // When no specific agenda exists, items are returned untouched and keep whatever
            // Agenda they already had.
            if (setoresAgendas != null && setoresAgendas.Any())
            {
                foreach (var item in lista)
                    item.Agenda = setoresAgendas != null ? setoresAgendas?.Where(x => x.CodigoSetor == item.CodigoSetor)?.Select(x => x.Data) : null;
            }

            return lista;
        }
    }
}
