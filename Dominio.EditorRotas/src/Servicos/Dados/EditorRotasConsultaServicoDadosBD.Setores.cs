namespace Dominio.EditorRotas.Servicos.Dados
{
    using Contexto.EditorRotas.Entidades;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contratos.Dados;
    using Enumeradores;
    using ObjetoValor;
    using Dominio.EditorRotas.Especificacao;

    /// <summary>
    /// Setores que o usuário pode editar, agenda de visita do setor, rota recém-criada e rotas
    /// com ativação agendada.
    /// </summary>
    public sealed partial class EditorRotasConsultaServicoDadosBD : IEditorRotasConsultaServicoDados
    {
        #region Setores do usuário

        /// <summary>
        /// Setores não apagados que algum grupo de setores do usuário alcança, por descrição.
        /// </summary>
        public IEnumerable<SetorDescricao> CarregarSetores(int codigoUsuario)
        {
            List<int> codigosSetores = this.CarregarCodigosSetoresUsuario(codigoUsuario);

            return this._servicoBD.CarregarTodos<Setor>()
                .AsQueryable()
                .Where(s => codigosSetores.Contains(s.Codigo) && s.Apagado == "F")
                .OrderBy(s => s.Descricao)
                .Select(s => new SetorDescricao
                {
                    Codigo = s.Codigo,
                    Descricao = s.Descricao,
                    Apelido = s.Apelido
                })
                .ToList();
        }

        /// <summary>
        /// O usuário pode editar o setor quando algum dos seus grupos de setores o alcança.
        /// </summary>
        public bool CarregarPermissaoUsuarioSetor(int codigoUsuario, int codigoSetor)
        {
            return this.CarregarCodigosSetoresUsuario(codigoUsuario).Contains(codigoSetor);
        }

        /// <summary>
        /// Usuário → grupos (USUARIOS_GRUPOS_SETOR) → setores das operações de cada grupo
        /// (SETORES_GRUPOS_SETORES → OPERACOES_SETORES).
        /// </summary>
        private List<int> CarregarCodigosSetoresUsuario(int codigoUsuario)
        {
            List<int> grupos = this._servicoBD
                .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarUsuarioGrupoSetorPorUsuario(codigoUsuario))
                .Select(g => g.CodigoGrupo)
                .Distinct()
                .ToList();

            IQueryable<SetorGrupoSetor> setoresGrupos = this._servicoBD.CarregarTodos<SetorGrupoSetor>().AsQueryable();
            IQueryable<OperacaoSetor> operacoesSetores = this._servicoBD.CarregarTodos<OperacaoSetor>().AsQueryable();

            return setoresGrupos
                .Where(sg => grupos.Contains(sg.CodigoGrupo))
                .Join(operacoesSetores, sg => sg.CodigoSetorOperacao, os => os.Codigo, (sg, os) => os.CodigoSetor)
                .Distinct()
                .ToList();
        }

        #endregion

        #region Agenda do setor

        /// <summary>
        /// A agenda de visita do setor (PERIODOS_VISITA_AGENDA da agenda das suas operações), com a
        /// hora e a velocidade média de cada dia tiradas dos horários da rota. Um dia sem horário
        /// na rota fica com a hora de início do período. Null quando o setor não tem agenda.
        /// </summary>
        public PeriodoVisitaAgendaDto CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp = false)
        {
            IQueryable<OperacaoSetor> operacoesSetores = this._servicoBD.CarregarTodos<OperacaoSetor>().AsQueryable();
            IQueryable<PeriodoVisitaAgenda> agendas = this._servicoBD.CarregarTodos<PeriodoVisitaAgenda>().AsQueryable();

            PeriodoVisitaAgenda agenda = operacoesSetores
                .Where(os => os.CodigoSetor == codigoSetor)
                .Join(agendas, os => os.CodigoAgenda, pva => pva.CodigoPeriodoVisita, (os, pva) => pva)
                .FirstOrDefault(pva => pva.Apagado == "F");

            if (agenda == null)
                return null;

            Periodos periodo = this._servicoBD.CarregarPorCodigo<Periodos>(agenda.CodigoPeriodo);
            List<SetorRotaHorarioTemp> horarios = (rotasTemp ? this.CarregarSetorRotaHorarioTemp(codigoRota) : this.CarregarSetorRotaHorario(codigoRota)).ToList();

            PeriodoVisitaAgendaDto dados = new PeriodoVisitaAgendaDto
            {
                Codigo = agenda.Codigo,
                CodigoPeriodo = agenda.CodigoPeriodo,
                CodigoPeriodoVisita = agenda.CodigoPeriodoVisita,
                Apagado = agenda.Apagado,
                Agenda = new AgendaSemana(agenda.Domingo == "T", agenda.Segunda == "T", agenda.Terca == "T", agenda.Quarta == "T",
                                          agenda.Quinta == "T", agenda.Sexta == "T", agenda.Sabado == "T")
            };

            dados.Agenda.DadosColetasDiasSemana.ForEach(dia =>
            {
                SetorRotaHorarioTemp horario = horarios.FirstOrDefault(h => h.DiaSemana == dia.DiaSemana);

                if (horario != null)
                {
                    dia.Hora = horario.Hora;
                    dia.VelMedia = horario.VelMedia;
                }
                else if (periodo != null && periodo.Inicio.HasValue)
                    dia.Hora = periodo.Inicio.Value.TimeOfDay;
            });

            return dados;
        }

        #endregion

        #region Rotas

        /// <summary>
        /// Linha do grid de uma rota temporária recém-criada, com os quilômetros dos seus trechos
        /// e os pacmans da rota nova ou ativa a que ela se liga. Null quando a rota não existe.
        /// </summary>
        public GridEditorRotas CarregarNovaRota(int codigoRota)
        {
            SetorRotaTemp rotaTemp = this._servicoBD
                .CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaTempPorCodigo(codigoRota),
                temp => temp.SetorRotaTrechoTemp, temp => temp.Setor.MacroSetor)
                .FirstOrDefault();

            if (rotaTemp == null)
                return null;

            List<SetorRotaTrechoTemp> trechos = (rotaTemp.SetorRotaTrechoTemp ?? new List<SetorRotaTrechoTemp>()).ToList();
            int? codigoRotaPacmans = rotaTemp.CodigoNovaRota ?? rotaTemp.CodigoRotaAtiva;
            int qtdPacmans = codigoRotaPacmans.HasValue
                ? this._servicoBD.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarPacmansRota(codigoRotaPacmans.Value)).Count()
                : 0;

            return new GridEditorRotas
            {
                CodigoSetor = rotaTemp.CodigoSetor,
                CodigoRota = rotaTemp.Codigo,
                CodigoEmpresa = rotaTemp.Setor?.MacroSetor?.CodigoEmpresa,
                MacroSetor = rotaTemp.Setor?.MacroSetor?.Descricao,
                Setor = rotaTemp.Setor?.Apelido,
                Descricao = rotaTemp.Setor?.Descricao,
                Rota = rotaTemp.Descricao,
                AgendamentoGeocode = rotaTemp.AgendamentoGeocode,
                Status = rotaTemp.PacmansCriados == "T" && rotaTemp.ProcessandoGeocode == "F" && rotaTemp.AguardandoProcessamento == "F" && rotaTemp.Estado == "I" ? StatusRota.COMPLETA : StatusRota.INCOMPLETA,
                Etapa = (int)this.ExtractEtapaEnum(rotaTemp),
                QtdPacmans = qtdPacmans,
                _KmTotal = trechos.Sum(x => x.Distancia),
                _KmColeta = trechos.Where(x => x.Tipo == "c").Sum(x => x.Distancia),
                _KmDeslocamento = trechos.Where(x => x.Tipo == "d").Sum(x => x.Distancia),
                _KmManual = trechos.Where(x => x.Tipo == "m").Sum(x => x.Distancia),
                _KmTotalSetor = trechos.Where(x => x.DentroSetor == "T").Sum(x => x.Distancia),
                _KmColetaSetor = trechos.Where(x => x.Tipo == "c" && x.DentroSetor == "T").Sum(x => x.Distancia),
                _KmDeslocamentoSetor = trechos.Where(x => x.Tipo == "d" && x.DentroSetor == "T").Sum(x => x.Distancia),
                _KmManualSetor = trechos.Where(x => x.Tipo == "m" && x.DentroSetor == "T").Sum(x => x.Distancia),
                RotasTemp = true,
                RotaMobile = false
            };
        }

        /// <summary>
        /// Rotas inativas cuja data de ativação agendada já chegou: as não apagadas e as que o editor
        /// agendou (apagadas até a ativação, com uma rota temporária viva). Uma rota que veio de uma
        /// rota temporária viva é devolvida pela temporária (RotasTemp), que é quem a ativação copia
        /// para a rota definitiva.
        /// </summary>
        public IEnumerable<GridEditorRotas> CarregarSetorRotaPorDataAgendada()
        {
            DateTime amanha = DateTime.Today.AddDays(1);

            IQueryable<SetorRota> rotas = this._servicoBD.CarregarTodos<SetorRota>().AsQueryable();
            IQueryable<Setor> setores = this._servicoBD.CarregarTodos<Setor>().AsQueryable();
            IQueryable<MacroSetor> macroSetores = this._servicoBD.CarregarTodos<MacroSetor>().AsQueryable();
            IQueryable<SetorRotaTemp> temporarias = this._servicoBD.CarregarTodos<SetorRotaTemp>().AsQueryable();

            var agendadas = (from r in rotas
                             join s in setores on r.CodigoSetor equals s.Codigo
                             join m in macroSetores on s.CodigoMacroSetor equals m.Codigo
                             where r.Ativo == "F" && (r.Apagado == "F" || temporarias.Any(t => t.Apagado == "F" && t.CodigoNovaRota == r.Codigo))
                                && r.DataAtivacao != null && r.DataAtivacao < amanha
                             select new { Rota = r, Setor = s, MacroSetor = m }).ToList();

            List<int> codigos = agendadas.Select(x => x.Rota.Codigo).ToList();
            List<SetorRotaTemp> rotasTemp = this._servicoBD.CarregarTodos<SetorRotaTemp>()
                .AsQueryable()
                .Where(t => t.Apagado == "F" && t.CodigoNovaRota != null && codigos.Contains(t.CodigoNovaRota.Value))
                .ToList();

            return agendadas.Select(x =>
            {
                SetorRotaTemp rotaTemp = rotasTemp.FirstOrDefault(t => t.CodigoNovaRota == x.Rota.Codigo);

                return new GridEditorRotas
                {
                    CodigoSetor = x.Rota.CodigoSetor,
                    CodigoRota = rotaTemp != null ? rotaTemp.Codigo : x.Rota.Codigo,
                    CodigoEmpresa = x.MacroSetor.CodigoEmpresa,
                    MacroSetor = x.MacroSetor.Descricao,
                    Setor = x.Setor.Apelido,
                    Descricao = x.Setor.Descricao,
                    Rota = x.Rota.Descricao,
                    DataAtivacao = x.Rota.DataAtivacao,
                    Status = StatusRota.INATIVA,
                    RotasTemp = rotaTemp != null,
                    RotaMobile = x.Rota.RotaMobile == "T",
                    CodigoUsuario = x.Rota.CodigoUsuarioAtivacao
                };
            }).ToList();
        }

        #endregion
    }
}
