using System;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**<summary>
        Descrição: Classe de ObjetoValor para armazenar a estrutura de eventos para armazenamento em Cache
        Modelo de uso: QueryInterface
        </summary>**/
    public class AlarmeEventoCache
    {
        /// <summary>
        /// Code of the alarm event; a cached entry is keyed by this value.
        /// </summary>
        public int CodigoAlarmeEvento {get;set;}

        public String Descricao {get;set;}

        /// <summary>
        /// Critico and Som are kept as text exactly as stored, not turned into flags.
        /// </summary>
        public String Critico {get;set;}

        public String Som {get;set;}
    }
}
