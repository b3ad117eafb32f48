using System;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Formato interno para trafegar informações do registro de Veículo no RedisMQ
    /// </summary>
    public class TVeiculo
    {
        #region Propriedades

        /// <summary>
        /// Código do Veículo
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código do tipo de Veículo
        /// </summary>
        public int CodigoTipo { get; set; }

        /// <summary>
        /// Identificador do veículo
        /// </summary>
        public string Identificador { get; set; }

        /// <summary>
        /// Numero da placa do veículo
        /// </summary>
        public string Placa { get; set; }

        /// <summary>
        /// Última latitude do veículo
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Última longitude do veículo
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Última data / hora do posicionamento do veículo
        /// </summary>
        public DateTime DataHora { get; set; }

        /// <summary>
        /// Última velocidade do veículo
        /// </summary>
        public int Velocidade { get; set; }

        /// <summary>
        /// Endereço da última posição do veículo
        /// </summary>
        public string Logradouro { get; set; }

        /// <summary>
        /// Estado da ignição do veículo
        /// </summary>
        public bool Ignicao { get; set; }

        #endregion

        /// <summary>
        /// Propriedades utilizadas por outros serviços para montar resumo Region Setores/Alarme
        /// </summary>
        public int LatitudeComoInteiro { get { return (int)(!((Latitude == 0) || (Latitude == Math.Floor(Latitude))) ? Latitude * 1000000 : Latitude); } }
        /// <summary>
        /// A coordinate with a fractional part is scaled by 1,000,000 and truncated, e.g. -23.5505
        /// becomes -23550500. A whole value, including 0, passes unchanged, because it is taken as
        /// already scaled. A real whole-degree reading such as -23.0 therefore stays -23 and is not
        /// scaled.
        /// </summary>
        public int LongitudeComoInteiro { get { return (int)(!((Longitude == 0) || (Longitude == Math.Floor(Longitude))) ? Longitude * 1000000 : Longitude); } }
    }
}
