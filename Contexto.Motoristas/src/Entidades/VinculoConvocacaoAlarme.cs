using System;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Links a driver summons to one vehicle alarm, with the text shown for the occurrence.
    /// </summary>
    [Serializable]
    public class VinculoConvocacaoAlarme
    {
        #region [ Propriedades ]
        public int Codigo { get; set; }
        public int CodigoConvocacaoMotorista { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public string VeiculoIdentificador { get; set; }
        public DateTime? DataAlarme { get; set; }
        public string Ocorrencia { get; set; }
        public string Velocidade { get; set; }
        public int Reincidente { get; set; }
        public string Status { get; set; }
        public int? CodigoFCV { get; set; }
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Required foreign key to VeiculoAlarme per the mapping; it must match an existing alarme
        /// code.
        /// </summary>
        public int CodigoAlarme { get; set; }
        public int CodigoVeiculo { get; set; }
        public string Apagado { get; set; }
        public DateTime? DataExclusao { get; set; }
        public string InformacoesAdicionais { get; set; }
        public int? CodigoOperacaoVeiculo { get; set; }

        public string DisplayDataVinculacao
        {
            // A null date gives an empty string. "/" and ":" are culture separators in .NET format
            // strings, so the output follows the current culture.
            get { return (this.DataAlarme != null) ? this.DataAlarme.Value.ToString("dd/MM/yyyy HH:mm:ss") : string.Empty; }
        }

        public string DisplayVelocidade
        {
            // Plain concatenation, so a null Velocidade renders as just " Km/h".
            get { return this.Velocidade + " Km/h"; }
        }

        public string DisplayReincidente
        {
            // Reincidente 2 renders as "2°", and 0 as "0°".
            get { return this.Reincidente + "°"; }
        }

        public string DisplayStatus
        {
            get
            {
                // Trim tolerates padded codes such as "F ". A null Status throws here, and any
                // code other than F or A shows as Inválido.
                if (this.Status.Trim().Equals("F"))
                    return "Penalizado";
                else if (this.Status.Trim().Equals("A"))
                    return "Abonado";
                else
                    return "Inválido";
            }
        }
        #endregion

        public virtual ConvocacaoMotorista ConvocacaoMotorista { get; set; }
        public virtual Operacoes Operacoes { get; set; }
        public virtual VeiculoAlarme VeiculoAlarme { get; set; }
    }
}
