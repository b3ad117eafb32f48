using System;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Formato interno para trafegar informações de status do veículo
    /// </summary>
    public class TStatusVeiculo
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
        /// Última informação da conexão do dispositivo
        /// </summary>
        public String Conectado { get; set; }

        /// <summary>
        /// Última informação da ignição do dispositivo
        /// </summary>
        public String Ignicao { get; set; }

        /// <summary>
        /// Matricula do motorista associado a este veículo
        /// </summary>
        public String Motorista { get; set; }

        /// <summary>
        /// Número de série do equipamento disponibilizado para consulta de status realizada
        /// </summary>
        public string NumeroSerie { get; set; }

        /// <summary>
        /// Tipo de tecnologia do dispositivo
        /// </summary>
        public string Tecnologia { get; set; }
        
        #endregion

        /// <summary>
        /// Raw sensor states sent with the vehicle status; this type does not interpret them.
        /// </summary>
        public string StatusSensor1 { get; set; }
        public string StatusSensor2 { get; set; }
        public string StatusSensor3 { get; set; }
    }
}
