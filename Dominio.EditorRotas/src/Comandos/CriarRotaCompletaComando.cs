#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por criar uma rota completa para o setor.
    /// </summary>
    public class CriarRotaCompletaComando : Comando
    {
        #region Propriedades

        public RotaSetor SetorRota { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Parameterless constructor, so the command can be created empty and filled through its
        /// properties.
        /// </summary>
        public CriarRotaCompletaComando()
        {
            //Construtor vazio
        }

        public CriarRotaCompletaComando(RotaSetor setorRota)
        {
            SetorRota = setorRota;
        }

        #endregion Construtores
    }
}
