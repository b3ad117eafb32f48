namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Formato interno para trafegar informações do registro de Status de Setor
    /// </summary>
    public class TStatusSetor
    {
        #region Propriedades

        /// <summary>
        /// Código sequencial
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Descrição para o status associado
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Cor que deverá ser associado este status no Cliente de visualização
        /// </summary>
        public int Cor { get; set; }

        /// <summary>
        /// Indica o aviso será mostrado através de uma janela suspensa NotificarRast
        /// </summary>
        public bool MostraMsg { get; set; }

        /// <summary>
        /// Indica se o aviso será mostrado através de som (Bip)
        /// </summary>
        public bool TocaSom { get; set; }

        /// <summary>
        /// Tempo do aviso em segundos
        /// </summary>
        public int TempoSom { get; set; }

        /// <summary>
        /// Status se tem regra de status inválido quando recebe o veiculo
        /// </summary>
        public bool VerificaPeriodicoFora { get; set; }

        /// <summary>
        /// Cor do Status
        /// </summary>
        public int CorPeriodicoFora { get; set; }

        /// <summary>
        /// Indica o aviso será mostrado através de uma janela suspensa NotificarRast
        /// </summary>
        public bool MostraMsgFora { get; set; }

        /// <summary>
        /// Indica se o aviso será mostrado através de som (Bip)
        /// </summary>
        public bool TocaSomFora { get; set; }

        /// <summary>
        /// Tempo do aviso em segundos
        /// </summary>
        public int TempoSomFora { get; set; }
        
        /// <summary>
        /// Status se tem regra de status valido quando recebe o veiculo
        /// </summary>
        public bool VerificaPeriodicoDentro { get; set; }

        /// <summary>
        /// Cor do Status
        /// </summary>
        public int CorPeriodicoDentro { get; set; }

        /// <summary>
        /// Indica o aviso será mostrado através de uma janela suspensa NotificarRast
        /// </summary>
        public bool MostraMsgDentro { get; set; }

        /// <summary>
        /// Indica se o aviso será mostrado através de som (Bip)
        /// </summary>
        public bool TocaSomDentro { get; set; }

        /// <summary>
        /// Tempo do aviso em segundos
        /// </summary>
        public int TempoSomDentro { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public TStatusSetor() { }

        #endregion
    }
}
