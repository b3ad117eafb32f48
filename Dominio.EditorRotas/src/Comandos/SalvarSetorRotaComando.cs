#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por salvar uma rota no editor de rotas
    /// </summary>
    public class SalvarSetorRotaComando : Comando
    {
        #region Propriedades

        public RotaSetor SetorRota { get; set; }

        #endregion Propriedades

        #region Construtores

        public SalvarSetorRotaComando()
        {
            //Construtor vazio
        }

        /// <summary>
        /// The route object is stored as given, without being copied.
        /// </summary>
        public SalvarSetorRotaComando(RotaSetor setorRota)
        {
            SetorRota = setorRota;
        }

        #endregion Construtores
    }
}
