#region Imports

using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por avançar a etapa de uma rota do setor.
    /// </summary>
    public class AvancarEtapaComando : Comando
    {
        #region Propriedades

        public int Codigo { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Carries only the route code. The step to move to is not part of the command.
        /// </summary>
        public AvancarEtapaComando(int codigo)
        {
            Codigo = codigo;
        }

        #endregion Construtores
    }
}
