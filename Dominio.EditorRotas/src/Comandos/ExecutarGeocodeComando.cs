/*
 * Carries only the code of the route on which geocoding is to be run. The constructor sets it, and
 * the property stays settable afterwards.
 */
#region Imports

using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por executar o geocode.
    /// </summary>
    public class ExecutarGeocodeComando : Comando
    {
        #region Propriedades

        public int CodigoRota { get; set; }

        #endregion Propriedades

        #region Construtores

        public ExecutarGeocodeComando(int codigoRota)
        {
            CodigoRota = codigoRota;
        }

        #endregion Construtores
    }
}
