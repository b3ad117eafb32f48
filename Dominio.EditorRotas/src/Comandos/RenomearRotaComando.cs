#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por renomear uma rota do setor.
    /// </summary>
    public class RenomearRotaComando : Comando
    {
        #region Propriedades

        public RotaSetor Rota { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Parameterless constructor, so Rota can be assigned after creation.
        /// </summary>
        public RenomearRotaComando()
        {
            //Construtor vazio.
        }

        public RenomearRotaComando(RotaSetor rota)
        {
            Rota = rota;
        }

        #endregion Construtores
    }
}
