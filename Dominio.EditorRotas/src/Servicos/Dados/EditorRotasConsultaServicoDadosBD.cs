/*
 * Reads route-editor data for a map and grid screen: routes with their segments and points, pacman
 * markers, sector shapes, schedules, vehicles, tracking history and per-company settings. Most
 * public methods take a flag that picks between permanent entities (SetorRota*) and temporary ones
 * (SetorRota*Temp), and both paths project into the same view objects. Nearly every read goes
 * through the specification-based entity service, with navigation lambdas passed alongside the
 * specification. The one exception is the filtered grid, which builds SQL text for Dapper and then
 * sorts and pages the result in memory. A temporary route can point at a new or an active
 * permanent route, and the pacman and agenda reads follow that link to the permanent data.
 */
namespace Dominio.EditorRotas.Servicos.Dados
{
    using Contexto.EditorRotas.Entidades;
    using InfraEstrutura.Filtro;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contratos.Dados;
    using Enumeradores;
    using InfraEstrutura;
    using global::Aplicacao.Geral.Componente.Filtro;
    using global::Aplicacao.Geral.Enumeradores.Filtro;
    using ObjetoValor;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using Dominio.EditorRotas.Especificacao;
    using Dominio.EditorRotas.Util;
    using Contexto.EditorRotas.DB;
    using Dominio.Comum.Contratos.Dados;
    using InfraEstrutura.Dapper;
    using Dapper;
    using static InfraEstrutura.MetodosExtensao;
    using TipoFiltro = InfraEstrutura.Filtro.TipoFiltro;

    public sealed partial class EditorRotasConsultaServicoDadosBD : IEditorRotasConsultaServicoDados
    {
        /// <summary>
        /// Specification-based entity reader behind almost every method here; besides the
        /// specification, CarregarPorEspecificacoes also takes lambdas such as rota =&gt;
        /// rota.Setor naming related data to load with the result.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<ContextoEditorRotas> _servicoBD;
        private readonly IComumConsultaServicoDados _servicoComum;
        /// <summary>
        /// Used only by CarregarSetoresUsuarioFiltrada, which runs its hand-built SQL through
        /// GetList.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        /// <summary>
        /// Fallbacks returned by CarregarConfiguracoes when the company has no RotasConfig row: 70
        /// for sector efficiency, 30 for operation efficiency and 30 for the grid page size.
        /// </summary>
        private static int EFICIENCIA_SETOR = 70;
        private static int EFICIENCIA_OPERACAO = 30;
        private static int PAGINACAO = 30;

        public EditorRotasConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoEditorRotas> servicoBD,
            IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper)
        {
            this._servicoBD = servicoBD;
            this._servicoComum = servicoComum;
            this._repositoryDapper = repositoryDapper;
        }

        /// <summary>
        /// Disposes the entity service and the common service, skipping either one when it is null.
        /// </summary>
        public void Dispose()
        {
            if (this._servicoBD != null)
                this._servicoBD.Dispose();

            if (this._servicoComum != null)
                this._servicoComum.Dispose();
        }

        /// <summary>
        /// The permanent path marks a pacman as Deslocamento when its own Tipo equals "DN" in any
        /// letter case. The projection runs over an IQueryable and is returned without
        /// materializing, so it executes when the caller enumerates it. The temporary path goes to
        /// CarregarPacmansTemp.
        /// </summary>
        public IEnumerable<PacmansMapa> CarregarPacmans(int codigoRota, bool temp)
        {
            if (!temp)
            {
                IQueryable<SetorRotaPacman> pacmans = this._servicoBD
                    .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarPacmansRota(codigoRota))
                    .AsQueryable();

                return pacmans.Select(p => new PacmansMapa
                {
                    Ativo = p.Ativo,
                    Codigo = p.Codigo,
                    CodigoRota = p.CodigoRota,
                    Latitude = p.Latitude,
                    Longitude = p.Longitude,
                    Raio = p.Raio,
                    Sequencia = p.Sequencia,
                    Deslocamento = p.Tipo.ToUpper().Equals("DN".ToUpper())
                });
            }
            else
                return this.CarregarPacmansTemp(codigoRota);
        }

        /// <summary>
        /// Pacmans are read under the permanent route that the temporary route links to, preferring
        /// CodigoNovaRota over CodigoRotaAtiva. For example, with CodigoNovaRota null and
        /// CodigoRotaAtiva 12, the pacmans of route 12 are read. When both links are null, an empty
        /// list is returned. The route must exist, because rotaTemp is dereferenced without a null
        /// check.
        /// </summary>
        private IEnumerable<PacmansMapa> CarregarPacmansTemp(int codigoRota)
        {
            SetorRotaTemp rotaTemp = this._servicoBD.CarregarPorCodigo<SetorRotaTemp>(codigoRota);
            IQueryable<SetorRotaPacman> pacmans;
            IQueryable<SetorRotaTrechoTemp> trechos;
            IQueryable<PacmansMapa> pacmansMapa;

            if (rotaTemp.CodigoNovaRota != null || rotaTemp.CodigoRotaAtiva != null)
                codigoRota = rotaTemp.CodigoNovaRota != null ? rotaTemp.CodigoNovaRota.GetValueOrDefault() : rotaTemp.CodigoRotaAtiva.Value;
            else
                return new List<PacmansMapa>();

            pacmans = this._servicoBD
                .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarPacmansRota(codigoRota))
                .AsQueryable();
            trechos = this._servicoBD
                .CarregarTodos<SetorRotaTrechoTemp>().AsQueryable();

            // This is an inner join on CodigoTrecho against every temporary segment, so a pacman
            // whose segment is not among them is left out. Deslocamento comes from the segment's
            // Tipo being "d" in any case, not from the pacman's own Tipo as in the permanent path.
            pacmansMapa = pacmans.Join(trechos, p => p.CodigoTrecho, t => t.Codigo, (p, t) => new PacmansMapa
            {
                Ativo = p.Ativo,
                Codigo = p.Codigo,
                CodigoRota = p.CodigoRota,
                Latitude = p.Latitude,
                Longitude = p.Longitude,
                Raio = p.Raio,
                Sequencia = p.Sequencia,
                Deslocamento = t.Tipo.ToUpper().Equals("d".ToUpper())
            });

            return pacmansMapa;
        }

        /// <summary>
        /// Builds the ordered point list of a route for the map, copying segment data (type,
        /// street, cross streets, distance, in-sector flag) onto every point. The permanent route
        /// keeps that data on its segments. The temporary route's points are loaded flat and then
        /// matched to segments by sequence range.
        /// </summary>
        public IEnumerable<PontosRota> CarregarRota(int codigoRota, bool temp)
        {
            if (!temp)
            {
                List<PontosRota> pontosRota = new List<PontosRota>();
                int index = 0;
                int indexTrecho = 1;
                // The route is loaded with its segments' points, its setor and the setor's
                // macrosetor. The code dereferences the FirstOrDefault result straight away, so it
                // expects the route to exist.
                SetorRota rota = this._servicoBD
                    .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaPorCodigo(codigoRota),
                    temp => temp.SetorRotaTrecho.Select(y => y.SetorRotaTrechoPonto), temp => temp.Setor,
                    temp => temp.Setor.MacroSetor)
                    .FirstOrDefault();

                // DistinctBy keeps the first segment seen for each Sequencia, and the later
                // OrderBy uses Codigo, not Sequencia.
                var trechos = rota.SetorRotaTrecho.DistinctBy(m => new { m.Sequencia }).OrderBy(x => x.Codigo); //ordena por codigo(ordem de cadastro)

                // index counts points across all segments from 0, and indexTrecho numbers segments
                // from 1 in Codigo order. For example, two segments with 3 and 2 points give Index
                // 0 to 4 and Trecho 1,1,1,2,2.
                foreach (SetorRotaTrecho trecho in trechos)
                {
                    foreach (SetorRotaTrechoPonto ponto in trecho.SetorRotaTrechoPonto)
                    {
                        // A point with no Sequencia uses the running index instead. Distancia
                        // reads trecho.Distancia.Value, so every segment of a permanent route
                        // needs a distance.
                        pontosRota.Add(new PontosRota
                        {
                            Codigo = ponto.Codigo,
                            CodigoRota = codigoRota,
                            Sequencia = ponto.Sequencia ?? index,
                            Latitude = ponto.Latitude,
                            Longitude = ponto.Longitude,
                            Distancia = trecho.Distancia.Value,
                            TipoClassificacao = trecho.Tipo,
                            Index = index,
                            Trecho = indexTrecho,
                            PossuiGeocode = "T",
                            TransversalInicio = trecho.TransversalInicio,
                            TransversalFim = trecho.TransversalFim,
                            Rua = trecho.Rua,
                            PacmanAtivo = trecho.PacmanAtivo,
                            DentroSetor = trecho.DentroSetor == "T",
                            CodigoTrecho = trecho.Codigo,
                            DescricaoRota = rota.Descricao,
                            ApelidoRota = rota.Apelido,
                            DescricaoMacroSetor = rota.Setor.MacroSetor.Descricao,
                            DescricaoSetor = rota.Setor.Descricao,
                            PtInicio = ponto.SetorRotaTrecho.PtInicio,
                            PtFim = ponto.SetorRotaTrecho.PtFim
                        });
                        index++;
                    }
                    indexTrecho++;
                }

                // Points that share a Sequencia collapse to the first one, and the list is then
                // sorted by Sequencia. Because of that, the output order can differ from the Index
                // values assigned above.
                return pontosRota.DistinctBy(m => new { m.Sequencia }).OrderBy(x => x.Sequencia);
            }
            else
            {
                // For a temporary route, points come from their own specification and the segments
                // come with the route, so the two are joined only through sequence ranges below.
                List<SetorRotaTrechoPontoTemp> trechosPontos = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaPontoTemp(codigoRota)).ToList();

                SetorRotaTemp rotaTemp = this._servicoBD
                    .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaTempPorCodigo(codigoRota),
                    temp => temp.SetorRotaTrechoTemp, temp => temp.Setor)
                    .FirstOrDefault();

                int? codigoNovaRota = rotaTemp.CodigoNovaRota;
                // Index is the position after sorting by Sequencia and is assigned before the
                // dedupe. Dropped duplicates therefore leave gaps: sequences 1,2,2,3 get Index
                // 0,1,2,3, and once the second 2 is dropped the result carries Index 0,1,3.
                List<PontosRota> pontosRota = trechosPontos
                    .OrderBy(x => x.Sequencia)
                    .Select((r, index) => new PontosRota
                    {
                        Codigo = r.Codigo,
                        CodigoRota = codigoRota,
                        CodigoNovaRota = codigoNovaRota,
                        Sequencia = r.Sequencia,
                        Latitude = r.Latitude,
                        Longitude = r.Longitude,
                        Index = index,
                    }).DistinctBy(m => new { m.Sequencia })
                    .OrderBy(x => x.Sequencia)
                    .ToList();

                int indexTrecho = 1;
                // Segments are visited by Sequencia, and each one claims the points whose
                // Sequencia lies in its inclusive range PtInicio..PtFim. The Trecho.HasValue check
                // keeps the first claim. With segment A covering 0..5 and segment B covering 5..9,
                // point 5 stays in A (Trecho 1), and B only gets points 6 to 9. Points outside
                // every range keep a null Trecho.
                rotaTemp.SetorRotaTrechoTemp.OrderBy(x => x.Sequencia).ToList().ForEach(t =>
                {
                    List<PontosRota> pontosIterar = pontosRota.Where(x => x.CodigoRota == codigoRota
                            && x.Sequencia >= t.PtInicio
                            && x.Sequencia <= t.PtFim).ToList();

                    pontosIterar.ForEach(p =>
                    {
                        if (!p.Trecho.HasValue)
                            this.AtualizarTrecho(p, t, indexTrecho);
                    });

                    indexTrecho++;
                });

                return pontosRota.OrderBy(x => x.Sequencia);
            }
        }

        /// <summary>
        /// Copies one temporary segment's fields onto a point. Tipo "m", "d" and "c" become the
        /// description of TipoColeta Manual, Deslocamento and Coleta; any other Tipo leaves the
        /// point's TipoClassificacao unset. DentroSetor becomes true only for "T", and a missing
        /// Distancia becomes 0.
        /// </summary>
        private void AtualizarTrecho(PontosRota p, SetorRotaTrechoTemp t, int indexTrecho)
        {
            if (t.Tipo == "m")
                p.TipoClassificacao = ((TipoColeta)TipoColeta.Manual).Descricao();
            else if (t.Tipo == "d")
                p.TipoClassificacao = ((TipoColeta)TipoColeta.Deslocamento).Descricao();
            else if (t.Tipo == "c")
                p.TipoClassificacao = ((TipoColeta)TipoColeta.Coleta).Descricao();
            else
                t.Tipo = string.Empty;

            p.TransversalInicio = t.TransversalInicio;
            p.TransversalFim = t.TransversalFim;
            p.Rua = t.Rua;
            p.PacmanAtivo = t.PacmanAtivo;
            p.PossuiGeocode = t.PossuiGeocode;
            p.Distancia = t.Distancia.GetValueOrDefault();
            p.DentroSetor = t.DentroSetor == "T";
            p.CodigoTrecho = t.Codigo;
            p.Trecho = indexTrecho;
        }

        /// <summary>
        /// Returns the segments of a route, each carrying the schedule rows that belong to it.
        /// Permanent schedules are matched on CodigoTrecho and temporary ones on CodigoTrechoTemp,
        /// each compared with the segment's Codigo.
        /// </summary>
        public IEnumerable<InconformidadesTrechos> CarregarInconformidades(int codigoRota, bool temp)
        {
            if (!temp)
            {
                List<SetorRotaHorario> horarios = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaHorario(codigoRota)).ToList();
                // DiaSemana is cast to DayOfWeek, so stored values 0 to 6 map to Sunday through
                // Saturday, and .Value requires it to be set. horariosOV is a lazy Select that the
                // ForEach below enumerates once per segment, so every segment receives freshly
                // built RotaHorarios objects.
                IEnumerable<RotaHorarios> horariosOV = horarios.Select(rh => new RotaHorarios()
                {
                    Codigo = rh.Codigo,
                    CodigoRota = rh.CodigoRota.GetValueOrDefault(),
                    CodigoTrecho = rh.CodigoTrecho.GetValueOrDefault(),
                    DiaSemana = (DayOfWeek)rh.DiaSemana.Value,
                    Hora = rh.Hora
                });

                List<SetorRotaTrecho> trechos = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarTrechos(codigoRota)).ToList();
                // Horario is the current clock time, not stored data; at 14:05 it becomes "14h05".
                // Tipo is normalized to a label by GetTipoInconformidades.
                List<InconformidadesTrechos> trechosOV = trechos
                    .Select(it => new InconformidadesTrechos
                    {
                        Codigo = it.Codigo,
                        CodigoRota = it.CodigoRota,
                        Instrucao = it.Instrucao,
                        Rua = it.Rua,
                        TransversalFim = it.TransversalFim,
                        TransversalInicio = it.TransversalInicio,
                        Tipo = GetTipoInconformidades(it.Tipo),
                        Distancia = it.Distancia,
                        Horario = DateTime.Now.ToString("HH:mm").Replace(":", "h")
                    }).ToList();

                // A segment with no matching schedule gets an empty list, not null.
                trechosOV.ForEach(x => x.RotaHorarios = horariosOV.Where(y => y.CodigoTrecho == x.Codigo).ToList());

                return trechosOV;
            }
            else
            {
                // This path has the same shape as the permanent one, but reads the temporary
                // schedule and segment tables and sets Alterado to false on every segment.
                List<SetorRotaHorarioTemp> horarios = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaHorarioTemp(codigoRota)).ToList();
                IEnumerable<RotaHorarios> horariosOV = horarios.Select(rh => new RotaHorarios()
                {
                    Codigo = rh.Codigo,
                    CodigoRotaTemp = rh.CodigoRotaTemp.GetValueOrDefault(),
                    CodigoTrechoTemp = rh.CodigoTrechoTmp.GetValueOrDefault(),
                    DiaSemana = (DayOfWeek)rh.DiaSemana.Value,
                    Hora = rh.Hora
                });

                List<SetorRotaTrechoTemp> trechos = _servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaTrechoTemp(codigoRota)).ToList();
                List<InconformidadesTrechos> trechosOV = trechos
                    .Select(it => new InconformidadesTrechos
                    {
                        Codigo = it.Codigo,
                        CodigoRota = it.CodigoRota,
                        Instrucao = it.Instrucao,
                        Rua = it.Rua,
                        TransversalFim = it.TransversalFim,
                        TransversalInicio = it.TransversalInicio,
                        Tipo = GetTipoInconformidades(it.Tipo),
                        Distancia = it.Distancia,
                        Horario = DateTime.Now.ToString("HH:mm").Replace(":", "h"),
                        Alterado = false
                    }).ToList();

                trechosOV.ForEach(x => x.RotaHorarios = horariosOV.Where(y => y.CodigoTrechoTemp == x.Codigo).ToList());

                return trechosOV;
            }
        }

        /// <summary>
        /// Accepts either a TipoColeta description or the single-letter code "c", "d" or "m", and
        /// returns the matching label. Anything else gives an empty string. Permanent codes such as
        /// "DS" also fall through to the empty string.
        /// </summary>
        private static string GetTipoInconformidades(string tipo)
        {
            if (tipo.Equals(TipoColeta.Coleta.Descricao()) || tipo.Equals("c"))
                return "Coleta";
            else if (tipo.Equals(TipoColeta.Deslocamento.Descricao()) || tipo.Equals("d"))
                return "Deslocamento";
            else if (tipo.Equals(TipoColeta.Manual.Descricao()) || tipo.Equals("m"))
                return "Manual";
            else
                return "";
        }

        /// <summary>
        /// The temporary-route shape is used only when a positive route code comes with rotaTemp
        /// set. A temporary request with code 0 falls back to the setor code.
        /// </summary>
        public IEnumerable<SetorArea> CarregarFormaSetor(int codigoSetor, int codigoRota, bool rotaTemp)
        {
            if (codigoRota > 0 && rotaTemp)
            {
                return this.CarregarFormaSetorRotaTemp(codigoRota);
            }
            else
                return this.CarregarFormaSetor(codigoSetor);
        }

        /// <summary>
        /// Loads the setor's areas with their coordinates and the setor itself.
        /// </summary>
        private IEnumerable<SetorArea> CarregarFormaSetor(int codigoSetor)
        {
            List<SetorArea> setoresAreas = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorAreaPorCodigoSetor(codigoSetor),
                setores => setores.Coordenadas, setores => setores.Setor)
                .ToList();

            //Ordena as coordenadas enviadas para o mapa
            setoresAreas.ForEach(x =>
            {
                // Clearing Setor.Areas and each coordinate's SetorArea removes the
                // back-references, so the returned areas hold no cycles to their setor or to
                // themselves.
                x.Setor.Areas = null;
                // Coordinates are sorted by Codigo, and the sorted list replaces the loaded
                // collection.
                x.Coordenadas = x.Coordenadas.OrderBy(c => c.Codigo).ToList();
                x.Coordenadas.ToList().ForEach(y => y.SetorArea = null);
            });

            return setoresAreas;
        }

        /// <summary>
        /// Temporary setor areas are turned into SetorArea objects. The setor shown is the active
        /// setor linked from the temporary one, coordinates are sorted by Sequencia, and only
        /// latitude and longitude are copied, so the other coordinate fields keep their defaults.
        /// </summary>
        private IEnumerable<SetorArea> CarregarFormaSetorTemp(int codigoSetor)
        {
            List<SetorTempArea> setoresAreas = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarAreaSetorTemp(codigoSetor),
                s => s.Coordenadas, s => s.Setor.SetorAtivo)
                .ToList();

            setoresAreas.ForEach(x =>
            {
                // Back-references from the temporary setor to its areas and from coordinates to
                // their area are cleared before projecting.
                x.Setor.Areas = null;
                x.Coordenadas.ToList().ForEach(y => y.Area = null);
            });

            return setoresAreas.Select(x => new SetorArea
            {
                CodigoSetor = x.Setor.CodigoSetorAtivo,
                Descricao = x.Descricao,
                Setor = x.Setor.SetorAtivo,
                Coordenadas = x.Coordenadas.OrderBy(c => c.Sequencia).Select(c => new SetorAreaCoordenada
                {
                    Latitude = c.Latitude,
                    Longitude = c.Longitude
                }).ToList()
            });
        }

        /// <summary>
        /// Uses the temporary setor's shape when the temporary route has CodigoSetorTemp, otherwise
        /// the permanent setor's shape.
        /// </summary>
        private IEnumerable<SetorArea> CarregarFormaSetorRotaTemp(int codigoRota)
        {
            SetorRotaTemp rotaTemp = this._servicoBD.CarregarPorCodigo<SetorRotaTemp>(codigoRota);

            if (rotaTemp.CodigoSetorTemp.HasValue)
            {
                return this.CarregarFormaSetorTemp(rotaTemp.CodigoSetorTemp.Value);
            }
            else
                return this.CarregarFormaSetor(rotaTemp.CodigoSetor);
        }

        /// <summary>
        /// Builds one grid page for a user. It queries the setor/route view with SQL for that user,
        /// appends a clause for each filter item, maps the rows, and builds filter options from all
        /// returned rows. It then sorts and pages in memory.
        /// </summary>
        public ResultGrid<IEnumerable<GridEditorRotas>> CarregarSetoresUsuarioFiltrada(FilterItens filtro)
        {
            List<GridEditorRotas> setoresRotas = new List<GridEditorRotas>();
            DynamicParameters parametros = new DynamicParameters();

            // Because parameters is still empty, the user code is bound as @p0.
            string sql = string.Format(@"SELECT S.CODIGOSETOR, S.CODIGOROTA, S.MACROSETOR, S.SETOR, S.DESCRICAO, S.ROTA, S.DATAATIVACAO, S.STATUS, S.GEOCODE, S.ETAPA, S.QTDPACMANS, S.KMTOTAL, S.KMCOLETA, 
                            S.KMDESLOCAMENTO, S.KMMANUAL, S.KMTOTALSETOR, S.KMCOLETASETOR, S.KMDESLOCAMENTOSETOR, S.KMSETORMANUAL, S.AGENDAMENTOGEOCODE, S.ROTATEMP ROTASTEMP, S.CODIGOUSUARIO, 
                            S.EFICIENCIASETOR, S.EFICIENCIAOPERACAO, S.ROTA_MOBILE ROTAMOBILE, S.CODIGOUSUARIOATIVACAO, S.USUARIO
                        FROM VIEW_SETORES_ROTAS_USUARIO S
                        WHERE S.CODIGOUSUARIO = {0}", AdicionarParametro(parametros, filtro.Codigo));

            // When filter items are present, the INATIVA exclusion in the else branch is not
            // added, so inactive routes come back under any filter.
            if (filtro.Filtro != null && filtro.Filtro.Any())
            {
                filtro.Filtro.ForEach(x =>
                {
                    sql = this.AdicionaParametrosFiltro(sql, x, parametros);
                });
            }
            else
                sql += string.Format(" AND STATUS != {0}", (int)StatusRota.INATIVA); //feito para rotas inativas apareçam apenas com o filtro da etapa novo

            IEnumerable<SetorRotaUsuario> setores = this._repositoryDapper.GetList<SetorRotaUsuario>(sql, parametros, true);

            // RotasTemp "F" marks a permanent row, and AgendamentoGeocode is kept only for the
            // other rows. A default DataAtivacao becomes null, and RotaMobile is true only when it
            // is exactly "T".
            setores.ToList().ForEach(x =>
            {
                setoresRotas.Add(new GridEditorRotas
                {
                    CodigoSetor = x.CodigoSetor,
                    CodigoRota = x.CodigoRota,
                    MacroSetor = x.MacroSetor,
                    Setor = x.Setor,
                    Descricao = x.Descricao,
                    Rota = x.Rota,
                    AgendamentoGeocode = x.RotasTemp.Equals("F") ? null : x.AgendamentoGeocode,
                    Status = (StatusRota)x.Status,
                    Etapa = x.Etapa,
                    QtdPacmans = x.QtdPacmans,
                    _KmTotal = x.KmTotal,
                    _KmColeta = x.KmColeta,
                    _KmDeslocamento = x.KmDeslocamento,
                    _KmManual = x.KmManual,
                    EficienciaOperacao = x.EficienciaOperacao,
                    _KmTotalSetor = x.KmTotalSetor,
                    _KmColetaSetor = x.KmColetaSetor,
                    _KmDeslocamentoSetor = x.KmDeslocamentoSetor,
                    _KmManualSetor = x.KmManualSetor,
                    EficienciaSetor = x.EficienciaSetor,
                    RotasTemp = !x.RotasTemp.Equals("F"),
                    DataAtivacao = x.DataAtivacao == default(DateTime) ? default(DateTime?) : x.DataAtivacao,
                    RotaMobile = x.RotaMobile != null && x.RotaMobile.Equals("T"),
                    CodigoUsuario = x.CodigoUsuarioAtivacao,
                    Usuario = x.Usuario
                });
            });

            // Filter options are taken from every row the query returned, so they follow the
            // active filters but not the page.
            FiltroDalnolia filtroDalnolia = new FiltroDalnolia
            {
                ItensFiltro = new Dictionary<string, ItemFiltroDalnolia>()
            };

            this.AdicionarItemFiltro(filtroDalnolia, setoresRotas);

            // Sorting and paging run over the full list in memory, while Quantidade counts the
            // rows before Skip/Take. With 95 rows, Skip 30 and Take 30, the grid shows rows 31 to
            // 60 and Quantidade is 95.
            return new ResultGrid<IEnumerable<GridEditorRotas>>
            {
                Filtro = filtroDalnolia,
                Grid = setoresRotas.OrderBy(filtro.ColOrdenada, !filtro.RevertSort)
                    .Skip(filtro.Skip)
                    .Take(filtro.Take),
                Quantidade = setoresRotas.Count
            };
        }

        private static string AdicionarParametro(DynamicParameters parametros, object valor)
        {
            string nome = "p" + parametros.ParameterNames.Count();
            parametros.Add(nome, valor);
            return "@" + nome;
        }

        /// <summary>
        /// Appends an AND clause to sql for the one column named by filtro.Nome and returns the
        /// extended text. A name that matches no block leaves sql unchanged.
        /// </summary>
        private string AdicionaParametrosFiltro(string sql, ItemFiltro filtro, DynamicParameters parametros)
        {
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.MacroSetor))
            {
                // Pesquisa must be a List<object>, and the cast throws InvalidCastException
                // otherwise. Each entry is turned into a string and bound as a list parameter.
                var listaPesquisa = ((List<object>)filtro.Pesquisa).Select(p => p.ToString()).ToList();

                sql += " AND MACROSETOR IN " + AdicionarParametro(parametros, listaPesquisa);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.Setor))
            {
                var listaPesquisa = ((List<object>)filtro.Pesquisa).Select(p => p.ToString()).ToList();

                sql += " AND SETOR IN " + AdicionarParametro(parametros, listaPesquisa);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.Descricao))
            {
                var listaPesquisa = ((List<object>)filtro.Pesquisa).Select(p => p.ToString()).ToList();

                sql += " AND DESCRICAO IN " + AdicionarParametro(parametros, listaPesquisa);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.Rota))
            {
                var listaPesquisa = ((List<object>)filtro.Pesquisa).Select(p => p.ToString()).ToList();

                sql += " AND ROTA IN " + AdicionarParametro(parametros, listaPesquisa);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.QtdPacmans))
            {
                // Numeric filters read only the first search value; Convert.ToInt32 turns a null
                // entry into 0. Tipo decides between a lower bound (>=) and an upper bound (<=) on
                // the column.
                int qtdPacmans = Convert.ToInt32(((List<object>)filtro.Pesquisa).FirstOrDefault());

                if (filtro.Tipo == TipoFiltro.diferente)
                    sql += string.Format(" AND QTDPACMANS >= {0}", qtdPacmans);
                else
                    sql += string.Format(" AND QTDPACMANS <= {0}", qtdPacmans);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.KmTotal))
            {
                // Kilometre filters multiply the entered decimal by 1000 and truncate it to int,
                // so 2.5 becomes 2500 and 1.2345 becomes 1234. The column is compared in that
                // scaled unit.
                int kmTotal = (int)(Convert.ToDecimal(((List<object>)filtro.Pesquisa).FirstOrDefault()) * 1000);

                if (filtro.Tipo == TipoFiltro.diferente)
                    sql += string.Format(" AND KMTOTAL >= {0}", kmTotal);
                else
                    sql += string.Format(" AND KMTOTAL <= {0}", kmTotal);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.KmColeta))
            {
                int kmColeta = (int)(Convert.ToDecimal(((List<object>)filtro.Pesquisa).FirstOrDefault()) * 1000);

                if (filtro.Tipo == TipoFiltro.diferente)
                    sql += string.Format(" AND KMCOLETA >= {0}", kmColeta);
                else
                    sql += string.Format(" AND KMCOLETA <= {0}", kmColeta);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.KmDeslocamento))
            {
                int kmDeslocamento = (int)(Convert.ToDecimal(((List<object>)filtro.Pesquisa).FirstOrDefault()) * 1000);

                if (filtro.Tipo == TipoFiltro.diferente)
                    sql += string.Format(" AND KMDESLOCAMENTO >= {0}", kmDeslocamento);
                else
                    sql += string.Format(" AND KMDESLOCAMENTO <= {0}", kmDeslocamento);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.KmManual))
            {
                int kmManual = (int)(Convert.ToDecimal(((List<object>)filtro.Pesquisa).FirstOrDefault()) * 1000);

                if (filtro.Tipo == TipoFiltro.diferente)
                    sql += string.Format(" AND KMMANUAL >= {0}", kmManual);
                else
                    sql += string.Format(" AND KMMANUAL <= {0}", kmManual);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.EficienciaSetor))
            {
                // Efficiency filters compare the whole-number value directly, with no scaling.
                int eficienciaSetor = Convert.ToInt32(((List<object>)filtro.Pesquisa).FirstOrDefault());

                if (filtro.Tipo == TipoFiltro.diferente)
                    sql += string.Format(" AND EFICIENCIASETOR >= {0}", eficienciaSetor);
                else
                    sql += string.Format(" AND EFICIENCIASETOR <= {0}", eficienciaSetor);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.EficienciaOperacao))
            {
                int eficienciaOperacao = Convert.ToInt32(((List<object>)filtro.Pesquisa).FirstOrDefault());

                if (filtro.Tipo == TipoFiltro.diferente)
                    sql += string.Format(" AND EFICIENCIAOPERACAO >= {0}", eficienciaOperacao);
                else
                    sql += string.Format(" AND EFICIENCIAOPERACAO <= {0}", eficienciaOperacao);
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.Etapa))
            {
                // Labels such as "Etapa 3" lose the "Etapa " prefix and are parsed to 3, then
                // written as '3' into an IN list. A value that is not a number after stripping
                // throws FormatException when the list is enumerated.
                var listaPesquisa = ((List<object>)filtro.Pesquisa).Select(p => Convert.ToInt32(p.ToString().Replace("Etapa ", "")));

                sql += " AND ETAPA IN (" + string.Join(",", listaPesquisa.Select(x => string.Format("'{0}'", x))) + ")";
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.DataAtivacao))
            {
                // Every date is cut to its day, and clauses compare against yyyy-MM-dd literals.
                // Rows without an activation date are excluded in every case.
                var listaPesquisa = ((List<object>)filtro.Pesquisa).Select(p => Convert.ToDateTime(p).Date).ToList();

                switch (filtro.Tipo)
                {
                    case TipoFiltro.entre:
                        // The range form needs exactly two dates, the first as start and the last
                        // as end, both inclusive. With any other count, no clause is added.
                        if (listaPesquisa.Count == 2)
                        {
                            var dataInicio = listaPesquisa.FirstOrDefault();
                            var dataFim = listaPesquisa.LastOrDefault();

                            sql += string.Format(" AND DATAATIVACAO IS NOT NULL AND DATAATIVACAO >= '{0:yyyy-MM-dd}' AND DATAATIVACAO <= '{1:yyyy-MM-dd}'", dataInicio, dataFim);
                        }
                        break;
                    // Matches a single day, using the first value.
                    case TipoFiltro.igual:
                        var data = listaPesquisa.FirstOrDefault();

                        sql += string.Format(" AND DATAATIVACAO IS NOT NULL AND DATAATIVACAO = '{0:yyyy-MM-dd}'", data);
                        break;
                    // Uses the first value as an inclusive lower bound.
                    case TipoFiltro.diferente:
                        var dataInicioMenor = listaPesquisa.FirstOrDefault();

                        sql += string.Format(" AND DATAATIVACAO IS NOT NULL AND DATAATIVACAO >= '{0:yyyy-MM-dd}'", dataInicioMenor);
                        break;
                    // Uses the first value as an inclusive upper bound.
                    case TipoFiltro.maiorIgual:
                        var dataFimMaior = listaPesquisa.FirstOrDefault();

                        sql += string.Format(" AND DATAATIVACAO IS NOT NULL AND DATAATIVACAO <= '{0:yyyy-MM-dd}'", dataFimMaior);
                        break;
                }
            }
            if (filtro.Nome == nameof(TipoFiltroSetoresRotas.Status))
            {
                // Status descriptions are parsed back to StatusRota with GetEnumFromString, and
                // their integer values are written quoted into an IN list.
                var listaPesquisa = ((List<object>)filtro.Pesquisa).Select(p => (int)p.ToString().GetEnumFromString<StatusRota>()).ToList();

                sql += " AND STATUS IN (" + string.Join(",", listaPesquisa.Select(x => string.Format("'{0}'", x))) + ")";
            }

            return sql;
        }

        /// <summary>
        /// Registers one option per grid column. Text columns get checkbox lists of the distinct
        /// values in the loaded rows, while numeric and date columns get named client templates.
        /// </summary>
        private void AdicionarItemFiltro(FiltroDalnolia filtro, IEnumerable<GridEditorRotas> lista)
        {
            filtro.AddItemFiltroCheckboxComPesquisa(nameof(TipoFiltroSetoresRotas.MacroSetor), "Macro Setor", lista.Select(x => x.MacroSetor).Distinct().ToList());
            filtro.AddItemFiltroCheckboxComPesquisa(nameof(TipoFiltroSetoresRotas.Setor), "Setor", lista.Select(x => x.Setor).Distinct().ToList());
            filtro.AddItemFiltroCheckboxComPesquisa(nameof(TipoFiltroSetoresRotas.Descricao), "Descrição", lista.Select(x => x.Descricao).Distinct().ToList());
            filtro.AddItemFiltroCheckboxComPesquisa(nameof(TipoFiltroSetoresRotas.Rota), "Rota", lista.Select(x => x.Rota).Distinct().ToList());
            filtro.AddItemFiltroPersonalizado(nameof(TipoFiltroSetoresRotas.QtdPacmans), "N° de Pacmans", "template-number-logical-operators");
            filtro.AddItemFiltroPersonalizado(nameof(TipoFiltroSetoresRotas.KmTotal), "KM Total", "template-decimal-logical-operators");
            filtro.AddItemFiltroPersonalizado(nameof(TipoFiltroSetoresRotas.KmColeta), "KM Coleta", "template-decimal-logical-operators");
            filtro.AddItemFiltroPersonalizado(nameof(TipoFiltroSetoresRotas.KmDeslocamento), "KM Deslocamento", "template-decimal-logical-operators");
            filtro.AddItemFiltroPersonalizado(nameof(TipoFiltroSetoresRotas.KmManual), "KM Coleta Manual", "template-decimal-logical-operators");
            filtro.AddItemFiltroPersonalizado(nameof(TipoFiltroSetoresRotas.EficienciaSetor), "Efic. no Setor", "template-eficiencia-number-logical-operators");
            filtro.AddItemFiltroPersonalizado(nameof(TipoFiltroSetoresRotas.EficienciaOperacao), "Efic. da Operação", "template-eficiencia-number-logical-operators");
            // "Etapa 0" is left out, and the labels are sorted as strings, so "Etapa 10" comes
            // before "Etapa 2".
            filtro.AddItemFiltroCheckboxComPesquisa(nameof(TipoFiltroSetoresRotas.Etapa), "Etapa", lista.Where(x => x.DescricaoEtapa.ToString() != "Etapa 0").Select(x => x.DescricaoEtapa.ToString()).Distinct().OrderBy(y => y).ToList());
            filtro.AddItemFiltroPersonalizado(nameof(TipoFiltroSetoresRotas.DataAtivacao), "Data de Ativação", "template-data-multi-options");
            // The INATIVA description is always offered. The unfiltered query leaves inactive rows
            // out, and without this entry the user could never pick them.
            List<string> listaStatusFiltro = lista.Select(x => x.StatusDescricao.ToString()).Distinct().ToList();
            listaStatusFiltro.Add(StatusRota.INATIVA.Descricao());
            filtro.AddItemFiltroCheckboxComPesquisa(nameof(TipoFiltroSetoresRotas.Status), "Status", listaStatusFiltro);
        }

        /// <summary>
        /// Builds the unpaged grid for a user. Permanent and temporary rows are split, and SEM_ROTA
        /// rows are kept only for setors with no temporary route. Each setor whose rows are all
        /// INATIVA is replaced with a single SEM_ROTA placeholder.
        /// </summary>
        public IEnumerable<GridEditorRotas> CarregarSetoresUsuario(int codigoUsuario)
        {
            IQueryable<SetorRotaUsuario> setores = this._servicoBD.CarregarTodos<SetorRotaUsuario>().AsQueryable();

            // The user filter is applied on the queryable from CarregarTodos, before the list is
            // materialized.
            List<SetorRotaUsuario> listaSetores = setores.Where(x => x.CodigoUsuario == codigoUsuario).ToList();
            List<GridEditorRotas> setoresRotas = new List<GridEditorRotas>();
            List<GridEditorRotas> rotasTemp = new List<GridEditorRotas>();

            listaSetores.ForEach(x =>
            {
                GridEditorRotas gridEditorRota = new GridEditorRotas
                {
                    CodigoSetor = x.CodigoSetor,
                    CodigoRota = x.CodigoRota,
                    MacroSetor = x.MacroSetor,
                    Setor = x.Setor,
                    Descricao = x.Descricao,
                    Rota = x.Rota,
                    AgendamentoGeocode = x.RotasTemp.Equals("F") ? null : x.AgendamentoGeocode,
                    Status = (StatusRota)x.Status,
                    Etapa = x.Etapa,
                    QtdPacmans = x.QtdPacmans,
                    _KmTotal = x.KmTotal,
                    _KmColeta = x.KmColeta,
                    _KmDeslocamento = x.KmDeslocamento,
                    _KmManual = x.KmManual,
                    _KmTotalSetor = x.KmTotalSetor,
                    _KmColetaSetor = x.KmColetaSetor,
                    _KmDeslocamentoSetor = x.KmDeslocamentoSetor,
                    _KmManualSetor = x.KmManualSetor,
                    RotasTemp = !x.RotasTemp.Equals("F"),
                    RotaMobile = x.RotaMobile != null && x.RotaMobile.Equals("T")
                };

                // A default activation date is shown as null.
                if (x.DataAtivacao == default(DateTime))
                    gridEditorRota.DataAtivacao = null;
                else
                    gridEditorRota.DataAtivacao = x.DataAtivacao;

                // RotasTemp "F" marks a permanent row; any other value goes to the temporary list.
                if (x.RotasTemp.Equals("F"))
                    setoresRotas.Add(gridEditorRota);
                else
                    rotasTemp.Add(gridEditorRota);
            });

            setoresRotas = setoresRotas ?? new List<GridEditorRotas>();
            rotasTemp = rotasTemp ?? new List<GridEditorRotas>();
            var setoresTemp = rotasTemp.Select(x => x.CodigoSetor).Distinct();
            // A SEM_ROTA row survives only when its setor has no temporary route. This is computed
            // before SEM_ROTA rows are removed from setoresRotas.
            List<GridEditorRotas> rotasSemAtiva = setoresRotas.Where(x => !setoresTemp.Contains(x.CodigoSetor) && x.Status == StatusRota.SEM_ROTA).ToList();

            //filtra os setores que contém apenas uma inativa, para que eles apareçam no buscar setor e nao enviem para o mobile
            setoresRotas = setoresRotas.Where(x => !(x.Status == StatusRota.SEM_ROTA)).ToList();

            setoresRotas.AddRange(rotasTemp); //rotas temporárias aparecem como prioridade na grid(somente temporárias)
            setoresRotas.AddRange(rotasSemAtiva); //rotas sem atvia são as que por algum motivo nao obtiveram rotas ativas e nem temporárias

            //trecho responsável por identificar setores que possuem apenas rotas inativas
            var setoresTodasRotas = setoresRotas.GroupBy(x => x.CodigoSetor).Select(x => new
            {
                CodigoSetor = x.FirstOrDefault().CodigoSetor,
                qtdRotas = x.Count(),
                macroSetor = x.FirstOrDefault().MacroSetor,
                setor = x.FirstOrDefault().Setor,
                desc = x.FirstOrDefault().Descricao
            });

            // Groups only the INATIVA rows per setor, with the same five fields as the grouping of
            // all rows above.
            var setoresRotasInativas = setoresRotas.Where(x => x.Status == StatusRota.INATIVA).GroupBy(x => x.CodigoSetor).Select(x => new
            {
                CodigoSetor = x.FirstOrDefault().CodigoSetor,
                qtdRotas = x.Count(),
                macroSetor = x.FirstOrDefault().MacroSetor,
                setor = x.FirstOrDefault().Setor,
                desc = x.FirstOrDefault().Descricao
            });

            // Anonymous types compare by value over all five properties. A setor therefore matches
            // only when its inactive count equals its total count and the copied fields agree,
            // which means every row for it is INATIVA. For example, a setor with 3 rows, all
            // inactive, matches; with 2 of 3 inactive, it does not.
            var setoresComTodasInativas = setoresTodasRotas.Intersect(setoresRotasInativas);

            setoresRotas = setoresRotas.Where(x => !setoresComTodasInativas.Any(y => y.CodigoSetor.Equals(x.CodigoSetor))).ToList(); //remove as rotas inativas adicionadas na lista de rotas para trata-las 

            //adiciona setores e suas qtds de rotas inativas à lista de setores(objeto vindo da variavel setoresComTodasInativas)
            foreach (var item in setoresComTodasInativas)
            {
                // Each such setor comes back as one row with SEM_ROTA, zero pacmans and Etapa 0,
                // and with no route code.
                setoresRotas.Add(new GridEditorRotas
                {
                    CodigoSetor = item.CodigoSetor,
                    MacroSetor = item.macroSetor,
                    Setor = item.setor,
                    Descricao = item.desc,
                    Status = StatusRota.SEM_ROTA,
                    QtdPacmans = 0,
                    Etapa = 0
                });
            }

            return setoresRotas;
        }

        /// <summary>
        /// Reads the company's map settings from its first RotasConfig row, or returns fixed
        /// defaults when it has none.
        /// </summary>
        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            List<RotasConfig> config = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarConfiguracoesEmpresa(codigoEmpresa)).ToList();

            if (config.Count > 0)
            {
                RotasConfig c = config.FirstOrDefault();

                // CamadasVisualizacao is written in binary and padded to six digits, and the
                // leftmost digit drives Setor. For example, 45 gives "101101": Setor, Vertices,
                // Rotas and Sentido are on, Pacmans and InicioFim are off. A value of 64 or more
                // yields more than six digits, and only the first six are read.
                char[] camadas = Convert.ToString(c.CamadasVisualizacao, 2).PadLeft(6, '0').ToArray();

                return new Configuracoes
                {
                    Setor = camadas[0] == '1',
                    Pacmans = camadas[1] == '1',
                    Vertices = camadas[2] == '1',
                    Rotas = camadas[3] == '1',
                    InicioFim = camadas[4] == '1',
                    Sentido = camadas[5] == '1',
                    StyleMapa = (EStyleMapa)c.StyleMapa,
                    Codigo = c.Codigo,
                    CodigoEmpresa = c.CodigoEmpresa,
                    EficienciaOperacao = c.EficienciaOperacao,
                    EficienciaSetor = c.EficienciaSetor,
                    PaginacaoGrid = c.PaginacaoGrid
                };
            }
            else
            {
                // Defaults when no row exists: the Setor, Vertices, Rotas and InicioFim layers on,
                // Pacmans and Sentido off, the standard map style, and the class's efficiency and
                // paging constants.
                return new Configuracoes
                {
                    InicioFim = true,
                    Pacmans = false,
                    Rotas = true,
                    Setor = true,
                    Vertices = true,
                    Sentido = false,
                    StyleMapa = EStyleMapa.StantardAll,
                    CodigoEmpresa = codigoEmpresa,
                    EficienciaOperacao = EFICIENCIA_OPERACAO,
                    EficienciaSetor = EFICIENCIA_SETOR,
                    PaginacaoGrid = PAGINACAO
                };
            }
        }

        /// <summary>
        /// Lists the setor's permanent and temporary routes in one list. Permanent ones always get
        /// Geocode OK, Etapa 4 and Estado "I", with ATIVA or INATIVA taken from Ativo.
        /// </summary>
        public IEnumerable<RotaSetor> CarregarRotasSetor(int codigoSetor)
        {
            List<RotaSetor> rotas = new List<RotaSetor>();

            List<SetorRota> rotasAtiva = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaAtiva(codigoSetor)).ToList();
            List<SetorRotaTemp> rotasTemp = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaTemp(codigoSetor)).ToList();

            if (rotasAtiva.Count > 0)
                rotas.AddRange(rotasAtiva.Select(rs => new RotaSetor
                {
                    Codigo = rs.Codigo,
                    CodigoSetor = rs.CodigoSetor,
                    Descricao = rs.Descricao,
                    Geocode = StatusGeocode.OK,
                    RotasTemp = false,
                    Status = rs.Ativo == "T" ? StatusRota.ATIVA : StatusRota.INATIVA,
                    Apelido = rs.Apelido,
                    Apagado = rs.Apagado,
                    Ativo = rs.Ativo,
                    DataAtivacao = rs.DataAtivacao,
                    Estado = "I",
                    Clonada = false,
                    Etapa = 4
                }).ToList());

            if (rotasTemp.Count > 0)
            {
                // A temporary route is COMPLETA only when PacmansCriados is "T",
                // ProcessandoGeocode and AguardandoProcessamento are "F" and Estado is "I";
                // otherwise it is INCOMPLETA. Etapa and Estado both come from ExtractEtapaEnum.
                rotas.AddRange(rotasTemp.Select(srt => new RotaSetor
                {
                    Codigo = srt.Codigo,
                    Descricao = srt.Descricao,
                    RotasTemp = true,
                    Status = srt.PacmansCriados == "T" && srt.ProcessandoGeocode == "F" && srt.AguardandoProcessamento == "F" && srt.Estado == "I" ? StatusRota.COMPLETA : StatusRota.INCOMPLETA,
                    Geocode = this.ExtractGeoCode(srt),
                    Etapa = (int)this.ExtractEtapaEnum(srt),
                    Estado = ExtractEtapaEnum(srt).Descricao(),
                    Apagado = srt.Apagado,
                    Apelido = srt.Apelido,
                    Ativo = "F",
                    DataAtivacao = default(DateTime?),
                    CodigoSetor = srt.CodigoSetor,
                    CodigoRotaAtiva = srt.CodigoRotaAtiva,
                    Clonada = false
                }));
            }

            // Only temporary rows set CodigoRotaAtiva. For each distinct value, the first route in
            // the list whose Codigo equals it is marked Clonada.
            List<int?> codigos = rotas.Select(x => x.CodigoRotaAtiva).Where(y => y.HasValue).Distinct().ToList();

            codigos.ForEach(x =>
            {
                var rota = rotas.FirstOrDefault(y => y.Codigo == x.Value);

                if (rota != null)
                    rota.Clonada = true;
            });

            return rotas;
        }

        /// <summary>
        /// Lists each vehicle that worked the setor on the given day (time of day ignored).
        /// InicioColeta is its earliest start and FimColeta its latest end across that day's
        /// records.
        /// </summary>
        public IEnumerable<VeiculoSetor> CarregarVeiculosSetor(int codigoSetor, DateTime data)
        {
            List<SetorRealizado> setores = this._servicoBD
                .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRealizadoPorCodigoData(codigoSetor, data.Date))
                .ToList();

            List<Veiculo> veiculos = this._servicoBD
                .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarVeiculosPorCodigo(setores.Select(x => x.CodigoVeiculo).Distinct())).ToList();

            List<VeiculoSetor> veiculosSetores = veiculos.Select(x => new VeiculoSetor
            {
                Codigo = x.Codigo,
                Descricao = x.Descricao,
                Identificador = x.Identificador,
                Placa = x.Placa,
                InicioColeta = setores.Where(y => y.CodigoVeiculo == x.Codigo).Min(z => z.DataHoraInicio),
                FimColeta = setores.Where(y => y.CodigoVeiculo == x.Codigo).Max(z => z.DataHoraFim),
            }).ToList();

            return veiculosSetores;
        }

        /// <summary>
        /// Lists all vehicles of a company with only their identifying fields.
        /// </summary>
        public IEnumerable<VeiculoSetor> CarregarTodosVeiculos(int codigoEmpresa)
        {
            List<Veiculo> veiculos = this._servicoBD
               .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarTodosVeiculosPorEmpresa(codigoEmpresa))
               .ToList();

            return veiculos.Select(x => new VeiculoSetor
            {
                Codigo = x.Codigo,
                Descricao = x.Descricao,
                Identificador = x.Identificador,
                Placa = x.Placa
            }).ToList();
        }

        /// <summary>
        /// Sequencia and Index are the position in the loaded tracking order. Points at the exact
        /// same coordinates collapse to the first one, and the rest are reordered by Codigo before
        /// ComprimirPontos(15) runs on them.
        /// </summary>
        public IEnumerable<PontosRota> CarregarHistorico(int codigoVeiculo, DateTime dtInicio, DateTime dtFim)
        {
            List<RastreamentoHistorico> rastreamentos = this._servicoBD
               .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarHistoricoVeiculo(codigoVeiculo, dtInicio, dtFim))
               .ToList();

            List<PontosRota> pontosRota = rastreamentos
                .Select((r, index) => new PontosRota
                {
                    Codigo = r.Codigo,
                    CodigoRota = 0,
                    Sequencia = index,
                    Latitude = r.Latitude,
                    Longitude = r.Longitude,
                    Distancia = 0,
                    DistanciaSetor = 0,
                    TipoClassificacao = "",
                    Index = index
                }).DistinctBy(m => new { m.Latitude, m.Longitude })
                .OrderBy(x => x.Codigo)
                .ToList();

            return pontosRota.ComprimirPontos(15).ToList();
        }

        /// <summary>
        /// Builds the route summary. The agenda text comes first and is empty when no agenda is
        /// returned. Temporary and permanent routes are then summarized from their own segment
        /// tables.
        /// </summary>
        public InformacaoRota CarregarInformacaoRotaPorCodigoRota(int codigoRota, bool rotaTemp)
        {
            AgendaRota agendaRota = this.CarregarAgendaRota(codigoRota, rotaTemp);
            string agenda = agendaRota != null ? this.GetStringAgenda(agendaRota) : string.Empty;

            if (rotaTemp)
            {
                SetorRotaTemp setorRotaTemp = this._servicoBD
               .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaTempPorCodigo(codigoRota),
               temp => temp.SetorRotaTrechoTemp, temp => temp.Setor)
               .FirstOrDefault();

                // DataAgendamento is taken from the linked new route. Without one, an empty
                // SetorRota is used, so the date keeps its default.
                SetorRota novaRota = new SetorRota();
                if (setorRotaTemp.CodigoNovaRota.HasValue)
                    novaRota = this._servicoBD
                    .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaPorCodigo(setorRotaTemp.CodigoNovaRota.Value),
                    setor => setor.SetorRotaTrecho, setor => setor.Setor)
                    .FirstOrDefault();

                // Temporary segments use the types "c", "m" and "d", and "T" marks a segment
                // inside the setor. The status rule is the same as in CarregarRotasSetor, and
                // Ativo is always "F".
                return new InformacaoRota
                {
                    CodigoRota = setorRotaTemp.Codigo,
                    DescricaoRota = setorRotaTemp.Descricao,
                    _DataAtivacao = default(DateTime?),
                    Status = setorRotaTemp.PacmansCriados == "T" && setorRotaTemp.ProcessandoGeocode == "F" && setorRotaTemp.AguardandoProcessamento == "F" && setorRotaTemp.Estado == "I" ? StatusRota.COMPLETA.Descricao() : StatusRota.INCOMPLETA.Descricao(),
                    Geocode = this.ExtractGeoCode(setorRotaTemp).Descricao(),
                    EtapaEnum = this.ExtractEtapaEnum(setorRotaTemp),
                    _KmTotal = setorRotaTemp.SetorRotaTrechoTemp.Sum(x => x.Distancia),
                    _KmColeta = setorRotaTemp.SetorRotaTrechoTemp.Where(x => x.Tipo == "c").Sum(x => x.Distancia), //kmcoleta = trechos tipo coleta
                    _KmManual = setorRotaTemp.SetorRotaTrechoTemp.Where(x => x.Tipo == "m").Sum(x => x.Distancia), //kmmanual = trechos tipo manual
                    _KmDeslocamento = setorRotaTemp.SetorRotaTrechoTemp.Where(x => x.Tipo == "d").Sum(x => x.Distancia), //kmdeslocamento = trechos tipo deslocamento
                    _KmTotalSetor = setorRotaTemp.SetorRotaTrechoTemp.Where(t => t.DentroSetor == "T").Sum(x => x.Distancia), //kmtotalsetor = trechos dentro setor
                    _KmColetaSetor = setorRotaTemp.SetorRotaTrechoTemp.Where(x => x.Tipo == "c" && x.DentroSetor == "T").Sum(x => x.Distancia), //kmcoletasetor = trechos tipo coleta dentro setor
                    _KmManualSetor = setorRotaTemp.SetorRotaTrechoTemp.Where(x => x.Tipo == "m" && x.DentroSetor == "T").Sum(x => x.Distancia), //kmmanualsetor = trechos tipo manual dentro setor
                    DescricaoSetor = setorRotaTemp.Setor.Descricao,
                    Ativo = "F",
                    AguardandoProcessamento = setorRotaTemp.AguardandoProcessamento,
                    DataAgendamento = novaRota.DataAtivacao,
                    CodigoRotaAtiva = setorRotaTemp.CodigoRotaAtiva,
                    RotaTemp = rotaTemp,
                    Agenda = agenda
                };
            }
            else
            {
                SetorRota rota = this._servicoBD
                .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaPorCodigo(codigoRota),
                setor => setor.SetorRotaTrecho, setor => setor.Setor)
                .FirstOrDefault();

                // Permanent segments use the types "DS", "DM" and "DN" for the same sums. Geocode
                // is always OK, the stage is always Inconformidades, and the status follows Ativo
                // "T".
                return new InformacaoRota
                {
                    CodigoRota = rota.Codigo,
                    DescricaoRota = rota.Descricao,
                    _DataAtivacao = rota.DataAtivacao,
                    Status = rota.Ativo == "T" ? StatusRota.ATIVA.Descricao() : StatusRota.INATIVA.Descricao(),
                    Geocode = StatusGeocode.OK.Descricao(),
                    EtapaEnum = Enumeradores.EstadoRota.Inconformidades,
                    _KmTotal = rota.SetorRotaTrecho.Sum(x => x.Distancia),
                    _KmColeta = rota.SetorRotaTrecho.Where(x => x.Tipo == "DS").Sum(x => x.Distancia), //kmcoleta = trechos tipo coleta
                    _KmManual = rota.SetorRotaTrecho.Where(x => x.Tipo == "DM").Sum(x => x.Distancia), //kmmanual = trechos tipo manual
                    _KmDeslocamento = rota.SetorRotaTrecho.Where(x => x.Tipo == "DN").Sum(x => x.Distancia), //kmdeslocamento = trechos tipo deslocamento
                    _KmTotalSetor = rota.SetorRotaTrecho.Where(t => t.DentroSetor == "T").Sum(x => x.Distancia), //kmtotalsetor = trechos dentro setor
                    _KmColetaSetor = rota.SetorRotaTrecho.Where(x => x.Tipo == "DS" && x.DentroSetor == "T").Sum(x => x.Distancia), //kmcoletasetor = trechos tipo coleta dentro setor
                    _KmManualSetor = rota.SetorRotaTrecho.Where(x => x.Tipo == "DM" && x.DentroSetor == "T").Sum(x => x.Distancia), //kmmanualsetor = trechos tipo manual dentro setor
                    DescricaoSetor = rota.Setor.Descricao,
                    Ativo = rota.Ativo,
                    AguardandoProcessamento = "F",
                    DataAgendamento = rota.DataAtivacao,
                    RotaTemp = rotaTemp,
                    Agenda = agenda
                };
            }
        }

        /// <summary>
        /// Joins the short Portuguese names of days that are both enabled and selected, in list
        /// order. For example, Monday and Wednesday give "SEG - QUA". A null agenda or day list
        /// gives an empty string.
        /// </summary>
        private string GetStringAgenda(AgendaRota agendaRota)
        {
            List<string> diasSemana = new List<string>();

            agendaRota?.DiasSemana?.ForEach(d =>
            {
                if (d.Habilitado && d.Selecionado)
                {
                    switch (d.DiaSemana)
                    {
                        case DayOfWeek.Sunday:
                            diasSemana.Add("DOM");
                            break;
                        case DayOfWeek.Monday:
                            diasSemana.Add("SEG");
                            break;
                        case DayOfWeek.Tuesday:
                            diasSemana.Add("TER");
                            break;
                        case DayOfWeek.Wednesday:
                            diasSemana.Add("QUA");
                            break;
                        case DayOfWeek.Thursday:
                            diasSemana.Add("QUI");
                            break;
                        case DayOfWeek.Friday:
                            diasSemana.Add("SEX");
                            break;
                        case DayOfWeek.Saturday:
                            diasSemana.Add("SAB");
                            break;
                    }
                }
            });

            return string.Join(" - ", diasSemana);
        }

        public Veiculo CarregarDadosVeiculo(int codigoVeiculo)
        {
            return this._servicoBD
               .CarregarPorCodigo<Veiculo>(codigoVeiculo);
        }

        /// <summary>
        /// Returns the record with the latest DataExecucao. First throws InvalidOperationException
        /// when nothing is found.
        /// </summary>
        public SetorRealizado CarregarSetoresRealizados(int codigoSetor)
        {
            List<SetorRealizado> setores = this._servicoBD
                .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetoresRealizadosUltimaDataColeta(codigoSetor))
                .ToList();

            return setores.OrderByDescending(x => x.DataExecucao).First();
        }

        /// <summary>
        /// Returns codes of temporary routes that are ready for pacman creation: linked to a new
        /// route, not deleted, not processing or waiting, no pacmans yet, no geocode schedule, and
        /// in the Inconformidades stage.
        /// </summary>
        public IEnumerable<int> CarregarRotasSemPacmans()
        {
            IQueryable<SetorRotaTemp> rotaTemp = this._servicoBD.CarregarTodos<SetorRotaTemp>().AsQueryable();
            string estado = EstadoRota.Inconformidades.Descricao();

            List<int> codigos = rotaTemp
                .Where(r => r.CodigoNovaRota != null && r.Apagado == "F" && r.ProcessandoGeocode == "F" && r.AguardandoProcessamento == "F" && r.PacmansCriados == "F" && r.AgendamentoGeocode == null && r.Estado == estado)
                .Select(r => r.Codigo).ToList();

            return codigos;
        }

        /// <summary>
        /// Unlike the flag overload, this returns the stored pacman entities of the route
        /// unchanged.
        /// </summary>
        public IEnumerable<SetorRotaPacman> CarregarPacmans(int codigoRota)
        {
            IQueryable<SetorRotaPacman> pacmans = this._servicoBD.CarregarTodos<SetorRotaPacman>().AsQueryable();

            return pacmans.Where(p => p.CodigoRota.Equals(codigoRota)).ToList();
        }

        public IEnumerable<RotasTrechosInstrucoes> CarregarRotasTrechosInstrucoes()
        {
            List<RotasTrechosInstrucoes> instrucoes = this._servicoBD.CarregarTodos<RotasTrechosInstrucoes>().ToList();

            return instrucoes;
        }

        /// <summary>
        /// Keeps one schedule per weekday, the first in loaded order.
        /// </summary>
        public IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota)
        {
            List<SetorRotaHorarioTemp> horarios = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaHorarioTemp(codigoRota)).ToList();

            return horarios.GroupBy(x => x.DiaSemana).Select(x => x.FirstOrDefault());
        }

        /// <summary>
        /// Same one-per-weekday reduction for permanent schedules, copied into the temporary type
        /// with only day, hour and average speed filled.
        /// </summary>
        public IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorario(int codigoRota)
        {
            List<SetorRotaHorario> horarios = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaHorario(codigoRota)).ToList();

            return horarios.GroupBy(x => x.DiaSemana).Select(x => new SetorRotaHorarioTemp
            {
                DiaSemana = x.FirstOrDefault().DiaSemana,
                Hora = x.FirstOrDefault().Hora,
                VelMedia = x.FirstOrDefault().VelMedia
            });
        }

        public IEnumerable<SetorRotaTrechoTemp> CarregarSetorRotaTrechoTemp(int codigoRota)
        {
            return this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaTrechoTemp(codigoRota));
        }

        /// <summary>
        /// Rebuilds the single grid row for a user, route and temporary flag, written as "T" or
        /// "F". It returns null when no row matches.
        /// </summary>
        public GridEditorRotas CarregarItemGridEditorRotas(int codigoUsuario, int codigoRota, bool rotasTemp)
        {
            string temp = rotasTemp ? "T" : "F";
            IQueryable<SetorRotaUsuario> setores = this._servicoBD.CarregarTodos<SetorRotaUsuario>().AsQueryable();

            IQueryable<GridEditorRotas> item = setores.Where(s => s.CodigoUsuario == codigoUsuario && s.CodigoRota == codigoRota && s.RotasTemp.Equals(temp)).Select(s => new GridEditorRotas
            {
                CodigoSetor = s.CodigoSetor,
                CodigoRota = s.CodigoRota,
                MacroSetor = s.MacroSetor,
                Setor = s.Setor,
                Descricao = s.Descricao,
                Rota = s.Rota,
                AgendamentoGeocode = s.RotasTemp.Equals("F") ? null : s.AgendamentoGeocode,
                Status = (StatusRota)s.Status,
                Etapa = s.Etapa,
                QtdPacmans = s.QtdPacmans,
                _KmTotal = s.KmTotal,
                _KmColeta = s.KmColeta,
                _KmDeslocamento = s.KmDeslocamento,
                _KmManual = s.KmManual,
                EficienciaOperacao = s.EficienciaOperacao,
                _KmTotalSetor = s.KmTotalSetor,
                _KmColetaSetor = s.KmColetaSetor,
                _KmDeslocamentoSetor = s.KmDeslocamentoSetor,
                _KmManualSetor = s.KmManualSetor,
                EficienciaSetor = s.EficienciaSetor,
                RotasTemp = !s.RotasTemp.Equals("F"),
                RotaMobile = s.RotaMobile != null && s.RotaMobile.Equals("T")
            });

            return item.FirstOrDefault();
        }

        #region Métodos privados

        #region Extrair dados da rota temporária

        /// <summary>
        /// The stage is Inconformidades only when PacmansCriados is "T", CodigoNovaRota is set and
        /// Estado is "I". Otherwise it is Trechos when Estado equals the Trechos description, and
        /// Horarios for any other state. For example, Estado "I" with no new route gives Horarios.
        /// </summary>
        private EstadoRota ExtractEtapaEnum(SetorRotaTemp srt)
        {
            if (!(srt.PacmansCriados.Equals("T") && srt.CodigoNovaRota.HasValue && srt.Estado.Equals("I")))
            {
                return srt.Estado == EstadoRota.Trechos.Descricao() ? EstadoRota.Trechos : EstadoRota.Horarios;
            }
            else
                return EstadoRota.Inconformidades;
        }

        /// <summary>
        /// OK requires pacmans created, no processing or waiting, Estado "I", a new route and no
        /// geocode schedule. Processando covers that same state without pacmans, or any state where
        /// AguardandoProcessamento is "T" and ProcessandoGeocode is "T" or "F". Everything else is
        /// Erro, for example ProcessandoGeocode "T" with AguardandoProcessamento "F".
        /// </summary>
        private StatusGeocode ExtractGeoCode(SetorRotaTemp srt)
        {
            bool sucesso = srt.PacmansCriados.Equals("T") && srt.ProcessandoGeocode.Equals("F") &&
                srt.AguardandoProcessamento.Equals("F") && srt.Estado.Equals("I") && srt.CodigoNovaRota.HasValue && !srt.AgendamentoGeocode.HasValue;

            bool processando = (srt.PacmansCriados.Equals("F") && srt.ProcessandoGeocode.Equals("F") &&
                srt.AguardandoProcessamento.Equals("F") && srt.Estado.Equals("I") && srt.CodigoNovaRota.HasValue && !srt.AgendamentoGeocode.HasValue)
                || ((srt.ProcessandoGeocode.Equals("T") || srt.ProcessandoGeocode.Equals("F")) && srt.AguardandoProcessamento.Equals("T"));

            if (sucesso)
                return StatusGeocode.OK;
            else
                return processando ? StatusGeocode.Processando : StatusGeocode.Erro;
        }

        #endregion

        /// <summary>
        /// A temporary route linked to a new or active route switches to that permanent code and is
        /// treated as permanent from there on, so its stored agenda is used. Otherwise the
        /// temporary route keeps its own code.
        /// </summary>
        public AgendaRota CarregarAgendaRota(int codigoRota, bool rotasTemp)
        {
            int codigoSetor = 0;

            if (rotasTemp)
            {
                SetorRotaTemp rotaTemp = this._servicoBD.CarregarPorCodigo<SetorRotaTemp>(codigoRota);

                if (rotaTemp != null && (rotaTemp.CodigoNovaRota != null || rotaTemp.CodigoRotaAtiva != null))
                {
                    codigoRota = rotaTemp.CodigoNovaRota != null ? rotaTemp.CodigoNovaRota.GetValueOrDefault() : rotaTemp.CodigoRotaAtiva.Value;
                    rotasTemp = false;
                }

                // The setor code stays 0 when the temporary route is not found.
                codigoSetor = rotaTemp?.CodigoSetor ?? 0;
            }
            else
            {
                SetorRota rota = this._servicoBD.CarregarPorCodigo<SetorRota>(codigoRota);

                if (rota != null)
                    codigoSetor = rota.CodigoSetor;
            }

            // CarregarAgendaSetor supplies which weekdays the setor allows, for the setor and the
            // route code and flag as resolved above.
            PeriodoVisitaAgendaDto dados = this.CarregarAgendaSetor(codigoSetor, codigoRota, rotasTemp);

            // Only permanent routes have a stored agenda. Without one, each day counts as selected
            // exactly when it is enabled.
            SetorRotaAgenda agenda = rotasTemp ? null : this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarAgendaRota(codigoRota)).FirstOrDefault();
            // If any link in dados.Agenda.DadosColetasDiasSemana is null, DiasSemana ends up null,
            // and GetStringAgenda tolerates that.
            List<DiaSemanaCheckbox> diasSemana = dados?.Agenda?.DadosColetasDiasSemana?.Select(x => new DiaSemanaCheckbox
            {
                DiaSemana = (DayOfWeek)x.DiaSemana,
                Habilitado = x.Habilitado,
                Selecionado = agenda != null ? GetAgendaSelecionada((DayOfWeek)x.DiaSemana, agenda) : x.Habilitado
            }).ToList();

            return new AgendaRota
            {
                CodigoRota = codigoRota,
                DiasSemana = diasSemana
            };
        }

        /// <summary>
        /// Reads the agenda column for the given weekday; a day is selected only when it holds "T".
        /// </summary>
        private bool GetAgendaSelecionada(DayOfWeek diaSemana, SetorRotaAgenda agenda)
        {
            switch (diaSemana)
            {
                case DayOfWeek.Sunday:
                    return agenda.Domingo.Equals("T");
                case DayOfWeek.Monday:
                    return agenda.Segunda.Equals("T");
                case DayOfWeek.Tuesday:
                    return agenda.Terca.Equals("T");
                case DayOfWeek.Wednesday:
                    return agenda.Quarta.Equals("T");
                case DayOfWeek.Thursday:
                    return agenda.Quinta.Equals("T");
                case DayOfWeek.Friday:
                    return agenda.Sexta.Equals("T");
                case DayOfWeek.Saturday:
                    return agenda.Sabado.Equals("T");
            }

            return false;
        }

        /// <summary>
        /// Same routing as CarregarFormaSetor, except the non-temporary path finds the setor by
        /// description within a company.
        /// </summary>
        public IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoRota, bool rotaTemp, int codigoEmpresa)
        {
            if (codigoRota > 0 && rotaTemp)
            {
                return this.CarregarFormaSetorRotaTemp(codigoRota);
            }
            else
                return this.CarregarFormaSetorPorDescricao(descricaoSetor, codigoEmpresa);
        }

        /// <summary>
        /// When no setor of the company has the description, an empty list is returned. Otherwise
        /// the areas get the same back-reference clearing and Codigo ordering as in
        /// CarregarFormaSetor.
        /// </summary>
        private IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoEmpresa)
        {
            Setor setor = this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorPorDescricao(descricaoSetor, codigoEmpresa)).FirstOrDefault();

            if (setor != null)
            {
                List<SetorArea> setoresAreas = this._servicoBD.CarregarPorEspecificacoes(
                   EspecificacaoEditorRotas.CarregarSetorAreaPorCodigoSetor(setor.Codigo),
                   setores => setores.Coordenadas, setores => setores.Setor)
                   .ToList();

                //Ordena as coordenadas enviadas para o mapa
                setoresAreas.ForEach(x =>
                {
                    x.Setor.Areas = null;
                    x.Coordenadas = x.Coordenadas.OrderBy(c => c.Codigo).ToList();
                    x.Coordenadas.ToList().ForEach(y => y.SetorArea = null);
                });

                return setoresAreas;
            }
            else
                return new List<SetorArea>();
        }

        #endregion
    }
}
