using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Links a driver summons to an alarm and exposes display text for listings.
    /// </summary>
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
        public int CodigoAlarme { get; set; }
        public int CodigoVeiculo { get; set; }
        public string Apagado { get; set; }
        public DateTime? DataExclusao { get; set; }
        public string InformacoesAdicionais { get; set; }
        public int CodigoOperacaoVeiculo { get; set; }
        public string DisplayDataVinculacao
        {
            // Uses a fixed day-first pattern with a 24-hour clock. The date is empty when there is
            // none.
            get { return (this.DataAlarme != null) ? this.DataAlarme.Value.ToString("dd/MM/yyyy HH:mm:ss") : string.Empty; }
        }

        public string DisplayVelocidade
        {
            // The unit is appended to the stored text as is, so a null speed gives " Km/h".
            get { return this.Velocidade + " Km/h"; }
        }

        public string DisplayReincidente
        {
            // Shown as an ordinal. For example, 2 becomes "2°".
            get { return this.Reincidente + "°"; }
        }

        public string DisplayStatus
        {
            get
            {
                // "F" means penalised and "A" means excused. Any other code shows as invalid, and
                // surrounding spaces are ignored.
                if (this.Status.Trim().Equals("F"))
                    return "Penalizado";
                else if (this.Status.Trim().Equals("A"))
                    return "Abonado";
                else
                    return "Inválido";
            }
        }
        #endregion
        public virtual TipoAlarmeMotorista TipoAlarmeMotorista { get; set; }
        public virtual ConvocacaoMotorista ConvocacaoMotorista { get; set; }
    }
}
