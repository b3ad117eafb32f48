/*
 * Extends the UsuarioConfiguracao entity with read-only text views. The two metre settings show
 * their Descricao() text, the two stopped-time settings are formatted as HH:mm, and the
 * localization flag becomes a bool. A separate plain class carries a vehicle type's code,
 * description and IgnorarTempoParado flag.
 */
using Contexto.SetoresShape.Entidades;
using InfraEstrutura;
using System;
using System.Web;

namespace Area.SetoresShape.ViewModel
{
    public class FerramentaConfiguracaoUsuario : UsuarioConfiguracao
    {
        public String MetragemDe { get { return base.UltimasPosicoesMatragemDe.Descricao(); } }
        public String MetragemAte { get { return base.UltimasPosicoesMatragemAte.Descricao(); } }
        public String TempoParadoApartir { get { return base.TempoVeiculoParadoApartir.Value.ToString("HH:mm"); } }
        public String TempoParadoAcima { get { return base.TempoVeiculoParadoAcima.Value.ToString("HH:mm"); } }
        /// <summary>
        /// True only when the stored value is exactly "T"; "t", null or any other value gives
        /// false.
        /// </summary>
        public bool FerramentaLocalizacao { get { return base.FerramentaVisivelLocalizacao == "T"; } }

        public object Data { get; set; }
    }

     public class TiposVeiculosConfiguracaoUsuarioViewModel
     {
         public int Codigo { get; set; }
         public string Descricao { get; set; }
         public bool IgnorarTempoParado { get; set; }
     }
}
