using System;
using Contexto.SetoresShape.Enumerador;

namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// Map display settings; the row with no CodigoUsuario holds the company-wide values. The
    /// stopped-time thresholds keep only their time of day.
    /// </summary>
    public class UsuarioConfiguracao
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int? CodigoUsuario { get; set; }
        public DateTime? TempoVeiculoParadoApartir { get; set; }
        public DateTime? TempoVeiculoParadoAcima { get; set; }
        public int? UltimasPosicoesVisiveisDe { get; set; }
        public int? UltimasPosicoesVisiveisAte { get; set; }
        public TipoMetragem? UltimasPosicoesMatragemDe { get; set; }
        public TipoMetragem? UltimasPosicoesMatragemAte { get; set; }
        public string FerramentaVisivelLocalizacao { get; set; }
        public int? LimiteAgrupamentoVeiculo { get; set; }
        public int? LimiteDeslizeVeiculo { get; set; }
    }
}
