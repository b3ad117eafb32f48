/*
 * Carries a company's last-position visibility range: a From count and an Until count, each with
 * its own TipoMetragem unit. A new company configuration row starts with both bounds at 0.
 */
using Contexto.SetoresShape.Enumerador;
using InfraEstrutura.Geral;
using System.Runtime.Serialization.Json;


namespace Dominio.SetoresShape.Comandos
{
    #region Comando
    public class UltimasPosicoesVisiveisComando : Comando
    {
        #region Propriedades

        #region Públicas

        public int VisiveisDe { get; set; }

        public int VisiveisAte { get; set; }

        public int CodigoEmpresa { get; set; }

        public TipoMetragem TipoMetragemDe { get; set; }

        public TipoMetragem TipoMetragemAte { get; set; }

        #endregion

        #region Privadas
        #endregion

        #endregion


        /// <summary>
        /// The From unit comes before the Until unit. Both have the same type, so swapped arguments
        /// still compile.
        /// </summary>
        public UltimasPosicoesVisiveisComando(int visiveisDe, int visiveisAte, int codigoEmpresa, TipoMetragem tipoMetragemDe, TipoMetragem tipoMetragemAte)
        {
            VisiveisDe = visiveisDe;
            VisiveisAte = visiveisAte;
            CodigoEmpresa = codigoEmpresa;
            TipoMetragemAte = tipoMetragemAte;
            TipoMetragemDe = tipoMetragemDe;
        }
    }
    #endregion
}
