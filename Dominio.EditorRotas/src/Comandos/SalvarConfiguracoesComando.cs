#region Imports

using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por salvar as configurações do editor de rotas.
    /// </summary>
    public class SalvarConfiguracoesComando : Comando
    {
        #region Propriedades

        public Configuracoes Configuracoes { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Parameterless constructor, so Configuracoes can be assigned after creation.
        /// </summary>
        public SalvarConfiguracoesComando()
        {
            //Construtor vazio
        }

        public SalvarConfiguracoesComando(Configuracoes config)
        {
            Configuracoes = config;
        }

        #endregion Construtores
    }
}
