using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**<summary>
        Descrição: Classe de ObjetoValor para as permissões de controle de passagem
        Modelo de uso: QueryDatabase
        </summary>**/
    
    public class PermissoesControlePassagem {
        /// <summary>
        /// Permission entries keyed by name.
        /// </summary>
        public Dictionary<string, string> permissoes {get;set;}
    }
}
