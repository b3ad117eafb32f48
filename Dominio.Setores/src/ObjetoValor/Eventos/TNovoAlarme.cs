using System;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Formato interno para trafegar informações de alarmes gerados pelo evento
    /// </summary>
    public class TNovoAlarme
    {
        #region Propriedades

        /// <summary>
        /// Código do veículo que ocorreu o alarme
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        /// Identificador do equipamento associado ao veículo
        /// </summary>
        public int CodigoAVL { get; set; }

        /// <summary>
        /// Código da operação do veículo
        /// </summary>
        public int CodigoOperacao { get; set; }

        /// <summary>
        /// Lista de Prioridade
        /// </summary>
        public String Prioridade { get; set; }

        /// <summary>
        /// Access level of the user that originated the packet, as on
        /// TAvisoNovosAlarmes.NivelAcesso.
        /// </summary>
        public int NivelAcesso { get; set; }

        /// <summary>
        /// Valor do saldo de alarmes pendentes
        /// </summary>
        public int Alarmes_Novos { get; set; }

        /// <summary>
        /// Valor do saldo de alarmes tratados
        /// </summary>
        public int Alarmes_Tratados { get; set; }

        /// <summary>
        /// Valor do saldo de alarmes finalizados
        /// </summary>
        public int Alarmes_Finalizados { get; set; }

        /// <summary>
        /// Histórico de alarmes finalizados (respondidos)
        /// </summary>
        public TAvisoNovosAlarmes[] ListaDeAlarmesFinalizados { get; set; }

        /// <summary>
        /// Lista de alarmes gerados na atualização
        /// </summary>
        public TAlarme[] ListaDeAlarmesNovos { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public TNovoAlarme() { }

        #endregion
    }
}
