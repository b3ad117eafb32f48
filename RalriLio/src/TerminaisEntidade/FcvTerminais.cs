using System;

namespace RalriLio.TerminaisEntidade
{
    /// <summary>
    /// Dados da linha tabela (FCV) guardados no Redis para o sinótico de terminais: só o que a tela
    /// de terminais lê, sem alarmes, tripulação nem operações.
    /// </summary>
    [Serializable]
    public class FcvTerminais
    {
        public int Codigo { get; set; }
        public int? CodigoLinha { get; set; }
        public string DescricaoLinha { get; set; }
        public DateTime? DataExecucao { get; set; }
        public DateTime? DataHoraInicio { get; set; }
        public DateTime? DataHoraFimPrevisto { get; set; }
        public string TipoVeiculo { get; set; }
        public LinhaTabelaVeiculoTerminais Veiculo { get; set; }
    }
}
