/*
 * Builds a serializable, flat view of one setor assigned to one vehicle and derives display state
 * from it: a situation text plus start and end delay indicators. The TSetor constructor copies
 * identity, vehicle, operation and schedule data and computes Situacao. The other constructor sets
 * only the setor and group codes and leaves the rest for callers to fill. The delay properties are
 * recomputed on every read from DataExecucao, a planned time of day and a tolerance, compared with
 * the activity start or DateTime.Now, so their values change with the clock.
 */
using System;
using System.Collections.Generic;
using Aplicacao.Geral.Componente.Utils;
using Dominio.Setores.Enumeradores;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    [Serializable]
    public class SetorEvento
    {
        public SetorEvento() {}

        public SetorEvento(TSetor setor)
        {
            CodigoSetor = setor.Codigo;
            // Veiculo is dereferenced three times here, so the TSetor passed in must carry a
            // vehicle.
            Placa = setor.Veiculo.Placa;
            Veiculo = setor.Veiculo.Identificador;
            CodigoVeiculo = setor.Veiculo.Codigo;
            CodigoOperacao = setor.CodigoOperacao;
            Operacao = setor.Operacao;
            Turno = setor.Turno;
            Controle = setor.Controle;
            Situacao = GetSituacao(setor.StatusAbertura, setor.Controle);
            MacroSetor = setor.MacroSetor;
            Setor = setor.Descricao;
            Tipo = setor.Tipo;
            CodigoTipo = setor.CodigoTipo;
            // DataInicioAtividade takes the setor activation time, which later decides whether the
            // start counts as late.
            DataInicioAtividade = setor.DataHoraAtivacao;
            DataExecucao = setor.DataExecucao;
            CodigoEmpresa = setor.CodigoEmpresa;
        }

        public SetorEvento(int? codigoSetor, int? codigoGrupoSetor)
        {
            CodigoSetor = codigoSetor;
            CodigoGrupoSetor = codigoGrupoSetor;
        }

        /// <summary>
        /// A StatusAbertura equal to NaoRoteirizado means out of the agenda whatever the controle.
        /// Otherwise a null controle means waiting, and any other value, including the empty
        /// string, means active.
        /// </summary>
        private string GetSituacao(int statusAbertura, string controle) => statusAbertura == (int)TipoStatusAbertura.NaoRoteirizado ? TipoSituacaoSetor.ForaDaAgenda.Descricao() : GetSituacaoControle(controle);

        private string GetSituacaoControle(string controle) => controle == null ? TipoSituacaoSetor.Aguardando.Descricao() : TipoSituacaoSetor.Ativo.Descricao();

        /// <summary>
        /// Only Situacao changes; the Controle and StatusAbertura properties keep their values, so
        /// callers pass the new inputs explicitly.
        /// </summary>
        public void AtualizaSituacao(int statusAbertura, string controle) => Situacao = GetSituacao(statusAbertura, controle);

        public string Tipo { get; set; }
        public int CodigoTipo { get; set; }
        public DateTime? DataExecucao { get; set; }
        public DateTime? DataInicioAtividade { get; set; }
        public DateTime? InicioTurno { get; set; }
        public DateTime? FimTurno { get; set; }
        public string Segunda { get; set; }
        public string Terca { get; set; }
        public string Quarta { get; set; }
        public string Quinta { get; set; }
        public string Sexta { get; set; }
        public string Sabado { get; set; }
        public string Domingo { get; set; }
        public string Agenda { get; set; }
        public int CodigoOperacao { get; set; }
        public int? CodigoAtividade { get; set; }
        public int? CodigoSetor { get; set; }
        public int CodigoSetorOperacao { get; set; }
        public int CodigoAgenda { get; set; }
        public string Atividade { get; set; }
        public int? AtividadeCor { get; set; }
        public int? NivelStatus { get; set; }
        public string MacroSetor { get; set; }
        public string Operacao { get; set; }
        public string Setor { get; set; }
        public string Controle { get; set; }
        public string Situacao { get; set; }
        public string Turno { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoTipoVeiculo { get; set; }
        public string Veiculo { get; set; }
        public string Placa { get; set; }
        public double Porcentagem { get; set; }
        public double PorcentagemForaOrdem { get; set; }
        public string Motorista { get; set; }
        public int PacmanQueimados { get; set; }
        public int TotalPacman { get; set; }
        public List<MotoristaTabelaRepositorio> Motoristas { get; set; }
        public int CodigoEmpresa { get; set; }
        public int StatusAbertura { get; set; }

        /// <summary>
        /// Composite key of setor, vehicle and controle. For CodigoSetor 12, CodigoVeiculo 345 and
        /// Controle "A" it gives "12_345_A"; a null setor code or controle leaves that segment
        /// empty, as in "12_345_".
        /// </summary>
        public string Id => $"{CodigoSetor}_{CodigoVeiculo}_{Controle}";
        public int? ValorOcupacao { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public int? CodigoGrupoSetor { get; set; }
        public string VerificaFimOperacao { get; set; }
        public TimeSpan HorarioPrevistoFim { get; set; }
        public int TempoToleranciaFim { get; set; }
        public string VerificaInicioOperacao { get; set; }
        public TimeSpan HorarioPrevistoInicio { get; set; }
        public int TempoToleranciaInicio { get; set; }

        /*
        Campos antigos de tolerancia minima e máxima e suas cores
        Isso para melhorar o case e lista dos setores em tratamento de alarmes
        */
        public string CorTempoMin { get; set; }
        public string CorTempoMax { get; set; }
        public DateTime? ToleranciaTempoMin { get; set; }
        public DateTime? ToleranciaTempoMax { get; set; }
        public string Inicio
        {
            get
            {
                // The check runs only when VerificaInicioOperacao is exactly "T" and a run date
                // exists. The deadline is DataExecucao plus HorarioPrevistoInicio plus
                // TempoToleranciaInicio minutes. With a planned 08:00 and 15 minutes it is 08:15:
                // a start at 08:20 is late, a start at 08:10 is on time, and with no start yet the
                // result turns late once the clock passes 08:15.
                if (VerificaInicioOperacao == "T" && DataExecucao.HasValue)
                {
                    var horarioPrevisto = (DataExecucao.Value).Add(HorarioPrevistoInicio);
                    var horarioPrevistoTolerancia = horarioPrevisto.AddMinutes(TempoToleranciaInicio);
                    return (DataInicioAtividade > horarioPrevistoTolerancia ||
                               (DataInicioAtividade == null && DateTime.Now > horarioPrevistoTolerancia))
                        ? "ATRASADO" : "NO PRAZO";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string Termino
        {
            get
            {
                // The end check compares only the current clock with the deadline, so once the
                // deadline passes it reports late, since no actual end time is consulted.
                if (VerificaFimOperacao == "T" && DataExecucao.HasValue)
                {
                    var horarioPrevisto = (DataExecucao.Value).Add(HorarioPrevistoFim);
                    var horarioPrevistoTolerancia = horarioPrevisto.AddMinutes(TempoToleranciaFim);
                    return DateTime.Now > horarioPrevistoTolerancia ? "ATRASADO" : "NO PRAZO";
                }

                return string.Empty;
            }
        }

        public bool? InicioAtrasado
        {
            get
            {
                // Same rule and deadline as Inicio, but null means the start is not checked, which
                // lets callers tell "not checked" apart from "on time".
                bool? resultado = null;

                if (VerificaInicioOperacao == "T" && DataExecucao.HasValue)
                {
                    var horarioPrevisto = (DataExecucao.Value).Add(HorarioPrevistoInicio);
                    var horarioPrevistoTolerancia = horarioPrevisto.AddMinutes(TempoToleranciaInicio);
                    resultado = DataInicioAtividade > horarioPrevistoTolerancia ||
                                (DataInicioAtividade == null && DateTime.Now > horarioPrevistoTolerancia);
                }
                return resultado;
            }
        }

        public bool? TerminoAtrasado
        {
            get
            {
                // Null when the end is not checked; otherwise true once DateTime.Now passes the
                // end deadline, as in Termino.
                bool? resultado = null;
                if (VerificaFimOperacao == "T" && DataExecucao.HasValue)
                {
                    var horarioPrevisto = (DataExecucao.Value).Add(HorarioPrevistoFim);
                    var horarioPrevistoTolerancia = horarioPrevisto.AddMinutes(TempoToleranciaFim);
                    resultado = DateTime.Now > horarioPrevistoTolerancia;
                }
                return resultado;
            }
        }

        public TipoAtraso? TipoAtrasoInicio
        {
            get
            {
                if (VerificaInicioOperacao == "T" && DataExecucao.HasValue)
                {
                    // Unlike Inicio, the tolerance comes from the hour and minute of
                    // ToleranciaTempoMax, and its date part is ignored. A planned start of 08:00
                    // with a ToleranciaTempoMax time of 00:30 gives 08:30. The comparison is
                    // strict, so a start at exactly 08:30 is on time; with no start, the current
                    // time is used instead.
                    var horarioPrevisto =
                        (DataExecucao.Value).Add(HorarioPrevistoInicio)
                            .AddHours(ToleranciaTempoMax.Value.Hour)
                            .AddMinutes(ToleranciaTempoMax.Value.Minute);
                    
                    return ((horarioPrevisto < (DataInicioAtividade ?? DateTime.Now)) ? TipoAtraso.Atrasado : TipoAtraso.NoPrazo);
                }
                return null;
            }
        }

        public TipoAtraso? TipoAtrasoTermino
        {
            get
            {
                if (VerificaFimOperacao == "T" && DataExecucao.HasValue)
                {
                    var horarioPrevisto =
                        (DataExecucao.Value).Add(HorarioPrevistoFim)
                            .AddHours(ToleranciaTempoMax.Value.Hour)
                            .AddMinutes(ToleranciaTempoMax.Value.Minute);

                    // Only the clock is compared with an end deadline built the same way, using
                    // ToleranciaTempoMax rather than TempoToleranciaFim.
                    return ((horarioPrevisto < DateTime.Now) ? TipoAtraso.Atrasado : TipoAtraso.NoPrazo);
                }
                return null;
            }
        }
    }
}
