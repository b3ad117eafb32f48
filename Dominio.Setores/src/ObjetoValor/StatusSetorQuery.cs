using System;

namespace Dominio.Setores.ObjetoValor
{
    /// <summary>
    /// Flat result of one query that joins vehicle, session and OPERACOES_STATUS_SETORES. Each
    /// summary names its source column. StatusSetor(StatusSetorQuery) copies these fields into
    /// OperacoesStatusSetores. The string flags are passed on unchanged. The Fora and Dentro fields
    /// come in parallel sets: colour, message, sound and sound time each have an outside and an
    /// inside variant, and the base fields (Cor, MostraMsg, Som, TempoSom) have no suffix. The
    /// sound columns are raw byte arrays. The count and time columns are nullable, so a null cell
    /// reaches the status as null and is never coerced to zero. Latitude, Longitude and DataHora
    /// come last. They are the vehicle's position, and the constructor copies them to StatusSetor,
    /// not to StatusSetores.
    /// </summary>
    public class StatusSetorQuery
    {
        /// <summary>
        /// VEICULO.CODIGO
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        /// SISTEMA.SESSAO
        /// </summary>
        public string Sessao { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.CODIGO
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.CODIGO_OPERACAO
        /// </summary>
        public int CodigoOperacao { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.DESCRICAO
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.FINALIZA_SETOR
        /// </summary>
        public string FinalizaSetor { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.INICIA_COLETA
        /// </summary>
        public string IniciaColeta { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.INOPERANTE
        /// </summary>
        public string Inoperante { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.SOCORRO
        /// </summary>
        public string Socorro { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.COR
        /// </summary>
        public int? Cor { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.MOSTRA_MSG
        /// </summary>
        public string MostraMsg { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.TOCA_SOM
        /// </summary>
        public string TocaSom { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.SOM
        /// </summary>
        public byte[] Som { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.TEMPO_SOM
        /// </summary>
        public int? TempoSom { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.VERIFICA_PERIODICO_FORA
        /// </summary>
        public string VerificaPeriodicoFora { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.COR_PERIODICO_FORA
        /// </summary>
        public int? CorPeriodicoFora { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.MOSTRA_MSG_FORA
        /// </summary>
        public string MostraMsgFora { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.TOCA_SOM_FORA
        /// </summary>
        public string TocaSomFora { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.SOM_FORA
        /// </summary>
        public byte[] SomFora { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.TEMPO_SOM_FORA
        /// </summary>
        public int? TempoSomFora { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.VERIFICA_PERIODICO_DENTRO
        /// </summary>
        public string VerificaPeriodicoDentro { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.COR_PERIODICO_DENTRO
        /// </summary>
        public int? CorPeriodicoDentro { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.MOSTRA_MSG_DENTRO
        /// </summary>
        public string MostraMsgDentro { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.TOCA_SOM_DENTRO
        /// </summary>
        public string TocaSomDentro { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.SOM_DENTRO
        /// </summary>
        public byte[] SomDentro { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.TEMPO_SOM_DENTRO
        /// </summary>
        public int? TempoSomDentro { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.INICIA_SETOR
        /// </summary>
        public string IniciaSetor { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.NOTIFICA_STATUS
        /// </summary>
        public string NotificaStatus { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.MINERADO
        /// </summary>
        public string Minerado { get; set; }

        /// <summary>
        /// OPERACOES_STATUS_SETORES.NIVEL_STATUS
        /// </summary>
        public int? NivelStatus { get; set; }

        /// <summary>
        /// Position of the vehicle, copied to StatusSetor rather than to the status object.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime? DataHora { get; set; }
    }
}
