using System.Web;

namespace Area.Veiculos.Models
{
    /// <summary>
    /// Model que representa a aba de filtros de alarme na pesquisa de veículos
    /// </summary>
    public class FiltroAlarmeModel
    {
        /// <summary>
        /// Construtor do FiltroAlarmeModel
        /// </summary>
        public FiltroAlarmeModel()
        {
            // Both fields start empty rather than null so a binder or serializer never receives a
            // null name or value.
            Name = string.Empty;
            Value = string.Empty;
        }

        /// <summary>
        /// Nome que representa o item selecionado na pesquisa de veículo
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Valor que representa o item selecionado na pesquisa de veículo
        /// </summary>
        public string Value { get; set; }
    }
}
