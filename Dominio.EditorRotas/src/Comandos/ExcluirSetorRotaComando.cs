/*
 * Identifies the sector route to delete and whether the deletion targets the temporary route
 * records. Both are plain settable values.
 */
#region Imports

using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por excluir uma rota do setor.
    /// </summary>
    public class ExcluirSetorRotaComando : Comando
    {
        #region Propriedades

        public int CodigoSetorRota { get; set; }

        public bool RotasTemp { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Keeps CodigoSetorRota at zero and RotasTemp at false until they are assigned through the
        /// properties.
        /// </summary>
        public ExcluirSetorRotaComando()
        {
            //Construtor vazio
        }

        public ExcluirSetorRotaComando(int codigoSetorRota, bool rotasTemp)
        {
            CodigoSetorRota = codigoSetorRota;
            RotasTemp = rotasTemp;
        }

        #endregion Construtores
    }
}
