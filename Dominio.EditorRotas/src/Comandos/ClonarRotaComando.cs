#region Imports

using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por clonar uma rota do setor.
    /// </summary>
    public class ClonarRotaComando : Comando
    {
        public int CodigoRota { get; set; }

        /// <summary>
        /// Carries only the code of the route to clone.
        /// </summary>
        public ClonarRotaComando(int codigoRota)
        {
            CodigoRota = codigoRota;
        }
    }
}
